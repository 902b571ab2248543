/*
 * Checks the menu's Facebook login, sharing, referral and offer features against the Facebook SDK.
 * With sets the friend list and whether login is cancelled through environment variables for one
 * test body, then puts the old values back so the settings cannot reach other tests. Tests log in
 * through FBscript or FB_Manager and then read shown fields, the SDK calls recorded in FB.Calls,
 * the engine log and PlayerPrefs. The last test points PlayerPrefs at a temporary file so that a
 * saved login can outlive a restart of the menu.
 */
using System;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FacebookTests
{
    /// <summary>Runs with the Facebook user's friends (and a cancelling login) set, then restores them.</summary>
    static void With(string friends, bool cancel, Action body)
    {
        // The earlier values are kept rather than assumed empty, so a setting made outside the
        // test is restored.
        string oldFriends = Environment.GetEnvironmentVariable("FB_FRIENDS"), oldCancel = Environment.GetEnvironmentVariable("FB_CANCEL");
        Environment.SetEnvironmentVariable("FB_FRIENDS", friends);
        // Null removes the variable, so with cancel false the login goes through.
        Environment.SetEnvironmentVariable("FB_CANCEL", cancel ? "1" : null);
        try { body(); }
        finally
        {
            Environment.SetEnvironmentVariable("FB_FRIENDS", oldFriends);
            Environment.SetEnvironmentVariable("FB_CANCEL", oldCancel);
        }
    }

    /// <summary>
    /// Joining the log into one string lets a substring check match any line.
    /// </summary>
    static string Log() => string.Join("\n", Engine.Log);

    [Fact]
    public void LoginShowsTheProfileSharesReachTheSdkAndLogoutSwitchesBack()
    {
        With("Ann,Bob,Cem", false, () =>
        {
            Game.Menu();
            Engine.Run(1f);
            // Before login the menu shows the login button and the placeholder picture.
            Assert.Equal(new[] { "active", "inactive", "nullPhoto" }, new[] { "menuLogOn", "settingLogOut", "DialogProfilePic" }.Select(f => Game.Do("show FBscript." + f)));
            Game.Do("tap FBscript.FBlogin");
            Engine.Run(0.5f);
            // After login the profile shows the SDK's local player name and picture, with the
            // friends one per line. The name is also stored under OyuncuIsim.
            Assert.Equal(new[] { "inactive", "active", "Local Player", "Local Player picture", "Ann\nBob\nCem" },
                new[] { "menuLogOn", "settingLogOut", "DialogUsername", "multiProfilePic", "friendNames" }.Select(f => Game.Do("show FBscript." + f)));
            Assert.Equal("Local Player", PlayerPrefs.GetString("OyuncuIsim"));
            // Each share entry point is tapped once. The check below only requires each fragment
            // to appear somewhere in the call list, not in any order.
            foreach (string share in new[] { "Share", "ShareOG", "Invite", "Request", "ScrenShotAl", "Achievement", "ShareNative" }) Game.Do("tap FBscript." + share);
            Engine.Run(0.1f);
            string calls = string.Join("\n", FB.Calls);
            foreach (string call in new[] { "share link=https://play.google.com/store/apps/details?id=com.evtenix.fps", "api POST /me/feed message=\"JOIN THE BATTLE!\"",
                "app request title=\"ONLINE STRIKE\" message=\"JOIN THE BATTLE! https://", "filters=app_users", "api POST /me/photos message=", "api POST /me/achievements" })
                Assert.Contains(call, calls);
            // ShareNative goes through an Android intent, which appears in the engine log rather
            // than in FB.Calls.
            Assert.Contains("putExtra(\"android.content.Intent.EXTRA_TEXT\", \"JOIN THE BATTLE!", Log());
            Assert.Contains(".startActivity(android.content.Intent#", Log());
            Game.Do("tap FBscript.LogOut");
            Assert.Equal(new[] { "active", "inactive", "nullPhoto" }, new[] { "menuLogOn", "settingLogOut", "DialogProfilePic" }.Select(f => Game.Do("show FBscript." + f)));
            // FB_Manager has its own login and logout buttons, and its logout must leave
            // FB.IsLoggedIn false.
            Game.Do("tap FB_Manager.FB_Login");
            Assert.Equal("inactive active Local Player", Game.Do("show FB_Manager.logInButton") + " " + Game.Do("show FB_Manager.logOutButton") + " " + Game.Do("show FB_Manager.oyuncuIsmi"));
            Game.Do("tap FB_Manager.FB_Logout");
            Assert.Equal("inactive", Game.Do("show FB_Manager.logOutButton"));
            Assert.False(FB.IsLoggedIn);
            Assert.Empty(Engine.Exceptions);
        });
    }

    [Fact]
    public void LoginPays25GoldOnceAndACancelledLoginChangesNothing()
    {
        // A cancelled login records only the read permission request. The login button stays up,
        // and none of TotalGold, FacebookReward or OyuncuIsim is written.
        With("", true, () =>
        {
            Game.Menu();
            Game.Do("tap FBscript.FBlogin");
            Assert.Equal(new[] { "login read public_profile,user_friends" }, FB.Calls);
            Game.Do("tap FB_Manager.FB_Login");
            Assert.Equal("User cancelled login", Game.Do("show FB_Manager.fbStatu"));
            Assert.Equal("active", Game.Do("show FBscript.menuLogOn"));
            Assert.False(PlayerPrefs.HasKey("TotalGold") || PlayerPrefs.HasKey("FacebookReward") || PlayerPrefs.HasKey("OyuncuIsim"));
        });
        // A completed login pays 25 gold once: 10 becomes 35. Logging out and in again leaves 35.
        With("", false, () =>
        {
            Game.Menu(("TotalGold", 10));
            Game.Do("tap FBscript.FBlogin");
            Assert.Equal(35, PlayerPrefs.GetInt("TotalGold"));
            Game.Do("tap FBscript.LogOut");
            Game.Do("tap FBscript.FBlogin");
            Assert.Equal(35, PlayerPrefs.GetInt("TotalGold"));
        });
    }

    [Fact]
    public void ReferralCountsFriendsAgainstTheTargetAndGet150CoinsSetsTheNextTarget()
    {
        With("Ann,Bob,Cem", false, () =>
        {
            // Three friends against a target of 5 read 3/5, so the claim button is hidden and
            // invite is shown.
            Game.Menu(("HedefFriendCount", 5));
            Game.Do("tap FBscript.FBlogin");
            Game.Do("tap FBscript.ReferEkraniAc");
            Game.Do("tap FBscript.CheckFriendReferSystem");
            Engine.Run(1.1f);
            Assert.Equal(new[] { "3/5", "inactive", "active", "[active, inactive, inactive]", "[inactive, active, active]" },
                new[] { "referDetay", "getGoldsButton", "inviteButton", "arkadasCompletedIcons", "arkadasProgressIcons" }.Select(f => Game.Do("show FBscript." + f)));
            // Lowering the target to 2 makes 3/2 count as reached: the claim button appears and
            // invite is hidden.
            PlayerPrefs.SetInt("HedefFriendCount", 2);
            Game.Do("tap FBscript.CheckFriendReferSystem");
            Engine.Run(1.1f);
            Assert.Equal(new[] { "3/2", "active", "inactive", "[active, active, active]" },
                new[] { "referDetay", "getGoldsButton", "inviteButton", "arkadasCompletedIcons" }.Select(f => Game.Do("show FBscript." + f)));
            // Get150Coins adds 150 to the 25 gold from the login, giving 175. It also sets the
            // next target, here 6, and clears the completed icons.
            Game.Do("tap FBscript.Get150Coins");
            Assert.Equal(175, PlayerPrefs.GetInt("TotalGold"));
            Assert.Equal(new[] { "3/6", "active", "[inactive, inactive, inactive]" },
                new[] { "referDetay", "inviteButton", "arkadasCompletedIcons" }.Select(f => Game.Do("show FBscript." + f)));
        });
    }

    [Fact]
    public void OfferShowsOnlyLoggedOutUnrewardedWithRatePopUp()
    {
        // The offer shows only with RatePopUp 1 and FacebookReward 0, and each case starts a fresh
        // menu.
        foreach (var (rate, reward, shown) in new[] { (1, 0, true), (0, 0, false), (1, 1, false) })
        {
            Game.Menu(("RatePopUp", rate), ("FacebookReward", reward));
            Engine.Run(1f);
            Assert.Equal(shown ? "active" : "inactive", Game.Do("show FBscript.facebookOffer"));
        }
        // While logged in, reloading scene 1 hides the offer even with FacebookReward back at 0.
        // After logout the same reload shows it again.
        Game.Do("tap FBscript.FBlogin");
        PlayerPrefs.SetInt("FacebookReward", 0);
        SceneManager.LoadScene(1);
        Engine.Run(1.2f);
        Assert.Equal("inactive", Game.Do("show FBscript.facebookOffer"));
        Game.Do("tap FBscript.LogOut");
        SceneManager.LoadScene(1);
        Engine.Run(1.2f);
        Assert.Equal("active", Game.Do("show FBscript.facebookOffer"));
    }

    [Fact]
    public void ALoginIsKeptAcrossStartsUntilLogOut()
    {
        // A temporary prefs file lets the login survive the second Game.Menu. The finally deletes
        // it along with its companion .facebook file.
        string prefs = System.IO.Path.GetTempFileName();
        Environment.SetEnvironmentVariable("UNITY_PREFS_FILE", prefs);
        try
        {
            Game.Menu();
            Game.Do("tap FBscript.FBlogin");
            // Save writes the login to that file before the menu restarts.
            PlayerPrefs.Save();
            Game.Menu();
            Engine.Run(0.5f);
            Assert.Equal(new[] { "inactive", "Local Player", "Name: Local Player" },
                new[] { "FBscript.menuLogOn", "FBscript.DialogUsername", "FB_Manager.fbStatu" }.Select(f => Game.Do("show " + f)));
            // After logout, a new start must not restore the login.
            Game.Do("tap FBscript.LogOut");
            Game.Menu();
            Assert.False(FB.IsLoggedIn);
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_PREFS_FILE", null);
            System.IO.File.Delete(prefs);
            System.IO.File.Delete(prefs + ".facebook");
        }
    }
}
