/*
 * Exercises the menu's weapon shop and skin screens by tapping SilahSecim and SkinSistemi methods
 * and reading back shown fields and saved prefs. Coins, gold, levels and owned or rented guns live
 * in PlayerPrefs, so each test seeds them through Game.Menu and checks the keys the taps write.
 * Gun indexes such as 1 for USP and 12 for AK-47 key the SilahAlindi, SilahSeviye and GunSkin
 * prefs. Upgrade rolls come from UnityEngine.Random, which a test seeds with FailSeed to fix the
 * outcome.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The weapon shop and the skins, through SilahSecim and SkinSistemi in the menu.</summary>
public class ShopTests
{
    /// <summary>What `show` prints for each field (SilahSecim's unless a type is named).</summary>
    static string[] Show(params string[] fields) => fields.Select(f => Game.Do("show " + (f.Contains('.') ? f : "SilahSecim." + f))).ToArray();
    /// <summary>
    /// Every tap must return an empty string, so a tap that reports anything fails the test at
    /// once.
    /// </summary>
    static void Tap(params string[] methods) { foreach (string m in methods) Assert.Equal("", Game.Do("tap " + (m.Contains('.') ? m : "SilahSecim." + m))); }
    static int Pref(string key) => PlayerPrefs.GetInt(key);
    const int FailSeed = 12;   // the first roll is 99

    [Fact]
    public void PanelsAndWeaponsShowStatsLevelLockStarsSkillsAndButtons()
    {
        // Level 3 and a Glock at upgrade level 2, which lights two of the stars.
        Game.Menu(("PlayerLVL", 3), ("SilahSeviye0", 2));
        Assert.Equal(new[] { "Glock", "20", "+1", "MAX : 78", "0.17 s", "20/120", "1.6 s", "+2", "active", "inactive" },
            Show("gunName", "damageText", "damagePlusText", "damageText_Max", "fireRateText", "capacityText", "reloatTimeText", "gunLvlText", "equipButtonGO", "buyButtonGO"));
        Assert.Equal(2, Game.Find<SilahSecim>().stars.Count(s => s.isEnabled));
        UIButton buy = Game.Find<SilahSecim>().buyButtonGO.GetComponent<UIButton>();

        Tap("RiflePanel");   // the rifle table's first toggle: FAMAS, locked below level 14
        Assert.Equal(new[] { "FAMAS", "active", "LEVEL 14", "active", "active" }, Show("gunName", "yetersizGunLvl", "gunLevelText[10]", "rentButtonGO", "criticalChanceGO"));
        Assert.Equal("LVL 14", Game.Find<SilahSecim>().yetersizGunLvl.GetComponent<UILabel>().text);
        // The buy button is disabled while the gun is locked, and it is enabled again for USP
        // below.
        Assert.False(buy.isEnabled);

        Tap("USP");           // level 3 reached: no lock; a pistol is never rented
        Assert.Equal(new[] { "USP", "inactive", "", "inactive", "inactive" }, Show("gunName", "yetersizGunLvl", "gunLevelText[1]", "rentButtonGO", "criticalBulletGO"));
        Assert.True(buy.isEnabled);
    }

    [Fact]
    public void BuyTakesThePriceAndTooFewCoinsSpendNothing()
    {
        Game.Menu(("PlayerLVL", 3), ("TotalCoin", 5000));
        // USP costs 3000, so 5000 coins leave 2000 and gun 1 is owned.
        Tap("USP", "SatisEkraniAcBuy");
        Assert.Equal("active", Show("satisEkrani")[0]);
        Tap("Buy");
        Assert.Equal((2000, 1), (Pref("TotalCoin"), Pref("SilahAlindi1")));
        Assert.Equal(new[] { "active", "inactive" }, Show("equipButtonGO", "buyButtonGO"));

        Game.Menu(("PlayerLVL", 3), ("TotalCoin", 140));   // buy 3000, upgrade 150, armor 1000: each refused
        // Each pass opens one paid screen: buying USP, upgrading Glock, then upgrading the armor.
        foreach (string[] open in new[] { new[] { "USP", "SatisEkraniAcBuy" }, new[] { "Glock", "UpgradeEkraniAc" }, new[] { "ArmorPanel", "ArmorUpgradeEkraniAc" } })
        {
            // Hiding the not-enough-coins screen first means each pass must show it again on its
            // own.
            Game.Do("set SilahSecim.yetersizParaEkrani false");
            Tap(open);
            Engine.Run(1.5f);
            Assert.Equal(new[] { "active", "inactive", "inactive" }, Show("yetersizParaEkrani", "satisEkrani", "satisEkraniUpgrade"));
            Assert.Equal(140, Pref("TotalCoin"));
        }
        // None of the three refused actions wrote its key.
        Assert.False(PlayerPrefs.HasKey("SilahAlindi1") || PlayerPrefs.HasKey("SilahSeviye0") || PlayerPrefs.HasKey("ArmorSeviye"));
    }

    [Fact]
    public void UpgradeSucceedsByChanceBoostsAreUsedUpAndArmorUpgrades()
    {
        Game.Menu(("TotalCoin", 4500), ("TotalGold", 60), ("SilahSeviye0", 3));
        Tap("UpgradeEkraniAc");
        // Glock at level 3 has an 86% chance.
        Assert.Equal("[7AE52CFF]86[-]%", Show("upgradeOdemeText_Chance")[0]);
        Random.InitState(FailSeed);     // 99 > 86: failed, the coins spent, the level kept
        Tap("Upgrade");
        Engine.Run(1.5f);
        Assert.Equal(new[] { "active", "inactive" }, Show("upgradeFailedEkrani", "upgradeSuccessEkrani"));
        // A failed upgrade still costs 300 coins, from 4500 to 4200.
        Assert.Equal((4200, 3), (Pref("TotalCoin"), Pref("SilahSeviye0")));

        Engine.Run(4f);                 // the video is ready: +10, and +10 for 50 gold
        Tap("VideoIzle_Chance", "IncreaseChance_2_GOLD");
        // The two boosts together make 86 + 20 = 106, above the roll of 99 below.
        Assert.Equal(("[7AE52CFF]86[-]%[DB06F9FF] +20[-]%", 10), (Show("upgradeOdemeText_Chance")[0], Pref("TotalGold")));
        Random.InitState(FailSeed);     // the same roll now succeeds
        Tap("Upgrade");
        Engine.Run(1.5f);
        // Another 300 coins, level 4, and both boost prefs reset to 0 once used.
        Assert.Equal((3900, 4, 0, 0), (Pref("TotalCoin"), Pref("SilahSeviye0"), Pref("IncreaseChance0"), Pref("IncreaseChance2")));
        // At level 4 the next upgrade shows 83%.
        Assert.Equal(new[] { "active", "+4", "[7AE52CFF]83%[-]" }, Show("upgradeSuccessEkrani", "gunLvlText", "upgradeChanceText"));
        Assert.Equal(new Color(1f, 1f, 1f, 0.4f), Game.Find<SilahSecim>().gunMaterials[0].GetColor("_RimColor"));   // the model glows at +4

        Tap("ArmorPanel", "ArmorUpgradeEkraniAc");   // 100% at armor level 0
        Engine.Run(1.5f);
        // The first armor upgrade costs 1000 and raises ArmorValue to 165.
        Assert.Equal((2900, 1, 165), (Pref("TotalCoin"), Pref("ArmorSeviye"), Pref("ArmorValue")));
        Assert.Equal(new[] { "165", "+1", "Armor" }, Show("armorText", "gunLvlText", "gunName"));
        Random.InitState(FailSeed);     // 92% at level 1: failed, and the panel stays on the armor
        Tap("ArmorUpgradeEkraniAc");
        Engine.Run(1.5f);
        // The failed second armor upgrade still takes 1500 coins, from 2900 to 1400.
        Assert.Equal((1400, 1), (Pref("TotalCoin"), Pref("ArmorSeviye")));
        Assert.Equal(new[] { "Armor", "+1" }, Show("gunName", "gunLvlText"));
    }

    [Fact]
    public void RentByVideoCountsByIndexShowsRentedAndFallsBackWhenUsedUp()
    {
        // The next rent time is 9030 s ahead, stored as UTC ticks.
        Game.Menu(("PlayerLVL", 30), ("SonrakiKiraZamani", System.DateTime.UtcNow.AddSeconds(9030).Ticks.ToString()));
        Engine.Run(5f);
        // TMP in the SMG table: its rent count is kept under its table index 1, while equipping
        // saves gun index 6.
        Tap("SmgPanel", "TMP");
        Assert.Equal("FOR [7AE52CFF]3[-] TIMES", Show("rentCountLabel")[0]);
        Tap("VideoIzle_Rent");
        Assert.Equal(3, Pref("SilahKiralandi1"));
        Assert.Equal(new[] { "-RENTED- \nRemaining [7AE52CFF]3[-] Game[F3C344FF]s[-]", "inactive", "active", "inactive" },
            Show("rentedText", "rentButtonGO", "equipButtonGO", "upgradeButtonGO"));
        Tap("Equip");
        // Equipping a rented gun writes EquipPrimary 6 and AnaSilah 1 but no AnaSilahSonsuz.
        Assert.Equal((6, 1, false), (Pref("EquipPrimary"), Pref("AnaSilah"), PlayerPrefs.HasKey("AnaSilahSonsuz")));
        Engine.Run(5.1f);
        Tap("RiflePanel", "AK47", "VideoIzle_Rent");
        Assert.Equal(2, Pref("SilahKiralandi7"));
        // 9030 s is 2:30:30, and about 10.1 s have passed, so the timer reads 02:30:20 or close to
        // it.
        Assert.StartsWith("02:30:", Show("rentTimeText")[0]);   // IntegrationTimedRewards' rent timer

        // AnaSilahSonsuz 7 names the owned rifle by its table index; while rents remain, the
        // rented gun stays equipped.
        Game.Menu(("EquipPrimary", 6), ("SilahKiralandi1", 1), ("AnaSilahSonsuz", 7));   // one game left: kept
        Assert.Equal(6, Pref("EquipPrimary"));
        Game.Menu(("EquipPrimary", 6), ("SilahKiralandi1", 0), ("AnaSilahSonsuz", 7));   // used up: the owned AK-47 again
        // With no rents left the menu falls back to that rifle, gun index 12.
        Assert.Equal((12, "AK-47"), (Pref("EquipPrimary"), Show("invertoryPrimary_text")[0]));
    }

    [Fact]
    public void EquipSavesTheSlotByGunIndexInventoryAndSkills()
    {
        Game.Menu(("PlayerLVL", 30), ("SilahAlindi1", 1), ("SilahAlindi12", 1), ("SilahSeviye12", 6));
        Tap("USP", "Equip");
        // EquipPrimary was never written, so GetInt returns the default 5.
        Assert.Equal((1, 5), (Pref("EquipSecondary"), PlayerPrefs.GetInt("EquipPrimary", 5)));
        Assert.Equal(new[] { "USP", "active", "active", "isEnabled False" }, Show("invertoryPistol_text", "invertoryPistol[1]", "equippedTexts[1]", "euippedButton"));
        Tap("RiflePanel", "AK47", "Equip");
        // Equipping a primary writes gun index 12 to EquipPrimary and table index 7 to AnaSilah
        // and AnaSilahSonsuz, leaving the pistol slot alone.
        Assert.Equal((12, 7, 7, 1), (Pref("EquipPrimary"), Pref("AnaSilah"), Pref("AnaSilahSonsuz"), Pref("EquipSecondary")));
        Assert.Equal(new[] { "AK-47", "6", "active", "active" }, Show("invertoryPrimary_text", "primaryLevel_text", "invertoryPrimary[7]", "equippedTexts[12]"));
        // With the AK-47 at level 6 equipped, the head hunter and critical bullet skills are saved
        // as on and vampire hit as off.
        Assert.Equal((1, 1, 0), (Pref("headHunterSkill"), Pref("criticalBulletSkill"), Pref("vampireHitSkill")));
    }

    [Fact]
    public void SkinsApplyAndClearAndCasesUnlockARandomSkin()
    {
        Game.Menu(("TotalGold", 60));
        SkinSistemi skins = Game.Find<SkinSistemi>();
        Tap("AK47", "SkinSistemi.SkinEkraniAc", "SkinSistemi.Skin3", "SkinSistemi.ApplySkin");
        // Skin 3 on the AK-47 saves 3 under gun 12 and sets the material's decal texture.
        Assert.Equal((3, "Skin3"), (Pref("GunSkin12"), skins.gunMaterials[12].GetTexture("_DecalTex").name));
        Tap("SkinSistemi.SkinEkraniAc", "SkinSistemi.DefaultSkin", "SkinSistemi.ApplySkin");
        // The default skin saves -1 and clears the decal texture.
        Assert.Equal((-1, null), (Pref("GunSkin12"), skins.gunMaterials[12].GetTexture("_DecalTex")));

        Tap("SkinSistemi.SkinEkraniAc", "SkinSistemi.CaseEkraniAc", "SkinSistemi.OpenCaseGold");
        // A gold case costs 50 of the 60 gold.
        Assert.Equal(10, Pref("TotalGold"));
        Engine.Run(1.1f);               // the case tween ends: OpenedCase
        // Exactly one of the 22 skins is unlocked, and its lock is the only one hidden, leaving
        // 21.
        int[] won = Enumerable.Range(0, 22).Where(i => Pref("GunSkinAlindi" + i) == 1).ToArray();
        Assert.Single(won);
        Assert.Equal(new[] { "active", "inactive" }, Show("SkinSistemi.caseOpened", $"SkinSistemi.kilitler[{won[0]}]"));
        Assert.Equal(("Skin" + won[0], 21), (skins.gelenSkin.mainTexture.name, skins.kilitler.Count(k => k.activeSelf)));
        // 10 gold is below the price of 50, so nothing is spent and no case opens.
        Tap("SkinSistemi.Get", "SkinSistemi.CaseEkraniAc", "SkinSistemi.OpenCaseGold");   // 10 gold: nothing
        Engine.Run(1.1f);
        Assert.Equal((10, "inactive"), (Pref("TotalGold"), Show("SkinSistemi.caseOpened")[0]));

        // After 3 s more the rewarded video is ready, and watching it opens a case.
        Engine.Run(3f);
        Tap("SkinSistemi.VideoIzle_Case");
        Engine.Run(1.1f);
        Assert.Equal("active", Show("SkinSistemi.caseOpened")[0]);
        Assert.Contains("[unityads] show rewardedVideo -> Finished", Engine.Log);
    }
}
