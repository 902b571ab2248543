using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The weapon shop and the skins (J05-J10), through SilahSecim and SkinSistemi in the menu.</summary>
public class ShopTests
{
    static string Show(string what) => Game.Do("show " + what);
    static void Tap(params string[] methods) { foreach (string m in methods) Assert.Equal("", Game.Do("tap " + m)); }

    [Fact]
    public void J05_PanelsAndWeaponsShowStatsLevelLockStarsSkillsAndButtons()
    {
        Game.Menu(("PlayerLVL", 3), ("SilahSeviye0", 2));
        Assert.Equal(new[] { "Glock", "20", "+1", "MAX : 78", "0.17 s", "20/120", "1.6 s", "+2" },
            new[] { "gunName", "damageText", "damagePlusText", "damageText_Max", "fireRateText", "capacityText", "reloatTimeText", "gunLvlText" }.Select(f => Show("SilahSecim." + f)));
        Assert.Equal(2, Game.Find<SilahSecim>().stars.Count(s => s.isEnabled));
        Assert.Equal(new[] { "active", "inactive" }, new[] { Show("SilahSecim.equipButtonGO"), Show("SilahSecim.buyButtonGO") });

        Tap("SilahSecim.RiflePanel");   // the rifle table's first toggle: FAMAS, locked below level 14
        Assert.Equal(new[] { "FAMAS", "active", "LVL 14", "LEVEL 14" }, new[] { Show("SilahSecim.gunName"), Show("SilahSecim.yetersizGunLvl"),
            Game.Find<SilahSecim>().yetersizGunLvl.GetComponent<UILabel>().text, Show("SilahSecim.gunLevelText[10]") });
        Assert.False(Game.Find<SilahSecim>().buyButtonGO.GetComponent<UIButton>().isEnabled);
        Assert.Equal(new[] { "active", "active" }, new[] { Show("SilahSecim.rentButtonGO"), Show("SilahSecim.criticalChanceGO") });

        Tap("SilahSecim.USP");           // level 3 reached: no lock; a pistol is never rented
        Assert.Equal(new[] { "USP", "inactive", "", "inactive" }, new[] { Show("SilahSecim.gunName"), Show("SilahSecim.yetersizGunLvl"),
            Show("SilahSecim.gunLevelText[1]"), Show("SilahSecim.rentButtonGO") });
        Assert.True(Game.Find<SilahSecim>().buyButtonGO.GetComponent<UIButton>().isEnabled);

        Tap("SilahSecim.AWP");
        Assert.Equal(new[] { "active", "active", "inactive" }, new[] { Show("SilahSecim.scopeGO"), Show("SilahSecim.headHunterGO"), Show("SilahSecim.vampireHitGO") });
        Tap("SilahSecim.ArmorPanel");
        Assert.Equal(new[] { "Armor", "150", "1,000" }, new[] { Show("SilahSecim.gunName"), Show("SilahSecim.armorText"), Show("SilahSecim.armorPriceText") });
    }

    [Fact]
    public void J06_BuyTakesThePriceAndOwnsTheGun()
    {
        Game.Menu(("PlayerLVL", 3), ("TotalCoin", 5000));
        Tap("SilahSecim.USP", "SilahSecim.SatisEkraniAcBuy");
        Assert.Equal("active", Show("SilahSecim.satisEkrani"));
        Tap("SilahSecim.Buy");
        Assert.Equal(2000, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Equal(1, PlayerPrefs.GetInt("SilahAlindi1"));
        Assert.Equal(new[] { "active", "inactive" }, new[] { Show("SilahSecim.equipButtonGO"), Show("SilahSecim.buyButtonGO") });
    }

    [Fact]
    public void Rule_TooFewCoinsOpenTheNotEnoughScreenAndSpendNothing()
    {
        Game.Menu(("PlayerLVL", 3), ("TotalCoin", 140));
        foreach (string open in new[] { "USP\nSilahSecim.SatisEkraniAcBuy", "Glock\nSilahSecim.UpgradeEkraniAc", "ArmorPanel\nSilahSecim.ArmorUpgradeEkraniAc" })
        {
            Game.Do("set SilahSecim.yetersizParaEkrani false");
            Tap(("SilahSecim." + open).Split('\n'));
            Engine.Run(1.5f);
            Assert.Equal("active", Show("SilahSecim.yetersizParaEkrani"));
            Assert.Equal(140, PlayerPrefs.GetInt("TotalCoin"));
        }
        Assert.Equal(new[] { "inactive", "inactive" }, new[] { Show("SilahSecim.satisEkrani"), Show("SilahSecim.satisEkraniUpgrade") });
        Assert.False(PlayerPrefs.HasKey("SilahAlindi1") || PlayerPrefs.HasKey("SilahSeviye0") || PlayerPrefs.HasKey("ArmorSeviye"));
    }

    [Fact]
    public void J07_UpgradeSucceedsByChanceBoostsAreUsedUpAndArmorUpgrades()
    {
        Game.Menu(("TotalCoin", 3000), ("TotalGold", 60), ("SilahSeviye0", 3));
        Tap("SilahSecim.UpgradeEkraniAc");
        Assert.Equal("[7AE52CFF]95[-]%", Show("SilahSecim.upgradeOdemeText_Chance"));
        Random.InitState(FailSeed);     // rolls above 95: failed, the coins spent, the level kept
        Tap("SilahSecim.Upgrade");
        Engine.Run(1.5f);
        Assert.Equal(new[] { "active", "inactive" }, new[] { Show("SilahSecim.upgradeFailedEkrani"), Show("SilahSecim.upgradeSuccessEkrani") });
        Assert.Equal((2700, 3), (PlayerPrefs.GetInt("TotalCoin"), PlayerPrefs.GetInt("SilahSeviye0")));

        Engine.Run(4f);                 // the video is ready: +10, and +10 for 50 gold
        Tap("SilahSecim.VideoIzle_Chance", "SilahSecim.IncreaseChance_2_GOLD");
        Assert.Equal("[7AE52CFF]95[-]%[DB06F9FF] +20[-]%", Show("SilahSecim.upgradeOdemeText_Chance"));
        Assert.Equal(10, PlayerPrefs.GetInt("TotalGold"));
        Random.InitState(FailSeed);     // the same roll now succeeds
        Tap("SilahSecim.Upgrade");
        Engine.Run(1.5f);
        Assert.Equal((2400, 4), (PlayerPrefs.GetInt("TotalCoin"), PlayerPrefs.GetInt("SilahSeviye0")));
        Assert.Equal(new[] { "active", "+4", "[7AE52CFF]92%[-]" }, new[] { Show("SilahSecim.upgradeSuccessEkrani"), Show("SilahSecim.gunLvlText"), Show("SilahSecim.upgradeChanceText") });
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("IncreaseChance0"), PlayerPrefs.GetInt("IncreaseChance2")));
        Assert.Equal(new Color(1f, 1f, 1f, 0.4f), Game.Find<SilahSecim>().gunMaterials[0].GetColor("_RimColor"));   // the model glows at +4

        Tap("SilahSecim.ArmorPanel", "SilahSecim.ArmorUpgradeEkraniAc");   // 100% at armor level 0
        Engine.Run(1.5f);
        Assert.Equal((1400, 1, 165), (PlayerPrefs.GetInt("TotalCoin"), PlayerPrefs.GetInt("ArmorSeviye"), PlayerPrefs.GetInt("ArmorValue")));
        Assert.Equal(new[] { "165", "+1", "Armor" }, new[] { Show("SilahSecim.armorText"), Show("SilahSecim.gunLvlText"), Show("SilahSecim.gunName") });
        Random.InitState(FailSeed);     // 92% at level 1 fails the roll: the armor panel stays on the armor
        Tap("SilahSecim.ArmorUpgradeEkraniAc");
        Engine.Run(1.5f);
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("TotalCoin"), PlayerPrefs.GetInt("ArmorSeviye")));
        Assert.Equal(new[] { "Armor", "+1" }, new[] { Show("SilahSecim.gunName"), Show("SilahSecim.gunLvlText") });
    }

    const int FailSeed = 0;

    [Fact]
    public void J08_RentByVideoCountsByIndexShowsRentedAndFallsBackWhenUsedUp()
    {
        Game.Menu(("PlayerLVL", 30));
        Engine.Run(5f);
        Tap("SilahSecim.SmgPanel", "SilahSecim.TMP");
        Assert.Equal("FOR [7AE52CFF]3[-] TIMES", Show("SilahSecim.rentCountLabel"));
        Tap("SilahSecim.VideoIzle_Rent");
        Assert.Equal(3, PlayerPrefs.GetInt("SilahKiralandi1"));
        Assert.Equal("-RENTED- \nRemaining [7AE52CFF]3[-] Game[F3C344FF]s[-]", Show("SilahSecim.rentedText"));
        Assert.Equal(new[] { "inactive", "active", "inactive" }, new[] { Show("SilahSecim.rentButtonGO"), Show("SilahSecim.equipButtonGO"), Show("SilahSecim.upgradeButtonGO") });
        Tap("SilahSecim.Equip");
        Assert.Equal((6, 1, false), (PlayerPrefs.GetInt("EquipPrimary"), PlayerPrefs.GetInt("AnaSilah"), PlayerPrefs.HasKey("AnaSilahSonsuz")));
        Engine.Run(5.1f);
        Tap("SilahSecim.RiflePanel", "SilahSecim.AK47", "SilahSecim.VideoIzle_Rent");
        Assert.Equal(2, PlayerPrefs.GetInt("SilahKiralandi7"));
        Assert.Equal(Game.Find<IntegrationTimedRewards>().timeString_Weapon, Show("SilahSecim.rentTimeText"));
        Assert.StartsWith("23:59:", Show("SilahSecim.rentTimeText"));

        Game.Menu(("EquipPrimary", 6), ("SilahKiralandi1", 1), ("AnaSilahSonsuz", 7));   // one game left: kept
        Assert.Equal(6, PlayerPrefs.GetInt("EquipPrimary"));
        Game.Menu(("EquipPrimary", 6), ("SilahKiralandi1", 0), ("AnaSilahSonsuz", 7));   // used up: the owned AK-47 again
        Assert.Equal(12, PlayerPrefs.GetInt("EquipPrimary"));
        Assert.Equal("AK-47", Show("SilahSecim.invertoryPrimary_text"));
    }

    [Fact]
    public void J09_EquipSavesTheSlotByGunIndexInventoryAndSkills()
    {
        Game.Menu(("PlayerLVL", 30), ("SilahAlindi1", 1), ("SilahAlindi12", 1), ("SilahSeviye12", 6));
        Tap("SilahSecim.USP", "SilahSecim.Equip");
        Assert.Equal((1, 5), (PlayerPrefs.GetInt("EquipSecondary"), PlayerPrefs.GetInt("EquipPrimary", 5)));
        Assert.Equal(new[] { "USP", "active", "active", "isEnabled False" }, new[] { Show("SilahSecim.invertoryPistol_text"),
            Show("SilahSecim.invertoryPistol[1]"), Show("SilahSecim.equippedTexts[1]"), Show("SilahSecim.euippedButton") });
        Tap("SilahSecim.RiflePanel", "SilahSecim.AK47", "SilahSecim.Equip");
        Assert.Equal((12, 7, 7, 1), (PlayerPrefs.GetInt("EquipPrimary"), PlayerPrefs.GetInt("AnaSilah"), PlayerPrefs.GetInt("AnaSilahSonsuz"), PlayerPrefs.GetInt("EquipSecondary")));
        Assert.Equal(new[] { "AK-47", "6", "active", "active" }, new[] { Show("SilahSecim.invertoryPrimary_text"), Show("SilahSecim.primaryLevel_text"),
            Show("SilahSecim.invertoryPrimary[7]"), Show("SilahSecim.equippedTexts[12]") });
        Assert.Equal((1, 1, 0), (PlayerPrefs.GetInt("headHunterSkill"), PlayerPrefs.GetInt("criticalBulletSkill"), PlayerPrefs.GetInt("vampireHitSkill")));
    }

    [Fact]
    public void J10_SkinsApplyAndClearAndCasesUnlockARandomSkin()
    {
        Game.Menu(("TotalGold", 60));
        Tap("SilahSecim.AK47", "SkinSistemi.SkinEkraniAc", "SkinSistemi.Skin3", "SkinSistemi.ApplySkin");
        Assert.Equal(3, PlayerPrefs.GetInt("GunSkin12"));
        Assert.Equal("Skin3", Game.Find<SkinSistemi>().gunMaterials[12].GetTexture("_DecalTex").name);
        Assert.Equal(new[] { "active", "inactive" }, new[] { Show("SkinSistemi.openBoxButton"), Show("SkinSistemi.applyButtonGo") });
        Tap("SkinSistemi.SkinEkraniAc", "SkinSistemi.DefaultSkin", "SkinSistemi.ApplySkin");
        Assert.Equal(-1, PlayerPrefs.GetInt("GunSkin12"));
        Assert.Null(Game.Find<SkinSistemi>().gunMaterials[12].GetTexture("_DecalTex"));

        SkinSistemi skins = Game.Find<SkinSistemi>();
        Tap("SkinSistemi.SkinEkraniAc", "SkinSistemi.CaseEkraniAc", "SkinSistemi.OpenCaseGold");
        Assert.Equal(10, PlayerPrefs.GetInt("TotalGold"));
        Engine.Run(1.1f);               // the case tween ends: OpenedCase
        int[] won = Enumerable.Range(0, 22).Where(i => PlayerPrefs.GetInt("GunSkinAlindi" + i) == 1).ToArray();
        Assert.Single(won);
        Assert.Equal(new[] { "active", "inactive", "Skin" + won[0] }, new[] { Show("SkinSistemi.caseOpened"), Show($"SkinSistemi.kilitler[{won[0]}]"), skins.gelenSkin.mainTexture.name });
        Assert.Equal(21, skins.kilitler.Count(k => k.activeSelf));
        Tap("SkinSistemi.Get", "SkinSistemi.OpenCaseGold");   // 10 gold: nothing
        Engine.Run(1.1f);
        Assert.Equal((10, "inactive"), (PlayerPrefs.GetInt("TotalGold"), Show("SkinSistemi.caseOpened")));

        Engine.Run(3f);
        Tap("SkinSistemi.VideoIzle_Case");
        Engine.Run(1.1f);
        Assert.Equal("active", Show("SkinSistemi.caseOpened"));
        Assert.Contains("[unityads] show rewardedVideo -> Finished", Engine.Log);
    }
}
