/*
 * Exercises the main menu: name entry, statistics, screen switching, the rate pop-up, links,
 * server and graphics choices, the gold and gem shop, and the store version check. Most tests
 * start a named player with Game.Menu and act through Game.Do. Changes snapshots every public
 * GameObject field of ConnectMenu before and after one tap, so a screen test can list exactly
 * which objects a button switched. PaidStore is handed to Purchaser as an initialized store that
 * completes or cancels each purchase. UpdatePopUpFor serves a store page from a local HTTP
 * listener and redirects the menu's request to it.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// A saved name skips the first-start name screen, which the first test expects to appear when
    /// no name is saved.
    /// </summary>
    static readonly (string, object) Named = ("PlayerName", "Ali");

    [Fact]
    public void FirstStartAsksTheNameEnterNameSavesItOrAPlayerNumberAndStatsShowTheSaves()
    {
        // The fight count adds wins, losses and draws: 3 + 2 + 1 = 6.
        Game.Menu(("Kills_Stat", 7), ("Deaths_Stat", 4), ("HeadShots_Stat", 2), ("TripleKill_Stat", 1), ("Win_Stat", 3), ("Lose_Stat", 2), ("Draw_Stat", 1));
        string[] labels = { "killsCountLabel", "deathCountLabel", "headshotCountLabel", "tripleKillCountLabel", "winCountLabel", "fightCountLabel" };
        Assert.Equal("7 4 2 1 3 6", string.Join(" ", labels.Select(l => Game.Do("show StatisticManager." + l))));
        // With no PlayerName saved, the name entry screen is up and the main screen stays hidden.
        Assert.Equal("active inactive", Game.Do("show ConnectMenu.profileIsimGirGo") + " " + Game.Do("show ConnectMenu.girisEkrani"));
        Game.Do("set ConnectMenu.inputLabel \"Ali Veli\"");
        Game.Do("tap ConnectMenu.EnterName");
        Assert.Equal("Ali Veli", PlayerPrefs.GetString("PlayerName"));
        Assert.Equal("Ali Veli inactive", Game.Do("show StatisticManager.playerNameUI") + " " + Game.Do("show ConnectMenu.profileIsimGirGo"));
        Game.Do("tap ConnectMenu.IsilGirEkraniAc");
        // An empty name is replaced by "Player" and five digits, and both name labels show it.
        Game.Do("set ConnectMenu.inputLabel \"\"");
        Game.Do("tap ConnectMenu.EnterName");
        Assert.Matches("^Player \\d{5}$", PlayerPrefs.GetString("PlayerName"));
        string name = PlayerPrefs.GetString("PlayerName");
        Assert.Equal(name + "," + name, Game.Do("show StatisticManager.playerNameUI") + "," + Game.Do("show StatisticManager.playerNameUIStats"));
    }

    /// <summary>Taps a button and returns the ConnectMenu objects it switched on (+) and off (-).</summary>
    static string Changes(string method)
    {
        // Every public GameObject field of ConnectMenu must be assigned, since each one is read
        // for activeSelf.
        ConnectMenu menu = Game.Find<ConnectMenu>();
        FieldInfo[] fields = typeof(ConnectMenu).GetFields().Where(f => f.FieldType == typeof(GameObject)).ToArray();
        bool[] before = fields.Select(f => ((GameObject)f.GetValue(menu)).activeSelf).ToArray();
        Assert.Equal("", Game.Do("tap ConnectMenu." + method));
        // Changed fields are listed in the order GetFields returns them, for example "RateUs:
        // +rateEkrani -girisEkrani".
        return method + ": " + string.Join(" ", fields.Select((f, i) => (f, on: ((GameObject)f.GetValue(menu)).activeSelf, was: before[i]))
            .Where(x => x.on != x.was).Select(x => (x.on ? "+" : "-") + x.f.Name));
    }

    [Fact]
    public void EachScreenOpensAndClosesOnlyTheObjectsItNames()
    {
        Game.Menu(Named);
        // The steps run in sequence with state carried over, so each one shows only the changes
        // from the screen the previous step left open. That is why AnaSettingAc appears twice with
        // different results.
        string[] expected =
        {
            "SelectGameModeEkrani: +modeSelectEkrani -girisEkrani", "MenuFromSelectGameMode: -modeSelectEkrani +girisEkrani",
            "ProfileEkraniAc: +hangarPerde -gold_money_buttons -maskot +profileEkrani -girisEkrani",
            "IsilGirEkraniAc: +profileIsimGirGo -profileEkrani", "AnaSettingAc: +anaSettingEkrani",
            "KontrolSetting: +kontrolSettingEkrani -anaSettingEkrani", "GraphicSettingAc: +graphicSettingEkrani",
            "GraphicSettingKapa: -hangarPerde +gold_money_buttons +girisEkrani -graphicSettingEkrani",
            "AnaSettingAc: +hangarPerde -gold_money_buttons -girisEkrani +anaSettingEkrani",
            "AnaSettingsKapa: -hangarPerde +gold_money_buttons +maskot +girisEkrani -anaSettingEkrani",
            "OurTeam: +hangarPerde +ourTeamEkrani -girisEkrani", "OurTeam_Back: -hangarPerde -ourTeamEkrani +girisEkrani",
            "YoutubeVideoAc: +hangarPerde -gold_money_buttons +videolarEkrani -maskot -girisEkrani",
            "YoutubeVideoKapa: -hangarPerde +gold_money_buttons -videolarEkrani +maskot +girisEkrani",
            "FreeMoneyAC: +hangarPerde +freeMoneyPanel -maskot -girisEkrani", "FreeMoneyBack: -hangarPerde -freeMoneyPanel +maskot +girisEkrani",
            "SpinEkraniAc: +hangarPerde +spinEkrani -girisEkrani", "SpinEkraniKapa: -hangarPerde -spinEkrani +girisEkrani",
            "GameSelectEkraniAc: +hangarPerde -maskot +gameSelectEkrani -girisEkrani",
            "GameSelectBack: -hangarPerde +maskot -gameSelectEkrani +girisEkrani", "RateUs: +rateEkrani -girisEkrani",
            "GiveRate: -rateEkrani +tesekkurEkrani", "RateBitir: -tesekkurEkrani +girisEkrani",
            "SelectServer: +hangarPerde -gold_money_buttons -girisEkrani +selectServerEkrani", "EuServer: +girisEkrani -selectServerEkrani",
        };
        // The text before each colon names the button to tap, and the whole line must equal what
        // Changes reports.
        Assert.Equal(expected, expected.Select(e => Changes(e.Split(':')[0])).ToArray());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RatePopUpAfterMoreThanThreeMatchesUntilRatedOrCancelled()
    {
        // Starts a named player with the given prefs and reads the pop-up after one second.
        string PopUpAfter(params (string, object)[] prefs)
        {
            Game.Menu(prefs.Prepend(Named).ToArray());
            Engine.Run(1f);
            return Game.Do("show ConnectMenu.rateEkraniPopUp");
        }
        // Three matches (2 wins, 1 loss) are not enough, while four, adding a draw, bring up the
        // pop-up.
        Assert.Equal("inactive", PopUpAfter(("Win_Stat", 2), ("Lose_Stat", 1)));
        foreach (string answer in new[] { "GoToRate", "CancelRate" })
        {
            Assert.Equal("active", PopUpAfter(("Win_Stat", 2), ("Lose_Stat", 1), ("Draw_Stat", 1)));
            // Either answer closes the pop-up, but only GoToRate opens a store url. Carrying the
            // saved RatePopUp into a fresh start keeps the pop-up away, even with more wins.
            Game.Do("tap ConnectMenu." + answer);
            Assert.Equal("inactive", Game.Do("show ConnectMenu.rateEkraniPopUp"));
            Assert.Equal(answer == "GoToRate", Engine.Log.Any(l => l.StartsWith("[url] https://play.google.com/")));
            Assert.Equal("inactive", PopUpAfter(("Win_Stat", 4), ("RatePopUp", PlayerPrefs.GetInt("RatePopUp"))));
        }
    }

    [Fact]
    public void LinksServerLeaderboardAndGraphicQuality()
    {
        Game.Menu(Named);
        Engine.Log.Clear();
        // Each of the five links must log exactly one https url.
        foreach (string link in new[] { "IxvitoFB", "CyvedorFB", "OurPage", "Video0", "GiveRate4_5" }) Game.Do("tap ConnectMenu." + link);
        Assert.Equal(5, Engine.Log.Count(l => l.StartsWith("[url] https://")));

        Game.Do("tap ConnectMenu.SelectServer");
        // JpServer shows "Server : jp" and stores 4 under Server.
        Game.Do("tap ConnectMenu.JpServer");
        Assert.Equal(("Server : jp", 4), (Game.Do("show ConnectMenu.serverName"), PlayerPrefs.GetInt("Server")));

        // SOCIAL_REFUSE makes the first sign-in fail, and it is cleared so that the second call
        // shows the leaderboard.
        Environment.SetEnvironmentVariable("SOCIAL_REFUSE", "1");
        Game.Do("tap ConnectMenu.ShowLeaderboard");
        Environment.SetEnvironmentVariable("SOCIAL_REFUSE", null);
        Assert.Equal("[log] Leaderboard: sign-in failed, leaderboard not shown", Engine.Log.Last());
        Game.Do("tap ConnectMenu.ShowLeaderboard");
        Assert.Equal("[social] leaderboard shown", Engine.Log.Last());

        Game.Do("tap ConnectMenu.GraphicSettingAc");
        // Turning on toggle 0 stores quality 0, sets the width to 960 and the frame rate to 30,
        // and leaves only that toggle on.
        Game.Do("set GraphicManager.kaliteToggles[0] true");
        Engine.Run(0.1f);
        Assert.Equal((0, 960, 30), (PlayerPrefs.GetInt("GraphicQuality"), Screen.width, Application.targetFrameRate));
        Assert.Equal("[True, False, False]", Game.Do("show GraphicManager.kaliteToggles"));
    }

    [Fact]
    public void GoldBuysCoinsOnlyWhenThereIsEnoughAndGemsReachTheUnpaidStore()
    {
        // Buy_50_Money takes 50 gold and raises coins from 100 to 2500. A second tap, with only 10
        // gold left, changes nothing.
        Game.Menu(Named, ("TotalGold", 60), ("TotalCoin", 100));
        Game.Do("tap ConnectMenu.Buy_50_Money");
        Assert.Equal((2500, 10, "2500"), (PlayerPrefs.GetInt("TotalCoin"), PlayerPrefs.GetInt("TotalGold"), Game.Do("show CoinController.coinText")));
        Game.Do("tap ConnectMenu.Buy_50_Money");
        Assert.Equal((2500, 10), (PlayerPrefs.GetInt("TotalCoin"), PlayerPrefs.GetInt("TotalGold")));

        // With no store initialized, the gem purchase logs a failure and the price label stays
        // empty.
        Game.Do("tap ConnectMenu.Buy_100_Gems");
        Engine.Run(1f);
        Assert.Contains("[log] BuyProductID FAIL. Not initialized.", Engine.Log);
        Assert.Equal((10, ""), (PlayerPrefs.GetInt("TotalGold"), Game.Do("show ConnectMenu.gem_100_text")));
    }

    /// <summary>A paid store, played by this test alone: it completes a purchase or refuses it.</summary>
    sealed class PaidStore : IStoreController, IExtensionProvider
    {
        /// <summary>
        /// Decides whether InitiatePurchase completes the purchase through ProcessPurchase or fails
        /// it as cancelled by the user.
        /// </summary>
        public bool pays = true;
        /// <summary>
        /// Five consumables from gems_100 to gems_5000, priced at n/100 USD by integer division:
        /// gems_100 costs 1 and gems_5000 costs 50.
        /// </summary>
        public ProductCollection products { get; } = new ProductCollection(new[] { 100, 250, 500, 1000, 5000 }.Select(n =>
            new Product(new ProductDefinition("gems_" + n, ProductType.Consumable), new ProductMetadata("", "", "", "USD", n / 100))));
        public void InitiatePurchase(Product product)
        {
            if (pays) Purchaser.Instance.ProcessPurchase(new PurchaseEventArgs(product));
            else Purchaser.Instance.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
        }
    }

    [Fact]
    public void PaidStoreShowsPricesAndGrantsGoldOnlyForACompletedPurchase()
    {
        Game.Menu(Named, ("TotalGold", 5));
        // Passing the store as both controller and extension provider initializes the shop. The
        // finally initializes it with nulls again, so later tests see no store.
        var store = new PaidStore();
        try
        {
            Purchaser.Instance.OnInitialized(store, store);
            Engine.Run(0.6f);
            // Each price label shows the price followed by the currency code.
            Assert.Equal("1USD 50USD", Game.Do("show ConnectMenu.gem_100_text") + " " + Game.Do("show ConnectMenu.gem_5000_text"));
            Game.Do("tap ConnectMenu.Buy_100_Gems");
            // 100 gems add 100 gold, so 5 becomes 105. A cancelled purchase and a product marked
            // unavailable both leave 105.
            Assert.Equal(105, PlayerPrefs.GetInt("TotalGold"));
            store.pays = false;
            Game.Do("tap ConnectMenu.Buy_250_Gems");
            store.pays = true;
            store.products.WithID("gems_500").availableToPurchase = false;
            Game.Do("tap ConnectMenu.Buy_500_Gems");
            Assert.Equal(105, PlayerPrefs.GetInt("TotalGold"));
        }
        finally { Purchaser.Instance.OnInitialized(null, null); }
    }

    /// <summary>Starts the menu with the store page served here (null: none); is the update popup up once it came?</summary>
    static bool UpdatePopUpFor(string page)
    {
        // Binding port 0 and then stopping picks a free local port for the HttpListener.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port, asked = null;
        probe.Stop();
        var server = new HttpListener();
        server.Prefixes.Add(address + "/");
        server.Start();
        // Answers only the first request, with a 404 when no page is given, and records the path
        // asked for so that the test can wait for it.
        Task.Run(() =>
        {
            HttpListenerContext c = server.GetContext();
            c.Response.StatusCode = page == null ? 404 : 200;
            c.Response.Close(Encoding.UTF8.GetBytes(page ?? ""), false);
            asked = c.Request.Url.PathAndQuery;
        });
        string before = Environment.GetEnvironmentVariable("UNITY_WWW_REDIRECT");
        // Sends the menu's store requests to the local server. The finally restores the earlier
        // value and closes the server.
        Environment.SetEnvironmentVariable("UNITY_WWW_REDIRECT", "https://play.google.com=" + address);
        try
        {
            Game.Menu(Named);
            // Steps the engine in 20 ms slices until the request arrives or five seconds pass. The
            // pause and the last step let the response reach the menu.
            for (var watch = Stopwatch.StartNew(); asked == null && watch.ElapsedMilliseconds < 5000; Thread.Sleep(5)) Engine.Run(0.02f);
            Thread.Sleep(100);
            Engine.Run(0.1f);
            // The request must be for this app's own store page.
            Assert.Equal("/store/apps/details?id=" + Application.identifier, asked);
            return Game.Do("show VersionControl.updatePopUp") == "active";
        }
        finally { Environment.SetEnvironmentVariable("UNITY_WWW_REDIRECT", before); server.Close(); }
    }

    [Fact]
    public void AnotherStoreVersionShowsTheUpdatePopUpAndUpdateGameOpensTheStore()
    {
        // The popup shows only for a version after this marker that differs from the app's own.
        // The same version in upper case, a page without the closing tag, or a 404 all keep it
        // hidden.
        const string Marker = "<div itemprop=\"softwareVersion\">";
        Assert.True(UpdatePopUpFor("<html>" + Marker + " 2.0 </div></html>"));
        // UpdateGame opens the store page, which appears in the log as a url.
        Game.Do("tap VersionControl.UpdateGame");
        Assert.Contains(Engine.Log, l => l.StartsWith("[url] https://play.google.com/store/apps/details?id="));
        Assert.False(UpdatePopUpFor(Marker + " " + Application.version.ToUpper() + " </div>"));
        Assert.False(UpdatePopUpFor(Marker + " 2.0"));
        Assert.False(UpdatePopUpFor(null));
    }
}
