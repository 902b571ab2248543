/*
 * Drives whole matches through the Game and Engine helpers and checks what the player sees and
 * what gets saved. The checks cover the end-of-round reward table and its one-time payment, chat,
 * in-game settings carried into the next match, the scoreboard, leaving the room, the saved HUD
 * layout and turning speed. Most tests call Join, which puts one open room in PHOTON_OPEN_ROOMS
 * and loads the menu with the given prefs and the player name X. Enter then quick-joins and waits
 * until our player has spawned. Time is advanced with Engine.Run, so each assertion follows a
 * fixed number of simulated seconds.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>After the round, chat, in-game settings, scoreboard and leaving.</summary>
public class AfterRoundTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so the room list a
    /// test put in the environment does not reach the next test.
    /// </summary>
    public void Dispose() => Environment.SetEnvironmentVariable("PHOTON_OPEN_ROOMS", null);

    /// <summary>
    /// The assertions compare this with "active"/"inactive" for objects and with the text for
    /// labels.
    /// </summary>
    static string Hud(string field) => Game.Do("show NGUI_Control." + field);
    /// <summary>
    /// The answer carries the key, as in "TotalCoin = 617", or reads "&lt;key&gt; is not set".
    /// </summary>
    static string Pref(string key) => Game.Do("prefs " + key);
    static RoomController Rc => RoomController.Static;

    /// <summary>Quick TDM into the open room "R" on Harbor lasting the seconds given, until our player has spawned.</summary>
    static void Join(int seconds, params (string, object)[] prefs)
    {
        // Fields in order: room name, map, mode, player count and round length in seconds. A 12 s
        // round ends a few seconds after the player has spawned.
        Environment.SetEnvironmentVariable("PHOTON_OPEN_ROOMS", "R|Harbor|TDM|0/8|" + seconds);
        // The name X is put first, so chat and scoreboard rows can be found by it.
        Game.Menu(prefs.Prepend(("PlayerName", (object)"X")).ToArray());
        Enter();
    }

    /// <summary>
    /// Enter is also called on its own, after leaving a room or after the menu was set up by hand,
    /// so prefs saved earlier stay in place.
    /// </summary>
    static void Enter()
    {
        Game.Quick();
        Game.UntilMap();
        // 4.5 s is the wait the tests rely on for our player to spawn; the assertion below fails
        // if it has not.
        Engine.Run(4.5f);
        Assert.True(Rc.ourPlayer);
    }

    [Fact]
    public void WonRoundPaysTheTableOnceDoublesByVideoThenRentOfferAndReplay()
    {
        // Starts with 500 coins, weapon 12 equipped with 2 rounds of rental left, and 20 XP.
        Join(12, ("TotalCoin", 500), ("AnaSilah", 12), ("SilahKiralandi12", 2), ("PlayerXP", 20f));
        // Scoring for our team and the kill, headshot and EXP counters set below make the 12 s
        // round end in a victory within the 9 s run.
        Game.Do("tap RoomController.AddTeamScoreAI " + Rc.ourTeam);
        Game.Do("set RewardSystem.killSayisi 3");
        Game.Do("set RewardSystem.headshotSayisi 1");
        Game.Do("set PlayerPrefs.ToplananEXP 160");
        Engine.Run(9f);
        Assert.Equal("active", Hud("victoryGO"));
        // At the end of the round our player object is removed.
        Assert.False(Rc.ourPlayer);

        Game.Do("tap NGUI_Control.SkipScoreBoard");
        Engine.Run(0.5f);
        string[] table = { "kill_sayisi", "kill_reward", "headshot_sayisi", "headshot_reward", "victory_reward", "random_reward", "toplamRewardText", "toplamXPText" };
        // Paid as shown: 3 x 4 + 1 x 5 + 100 for the victory.
        Assert.Equal("3 12 1 5 100 - 117 +160 EXP.", string.Join(" ", table.Select(Hud)));
        // 500 + 117 = 617 coins, and the rental of weapon 12 drops from 2 to 1 for the round
        // played.
        Assert.Equal("TotalCoin = 617 SilahKiralandi12 = 1", Pref("TotalCoin") + " " + Pref("SilahKiralandi12"));
        Assert.Equal("0 0", RewardSystem.Static.killSayisi + " " + RewardSystem.Static.headshotSayisi);
        // Rebuilding the table pays nothing again: coins and rental count stay as they were.
        Game.Do("tap NGUI_Control.RewardTabloHazirla");
        Assert.Equal("TotalCoin = 617 SilahKiralandi12 = 1", Pref("TotalCoin") + " " + Pref("SilahKiralandi12"));
        Assert.Equal("LEVEL 2", Hud("playerLevelText"));

        Game.Do("tap NGUI_Control.GetDoubleVideo");
        Engine.Run(2f);
        // The video pays the 117 once more: 617 + 117 = 734, and the button is hidden so it cannot
        // be used twice.
        Assert.Equal("TotalCoin = 734 inactive", Pref("TotalCoin") + " " + Hud("doubleButton"));
        // The table saved 165 at level 2; the doubled 160 more makes 325: levels 2 (90) and 3 (115) filled, 120 carried.
        Assert.Equal("PlayerXP = 120 PlayerLVL = 4", Pref("PlayerXP") + " " + Pref("PlayerLVL"));

        // Eight seconds later the native ad screen and the rent offer are up and the result panel
        // is closed.
        Engine.Run(8f);
        Assert.Equal("active active inactive", Hud("nativeEkrani") + " " + Hud("rentOfferGo") + " " + Hud("PanelTDMresualt"));
        Assert.Contains("[admob] native YOUR_NATIVE_AD_UNIT_ID shown", Engine.Log);
        Assert.NotEqual("", Hud("weaponNameToRent"));
        Game.Do("tap NGUI_Control.RentWeapon");
        Engine.Run(1f);
        // Renting swaps the equipped weapon for the offered one and gives it 2 or 3 rounds.
        int rented = PlayerPrefs.GetInt("AnaSilah");
        Assert.NotEqual(12, rented);
        Assert.InRange(PlayerPrefs.GetInt("SilahKiralandi" + rented), 2, 3);
        Assert.Equal("inactive", Hud("rentOfferGo"));

        // The result screens arm the announcer again about 12.9 s after the skip: the round is counted once.
        Engine.Run(2f);
        // Two seconds after the rent offer the round has been counted as one win, with no loss
        // recorded.
        Assert.Equal("Win_Stat = 1 Lose_Stat is not set", Pref("Win_Stat") + " " + Pref("Lose_Stat"));
        Engine.Run(12f);
        // After another 12 s the ad screen is closed, the game status is back to 0 and our player
        // is spawned again for the next round.
        Assert.Equal("inactive 0", Hud("nativeEkrani") + " " + Rc.currentGameStatus);
        Assert.True(Rc.ourPlayer);
    }

    [Fact]
    public void SentChatShowsWithTheNameInTheTeamColourUntilItsTimeIsUp()
    {
        Join(60);
        Game.Do("tap NGUI_Control.Chat");
        Assert.Equal("active", Hud("chatInputGO"));
        // Sending with the input still empty adds no message.
        Game.Do("tap NGUI_Control.SendChat");
        Engine.Run(0.3f);
        Assert.Empty(Rc.mc.messages);
        Game.Do("tap NGUI_Control.TeamChat");
        Game.Do("set NGUI_Control.uiInputChat hello");
        Game.Do("tap NGUI_Control.SendChat");
        Engine.Run(0.3f);
        // The message shows as "<name>: <text>", and the input closes after sending.
        Assert.Equal("X: hello inactive", Hud("chatMessages[0]") + " " + Hud("chatInputGO"));
        Assert.Equal(Color.green, NGUI_Control.Static.chatMessages[0].color);
        // Ten seconds later the message line is cleared.
        Engine.Run(10f);
        Assert.Equal("", Hud("chatMessages[0]"));
    }

    [Fact]
    public void SettingsSavedInOneMatchAreLoadedInTheNextAndSensitivityHasAFloor()
    {
        Join(60);
        Game.Do("tap NGUI_Control.Setting_Open");
        Assert.Equal("active inactive", Hud("settingsEkrani") + " " + Hud("inGamePanel"));
        Game.Do("set NGUI_Control.sensitivitySlader 0.02");
        Game.Do("tap NGUI_Control.SettingSave");
        // The saved values fit 3 × slider with a floor of 0.3: 0.02 would give 0.06 and is raised
        // to 0.3, and 0.5 gives 1.5 further down.
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("sensitivity_value"));
        Game.Do("set NGUI_Control.sensitivitySlader 0.5");
        Game.Do("set NGUI_Control.musicSlader 0.4");
        Game.Do("tap NGUI_Control.Red_Crosshair");
        Game.Do("tap NGUI_Control.SettingSave");
        Game.Do("tap NGUI_Control.Setting_Close");
        Assert.Equal("inactive active", Hud("settingsEkrani") + " " + Hud("inGamePanel"));
        Assert.Equal("sensitivity_value = 1.5 crossColor = 4", Pref("sensitivity_value") + " " + Pref("crossColor"));

        Game.Do("tap NGUI_Control.LeaveRoom");
        Engine.Run(1f);
        // Leaving the room goes back to scene 1, Menu.
        Assert.Equal("1 Menu", Game.Do("scene"));
        // The room is rejoined without reloading the menu prefs, so the values saved above must be
        // read back in the new match.
        Enter();
        Assert.Equal(1.5f, GameSettings.mouseSensitivity);
        Assert.Equal("0.5 0.4", Hud("sensitivitySlader") + " " + NGUI_Control.Static.musicSource.volume);
        Assert.All(NGUI_Control.Static.crosshairs, c => Assert.Equal(Color.red, c.color));
    }

    [Fact]
    public void ScoreboardListsBothTeamsThenLeavingReturnsToTheMenu()
    {
        Join(240, ("TotalCoin", 321));
        // Waits up to 60 simulated seconds for the four bots to be spawned.
        for (int i = 0; i < 60 && Engine.Objects().Count(g => g.GetComponent<Mob>() != null) < 4; i++) Engine.Run(1);
        Game.Do("tap RoomController.AddTeamScoreAI 2");
        Game.Do("tap NGUI_Control.ScoreboardShow");
        Engine.Run(0.7f);
        Assert.Equal("active inactive", Hud("PanelTDMscoreboard") + " " + Hud("inGamePanel"));
        Assert.Equal(Rc.teamAScore + " " + Rc.teamBScore, Game.Do("show Scoreboard.policeScore") + " " + Game.Do("show Scoreboard.rebelScore"));
        PlayerInfo[] rows = Engine.Objects().SelectMany(g => g.GetComponents<PlayerInfo>()).Where(r => r.name.text != "").ToArray();
        // Five named rows: our player and the four bots.
        Assert.Equal(5, rows.Length);
        PlayerInfo me = rows.Single(r => r.name.text == "X");
        Assert.Equal(Color.green, me.name.color);
        // Team 1 is listed in PolicePanel and team 2 in RebelPanel, and the panel sits two levels
        // above the row.
        Assert.Equal((Rc.ourTeam == 1 ? "PolicePanel" : "RebelPanel"), me.transform.parent.parent.name);
        foreach (PlayerNetworkInfo bot in Engine.Objects().Where(g => g.GetComponent<Mob>() != null).Select(g => g.GetComponent<PlayerNetworkInfo>()))
        {
            PlayerInfo row = rows.Single(r => r.name.text == bot.playerName);
            // Each bot's kills and deaths in the table match the counts the room controller keeps
            // for its playerID.
            Assert.Equal(Rc.GetAIKillCount(bot.playerID) + " " + Rc.GetAIDeathCount(bot.playerID) + " " + (bot.teamID == 1 ? "PolicePanel" : "RebelPanel"), row.kill.text + " " + row.deaths.text + " " + row.transform.parent.parent.name);
        }
        Assert.All(rows, r => Assert.NotEqual("", r.flag.spriteName));

        Game.Do("tap NGUI_Control.ScoreboardClose");
        Assert.Equal("active False", Hud("inGamePanel") + " " + Rc.showScoreBoard);
        Game.Do("tap NGUI_Control.Options");
        Assert.True(Rc.showOptions);
        Game.Do("tap NGUI_Control.LeaveRoom");
        Engine.Run(1f);
        // The coin label still reads 321 after leaving mid-round, so nothing was paid.
        Assert.Equal("1 Menu 321", Game.Do("scene") + " " + Game.Do("show CoinController.coinText"));
    }

    [Fact]
    public void TheSavedLayoutPlacesTheHudButtonsAndEndsTheFirstStartScreen()
    {
        // No Join here, so no player name is set and the start screen asks for one.
        Game.Menu(("Tutor", 1));
        Game.Do("set ConnectMenu.inputLabel Ayse");
        Game.Do("tap ConnectMenu.EnterName");
        Engine.Run(0.5f);
        Assert.Equal("active", Game.Do("show ConnectMenu.kontrolSettingEkrani"));
        // Moves HUD button 0 to x 0.5, y -0.2 before saving the layout.
        Game.Do("tap KontrolAyarlari.Tasi 0 0.5 -0.2");
        Game.Do("tap KontrolAyarlari.Kaydet");
        Assert.Equal("inactive active Kayitli = 1", Game.Do("show ConnectMenu.kontrolSettingEkrani") + " " + Game.Do("show ConnectMenu.girisEkrani") + " " + Pref("Kayitli"));
        // Join would reload the menu, so the room is set directly and Enter keeps the layout saved
        // above.
        Environment.SetEnvironmentVariable("PHOTON_OPEN_ROOMS", "R|Harbor|TDM|0/8|60");
        Enter();
        Assert.Equal(new Vector3(0.5f, -0.2f, 0), NGUI_Control.Static.fireButton.transform.position);
        // The health button was not moved and is checked at -0.8, -0.3.
        Assert.Equal(new Vector3(-0.8f, -0.3f, 0), NGUI_Control.Static.healthButton.transform.position);
    }

    [Fact]
    public void AHigherSensitivityTurnsFurther_OptionsOpensAndClosesItsWindow()
    {
        Join(60);
        // Measures how far our player turns in 0.1 s with the Mouse X axis held at 1. The axis is
        // reset to 0 so later runs do not keep turning.
        float Turn()
        {
            float from = Rc.ourPlayer.transform.eulerAngles.y;
            Input.Axes["Mouse X"] = 1;
            Engine.Run(0.1f);
            Input.Axes["Mouse X"] = 0;
            return Rc.ourPlayer.transform.eulerAngles.y - from;
        }
        float low = Turn();
        Game.Do("set NGUI_Control.sensitivitySlader 1");
        Game.Do("tap NGUI_Control.SettingSave");
        // At slider 1 the turn is twice the first one, compared to one decimal place.
        Assert.Equal(2 * low, Turn(), 1);

        Game.Do("tap NGUI_Control.Options");
        Engine.Run(0.1f);
        // The Options window is drawn through GUI, so it is checked in GUI.Drawn rather than
        // through a HUD object.
        Assert.Contains("Options", GUI.Drawn);
        Game.Do("tap OptionsSettings.Close");
        Engine.Run(0.1f);
        Assert.DoesNotContain("Options", GUI.Drawn);
        Assert.False(Rc.showOptions);
    }
}
