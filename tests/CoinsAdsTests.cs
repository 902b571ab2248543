/*
 * Drives the menu's coin and ad features: the timed spin wheel, the three quest slots, the four
 * timed reward videos and the ad managers. Each test starts a fresh menu with chosen PlayerPrefs
 * through Game.Menu, acts with Game.Do tap and set commands, advances simulated time with
 * Engine.Run, and reads results from PlayerPrefs, shown fields, the engine log and the sound list.
 * The waits bracket the delays the code expects, such as the four-second wheel turn or a video's
 * cooldown, so the assertions land just before and just after each change.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CoinsAdsTests
{
    /// <summary>
    /// Indexed by a quest type, as read from QuestType0: the counter key that type measures, so
    /// type 1 reads killDouble_Count. Tests write goal or goal-1 into that key to drive a quest's
    /// progress, so the order must match the quest types.
    /// </summary>
    static readonly string[] Counters = { "Kill", "killDouble_Count", "killTriple_Count", "win_Count", "headshot_Count", "damage_Count" };

    /// <summary>
    /// Used as a projection so that the four video buttons can be compared as one bool array.
    /// </summary>
    static bool Enabled(TimedVideo v) => v.videoButton.isEnabled;

    [Fact]
    public void SpinWaitsForItsTimerTurnsTheWheelAndPaysTheAwardedSlot()
    {
        // The next spin time is stored as UTC ticks one hour ahead, so the wheel starts locked.
        // The countdown pattern also accepts 01:00:00, in case no whole second has passed yet.
        Game.Menu(("SonrakiSpinZamani", DateTime.UtcNow.AddHours(1).Ticks.ToString()), ("TotalCoin", 40));
        SpinReward spin = Game.Find<SpinReward>();
        Assert.False(spin.spinButtonGO.GetComponent<UIButton>().isEnabled);
        Assert.Equal("inactive", Game.Do("show SpinReward.bildirimGO"));
        Assert.Matches(@"^(00:59:\d\d|01:00:00)$", Game.Do("show SpinReward.spinBilgilendirmeText"));

        // Tick 0 lies in the past, so one short update is enough to enable the button and show the
        // notification.
        Game.Do("set PlayerPrefs.SonrakiSpinZamani 0");
        Engine.Run(0.2f);
        Assert.True(spin.spinButtonGO.GetComponent<UIButton>().isEnabled);
        Assert.Equal("active", Game.Do("show SpinReward.bildirimGO"));

        // Clearing the log here makes the sound count below cover this spin only.
        Engine.Log.Clear();
        Game.Do("tap UIButton[SpinButton].OnClick");
        // Prize text 28 is read right after the tap, and the payout must equal it.
        int awarded = int.Parse(Game.Do("show SpinReward.odulTexts[28]"));
        // At 3.9 s nothing is paid yet, and by 4.1 s the prize has been added, so the turn ends
        // between the two.
        Engine.Run(3.9f);
        Assert.Equal(40, PlayerPrefs.GetInt("TotalCoin"));
        Engine.Run(0.2f);
        Assert.Equal(40 + awarded, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Equal("You Won " + awarded + " Coins !", Game.Do("show SpinReward.odulText"));
        Assert.True(Game.Sounds().Count(s => s.Contains(": spin ")) >= 29);
        Assert.False(spin.spinButtonGO.GetComponent<UIButton>().isEnabled);
        // A finished spin locks the wheel for four hours, so the countdown restarts near 04:00:00.
        // A tap during the lock pays nothing, even after the full turn time.
        Assert.Matches(@"^(03:59:\d\d|04:00:00)$", Game.Do("show SpinReward.spinBilgilendirmeText"));
        Game.Do("tap UIButton[SpinButton].OnClick");
        Engine.Run(4.2f);
        Assert.Equal(40 + awarded, PlayerPrefs.GetInt("TotalCoin"));

        // OduluVerNGUI is called directly with 25, outside the wheel and its timer, and adds that
        // amount to TotalCoin.
        Game.Do("tap SpinReward.OduluVerNGUI 25");
        Assert.Equal(65 + awarded, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void QuestsShowProgressAndAClaimedRewardIsGoalTimesReward()
    {
        Game.Menu();
        // Slot 0's type and goal are whatever the fresh menu drew. The three slots must hold three
        // different types.
        int type = PlayerPrefs.GetInt("QuestType0"), goal = PlayerPrefs.GetInt("QuestGoal0");
        Assert.Equal(3, new[] { type, PlayerPrefs.GetInt("QuestType1"), PlayerPrefs.GetInt("QuestType2") }.Distinct().Count());
        // The reward is the goal times the slot's float multiplier, truncated: goal 10 with 1.5
        // gives 15, shown as "+15 GOLDS".
        int reward = (int)(goal * PlayerPrefs.GetFloat("QuestGoal0odul"));
        Assert.Equal("+" + reward + " GOLDS", Game.Do("show QuestManager.odulText0"));

        // GorevKontrolQuest0 re-reads the counter. At goal-1 the slider shows, say, 9/10 and the
        // claim button stays hidden. Reaching the goal shows it.
        Game.Do("set PlayerPrefs." + Counters[type] + " " + (goal - 1));
        Game.Do("tap QuestManager.GorevKontrolQuest0");
        Assert.Equal((goal - 1) + "/" + goal, Game.Do("show QuestManager.sliderText0"));
        Assert.Equal("inactive", Game.Do("show QuestManager.getButton0"));
        Game.Do("set PlayerPrefs." + Counters[type] + " " + goal);
        Game.Do("tap QuestManager.GorevKontrolQuest0");
        Assert.Equal("active", Game.Do("show QuestManager.getButton0"));

        // Claiming pays into TotalGold and hides the button. The type is read again for the reset
        // check because claiming draws a new quest into slot 0.
        Game.Do("tap QuestManager.GetReward0");
        Assert.Equal(reward, PlayerPrefs.GetInt("TotalGold"));
        Assert.Equal(0, PlayerPrefs.GetInt(Counters[PlayerPrefs.GetInt("QuestType0")]));
        Assert.Equal("inactive", Game.Do("show QuestManager.getButton0"));
    }

    [Fact]
    public void QuestDrawsNeverRepeatATypeHeldByAnotherSlot()
    {
        // Slots 1 and 2 are pinned to types 0 and 1. Thirty redraws of slot 0 must avoid both
        // types and must leave the other slots as they were.
        Game.Menu(("Qactive1", 1), ("QuestType1", 0), ("QuestGoal1", 10), ("Qactive2", 1), ("QuestType2", 1), ("QuestGoal2", 3));
        for (int i = 0; i < 30; i++)
        {
            Game.Do("tap QuestManager.GetReward0");
            Assert.DoesNotContain(PlayerPrefs.GetInt("QuestType0"), new[] { 0, 1 });
        }
        Assert.Equal(0, PlayerPrefs.GetInt("QuestType1"));
        Assert.Equal(1, PlayerPrefs.GetInt("QuestType2"));
    }

    [Fact]
    public void FirstVideoPays100StartsItsCooldownAndPassesTheTurn()
    {
        // 49 gold is one short, so the chance button reports Not Enough Gold. Raising TotalGold to
        // 50 later enables it.
        Game.Menu(("TotalGold", 49));
        Game.Do("tap ConnectMenu.FreeMoneyAC");
        // For the first seconds the rent label counts down as "Wait n s.". By six seconds it is
        // empty and only video 0 is enabled.
        Engine.Run(3f);
        Assert.Matches(@"^Wait \d s\.$", Game.Do("show VideoAdsController.rentInfoLabel"));
        Assert.Equal("Not Enough Gold", Game.Do("show VideoAdsController.chanceInfoLabel2"));
        Engine.Run(3f);
        // Sorting by id lines the bool arrays up with the order in which the videos unlock.
        TimedVideo[] videos = Engine.Objects().SelectMany(g => g.GetComponents<TimedVideo>()).OrderBy(v => v.id).ToArray();
        Assert.Equal(new[] { true, false, false, false }, videos.Select(Enabled));
        Assert.Equal("", Game.Do("show VideoAdsController.rentInfoLabel"));

        // Video 0 pays 100 coins, starts its one-hour cooldown (shown as 0:59:ss) and passes the
        // turn to video 1. Video 1 then pays 200, for a total of 300.
        Game.Do("tap TimedVideo[0].WatchVideo");
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoin"));
        Game.Do("set PlayerPrefs.TotalGold 50");
        Engine.Run(5.5f);
        Assert.Matches(@"^0:59:\d\d$", videos[0].videoTimer.text);
        Assert.Equal(new[] { false, true, false, false }, videos.Select(Enabled));
        Assert.True(Game.Find<VideoAdsController>().chanceButton2.isEnabled);

        Game.Do("tap TimedVideo[1].WatchVideo");
        Assert.Equal(300, PlayerPrefs.GetInt("TotalCoin"));
    }

    [Fact]
    public void WithAdsNotReadyNothingPlaysAndTheFlagsStayOff()
    {
        // With ADS_NOT_READY set, no ad flag comes on and no video can be watched. The finally
        // clears the variable so that later tests load ads.
        Environment.SetEnvironmentVariable("ADS_NOT_READY", "1");
        try
        {
            Game.Menu();
            Game.Do("tap ConnectMenu.FreeMoneyAC");
            Engine.Run(6f);
            UnityAds ads = Game.Find<UnityAds>();
            Assert.False(ads.reklamYuklendi || ads.gostermeyeHazir || ads.interstialYuklediHazir);
            Assert.Equal("No Video", Game.Do("show VideoAdsController.caseInfoLabel"));
            Assert.False(Game.Find<TimedVideo>().videoButton.isEnabled);
            Game.Do("tap TimedVideo[0].WatchVideo");
            // The disabled video must not pay, so TotalCoin is never written at all.
            Assert.False(PlayerPrefs.HasKey("TotalCoin"));
        }
        finally { Environment.SetEnvironmentVariable("ADS_NOT_READY", null); }
    }

    [Fact]
    public void AdsLoadShowHideAndRefreshAndTheUnityAdsFlagsFollowTheCooldowns()
    {
        // A fresh menu has loaded the rewarded ad and the banner, but gostermeyeHazir is still
        // off.
        Game.Menu();
        UnityAds ads = Game.Find<UnityAds>();
        Assert.True(ads.reklamYuklendi);
        Assert.False(ads.gostermeyeHazir);
        Assert.Contains(Engine.Log, l => l.StartsWith("[admob] banner") && l.EndsWith("loaded"));
        Engine.Log.Clear();
        // The five calls run back to back. The waits and the later refreshes then show each banner
        // and native ad being destroyed before it is loaded again, and reloaded ads start hidden.
        foreach (string m in new[] { "ShowBanner", "HideBanner", "ShowNative", "HideNative", "Showinterstitial" }) Game.Do("tap AdmobManager." + m);
        Engine.Run(0.6f);
        Game.Do("tap AdmobManager.Showinterstitial");
        Game.Do("tap AdmobManager.RefreshBanner");
        Game.Do("tap AdmobManager.NativeYenile");
        Engine.Run(0.3f);
        // Each admob line is cut to its second and fourth words, such as "banner shown", so that
        // only the order of ad kinds and events is compared.
        string[] admob = Engine.Log.Where(l => l.StartsWith("[admob]")).Select(l => l.Split(' ')[1] + " " + l.Split(' ')[3]).ToArray();
        Assert.Equal(new[] { "banner shown", "banner hidden", "native shown", "native hidden", "interstitial shown", "interstitial closed",
            "interstitial destroyed", "interstitial loaded", "interstitial destroyed", "banner destroyed", "native destroyed", "banner loaded", "banner hidden", "native loaded", "native hidden" }, admob);

        // About five seconds later gostermeyeHazir is on. VideoMultiSon clears it, and
        // interstialYuklediHazir comes on only after a further 96 s.
        Engine.Run(4.5f);
        Assert.True(ads.gostermeyeHazir);
        Assert.False(ads.interstialYuklediHazir);
        Game.Do("tap UnityAds.VideoMultiSon");
        Engine.Run(0.1f);
        Assert.False(ads.gostermeyeHazir);
        Engine.Run(96f);
        Assert.True(ads.interstialYuklediHazir);
    }
}
