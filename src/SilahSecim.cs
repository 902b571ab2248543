/*
 * Runs the weapon and armor shop screen: the player browses guns by category, buys or rents them,
 * equips one secondary and one primary, and raises a gun's or the armor's level through a paid
 * random roll. All lasting state lives in PlayerPrefs, keyed by a flat gun index (pistols 0–4,
 * smgs 5–9, rifles 10–16, snipers from 17) that the selector and toggle methods write into the
 * static gunIndex. Nearly every action ends in SilahUpgradeBuyControl, which rereads PlayerPrefs
 * and rebuilds stats, stars, buttons, equipped markers and inventory labels for the current
 * gunIndex. Upgrades start in UpgradeEkraniAc or ArmorUpgradeEkraniAc, which set gunUpdate and the
 * cost; the TryUpgrade coroutine then charges, animates, rolls and saves the new level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SilahSecim : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so it is null before any instance has awoken and afterwards refers to the
    /// most recently awoken one.
    /// </summary>
    public static SilahSecim Static = null;

    /// <summary>
    /// Rewritten every 0.1 seconds by RentTimer with the weapon time string from
    /// IntegrationTimedRewards.
    /// </summary>
    public UILabel rentTimeText;

    /// <summary>
    /// Skill icons, shown or hidden by SkillInfoUpdate from the flags of the gun being browsed;
    /// skillGrid is repositioned after each change.
    /// </summary>
    public GameObject vampireHitGO;
    public GameObject healthRegeneretionGO;
    public GameObject healthKitGO;
    public GameObject scopeGO;
    public GameObject speedGO;
    public GameObject criticalChanceGO;
    public GameObject criticalBulletGO;
    public GameObject armorVampireGO;
    public GameObject armoregenerationGO;
    public GameObject headHunterGO;
    public UIGrid skillGrid;

    /// <summary>
    /// Shows "+level" for the browsed gun (StarDuzenle) or for the armor (ArmorUpgradeCheck); the
    /// _Upgrade label mirrors it on the upgrade view.
    /// </summary>
    public UILabel gunLvlText;
    public UILabel gunLvlText_Upgrade;

    public TweenPosition silahSahnesi_TweenPos;
    public GameObject upgradeMuzzle;


    /// <summary>
    /// For level N the first N buttons are enabled. Both arrays are walked with stars.Length, so
    /// starsUpgrade needs at least as many entries, and a level above stars.Length would index past
    /// the end.
    /// </summary>
    public UIButton[] stars;
    public UIButton[] starsUpgrade;
    public GameObject equipBildirimGo;
    /// <summary>
    /// Matched to weaopanStats by position in GunLvlTextUpdate, so weaopanStats needs at least as
    /// many entries as this array.
    /// </summary>
    public UILabel[] gunLevelText;
    public UILabel gunName;
    /// <summary>
    /// Indexed by gunIndex. Each entry supplies the name, required player level, base damage,
    /// moveSpeed, fireRate, capacity, reload time, rentCount, per-level upgradeDamage, upgradeCost
    /// and upgradeChance arrays, and the skill flags.
    /// </summary>
    public WeaponStats[] weaopanStats;
    /// <summary>
    /// Armor reuses the weapon stat type: upgradeDamage is the armor gain per level, upgradeCost
    /// the price per level, and upgradeChance[0] the drop in success percent per level.
    /// </summary>
    public WeaponStats armorStat;


    /// <summary>
    /// Toggle i in each array lines up with model i in the matching pistols, smgs, rifles or
    /// snipers array; the toggle handlers add the category offset to get gunIndex.
    /// </summary>
    public UIToggle[] pistolToggles;
    public UIToggle[] smgToggles;
    public UIToggle[] rifleToggles;
    public UIToggle[] sniperToggles;

    /// <summary>
    /// Only one table is active at a time; each panel method turns its own table on and the other
    /// four off.
    /// </summary>
    public GameObject pistolTable;
    public GameObject smgTable;
    public GameObject rifleTable;
    public GameObject sniperTable;
    public GameObject armorTable;

    public GameObject gunStatButtons;
    public GameObject armorStatButtons;

    public GameObject pistolModels;
    public GameObject smgModels;
    public GameObject rifleModels;
    public GameObject sniperModels;

    public GameObject videoYokEkrani;
    public GameObject odulAldinEkrani;
    public GameObject silahSahnesi;

    public UILabel damageText;
    public UILabel damageText_Max;
    /// <summary>
    /// Base damage plus every one of the maxUpgrade upgrade steps, shown as the "MAX" value.
    /// </summary>
    float maxDamage;
    public UILabel fireRateText;
    public UILabel mobilityText;
    public UILabel armorText;
    public UILabel damagePlusText;
    public UILabel fireRatePlusText;
    public UILabel mobilityPlusText;
    public UILabel capatityPlusText;
    public UILabel armorPlusText;

    public UISlider armorSlider;

    public UISlider damageSlider;
    public UISlider fireRateSlider;
    public UISlider mobilitySlider;

    public UILabel capacityText;
    public UILabel reloatTimeText;

    public UILabel odemeText;
    public UILabel upgradeOdemeText_Chance;
    public UILabel upgradeOdemeText_Cost;

    public GameObject silahEkrani;
    public GameObject satisEkrani;
    public GameObject satisEkraniUpgrade;
    public GameObject upgradeSuccessEkrani;
    public GameObject upgradeFailedEkrani;
    public GameObject yetersizParaEkrani;



    public GameObject fullUpgradeText;

    /// <summary>
    /// Disabled when the browsed gun is already the one stored for the current slot, so it cannot
    /// be equipped twice.
    /// </summary>
    public UIButton euippedButton;

    /// <summary>
    /// Flat index of the browsed gun, shared by every lookup into weaopanStats, gunPrices and the
    /// PlayerPrefs keys; static, so it keeps its value between instances.
    /// </summary>
    public static int gunIndex;
    /// <summary>
    /// Position of the selected model inside its own category array, set by the selector methods.
    /// </summary>
    public static int pistolIndex;
    public static int smgIndex;
    public static int rifleIndex;
    public static int sniperIndex;

    /// <summary>
    /// Games remaining on a rented gun, read from its SilahKiralandi key for the rented label.
    /// </summary>
    int rentCount = 0;
    public UILabel rentCountLabel;

    /// <summary>
    /// Overwritten from PlayerPrefs "ArmorValue" (default 150) before any use.
    /// </summary>
    int armorValue = 10;
    /// <summary>
    /// Weapon level cap. StatsPlusUpdate sums this many upgradeDamage entries, so each gun's
    /// upgradeDamage array needs at least 30 of them.
    /// </summary>
    int maxUpgrade = 30;

    public GameObject rentButtonGO;
    public UILabel rentedText;
    public GameObject buyButtonGO;
    public GameObject skinButtonGO;
    public GameObject yetersizGunLvl;
    public GameObject upgradeButtonGO;
    public GameObject armorUpgradeButtonGO;
    public UIButton updateButton;
    public GameObject equipButtonGO;


    public GameObject[] pistols;
    public GameObject[] smgs;
    public GameObject[] rifles;
    public GameObject[] snipers;

    public Material[] gunMaterials;

    public Texture[] gunTextures0;

    /// <summary>
    /// Both recomputed from PlayerPrefs in SilahUpgradeBuyControl; either one being true makes the
    /// gun usable, showing equip instead of buy.
    /// </summary>
    bool silahAlindi = false;
    bool silahKiralik = false;
    /// <summary>
    /// Cached copies of the saved levels, reread from PlayerPrefs before each use.
    /// </summary>
    int silahSeviye = 0;
    int armorSeviye = 0;

    /// <summary>
    /// When set, Start calls PlayerPrefs.DeleteAll, clearing every saved value, including ones
    /// other screens store.
    /// </summary>
    public bool sil = false;

    /// <summary>
    /// Indexed by gunIndex, like weaopanStats.
    /// </summary>
    public int[] gunPrices;

    public int gun0upgrade1price;
    public int gun0upgrade2price;

    public float[] gun0upgrade0power;
    public float[] gun0upgrade1power;
    public float[] gun0upgrade2power;

    /// <summary>
    /// Static balance cache; each method that needs the balance rereads "TotalCoin" first instead
    /// of relying on this value.
    /// </summary>
    public static int totalCoin;

    public int anlikBuyPrice;


    public UILabel armorPriceText;
    public UILabel upgradePriceText;
    public UILabel upgradeChanceText;
    /// <summary>
    /// Base success percent for the next step. SilahUpgradeBuyControl sets it from the gun table
    /// and ArmorUpgradeCheck from the armor formula; TryUpgrade rolls against whichever ran last.
    /// </summary>
    int upgradeChance = 0;
    /// <summary>
    /// Bonus percent, 10 per claimed bonus and at most 30 with all three claimed; cleared after
    /// every roll.
    /// </summary>
    int upgradeChance_extra = 0;
    /// <summary>
    /// upgradeChance plus upgradeChance_extra, compared against the roll.
    /// </summary>
    int totalUpgradeChance;

    /// <summary>
    /// Three pairs: the video object is the bonus offer and the active object marks it claimed;
    /// TryUpgrade returns every pair to its offer state.
    /// </summary>
    public GameObject chanceVideoGO;
    public GameObject chanceActiveGO;
    public GameObject chanceVideoGO_1;
    public GameObject chanceActiveGO_1;
    public GameObject chanceVideoGO_2;
    public GameObject chanceActiveGO_2;

    /// <summary>
    /// Random roll from 0 to 99 drawn in TryUpgrade.
    /// </summary>
    int randomUpgrade;

    public UILabel buyPriceText;
    public UILabel totalCoinText;


    /// <summary>
    /// Caches of the equipped slots. The primary normally holds a full gun index of 5 or more, but
    /// RentControl leaves it holding the offset value (gun index minus 5).
    /// </summary>
    int equippedSecondaryIndex;
    int equippedPrimaryIndex;

    /// <summary>
    /// True on the smg, rifle and sniper panels and false on the pistol and armor panels; it
    /// decides whether the equip button and equippedTexts refer to EquipPrimary or EquipSecondary.
    /// </summary>
    bool primaryBolumu;

    /// <summary>
    /// Marker i is shown when i equals the stored equipped index of the current slot.
    /// </summary>
    public GameObject[] equippedTexts;

    int gunLvl;

    int playerLvl;

    /// <summary>
    /// Cost captured when the upgrade screen opens; TryUpgrade charges this amount, not a freshly
    /// computed one.
    /// </summary>
    int upgradeCostFinal;

    /// <summary>
    /// True for a gun upgrade and false for an armor upgrade; set by the two screen openers and
    /// read by TryUpgrade to choose what to level.
    /// </summary>
    bool gunUpdate;

    /// <summary>
    /// Inventory models for the equipped guns: pistol entry i matches gun index i, and primary
    /// entry i matches gun index i + 5.
    /// </summary>
    public GameObject[] invertoryPistol;
    public GameObject[] invertoryPrimary;

    public UILabel invertoryPistol_text;
    public UILabel invertoryPrimary_text;

    public UILabel primaryLevel_text;
    public UILabel pistolLevel_text;

    /// <summary>
    /// Gun index minus 5; the suffix of the SilahKiralandi rent keys, which exist only for
    /// primaries.
    /// </summary>
    int rentIndex;



    void Awake()
    {
        // Set in Awake rather than Start so other scripts' Start methods can already reach it.
        Static = this;

    }


    void Start()
    {
        // Default level 1 when nothing is saved; compared against each gun's required level.
        playerLvl = PlayerPrefs.GetInt("PlayerLVL", 1);

        totalCoin = PlayerPrefs.GetInt("TotalCoin", 0);

        anlikBuyPrice = gun0upgrade1price;

        if (sil)
            PlayerPrefs.DeleteAll();

        GunUpgradeReset();


        // Gun 0 and gun 5 are marked owned on every launch, after any wipe above, so the first
        // pistol and the first smg are always usable.
        PlayerPrefs.SetInt("SilahAlindi" + 0, 1);
        PlayerPrefs.SetInt("SilahAlindi" + 5, 1);

        // Read for whatever gunIndex the static field holds from earlier; Glock below resets
        // gunIndex to 0.
        silahSeviye = PlayerPrefs.GetInt("SilahSeviye" + gunIndex, 0);

        // The pistol model group is visible first, matching the pistol that Glock selects next.
        pistolModels.SetActive(true);
        smgModels.SetActive(false);
        rifleModels.SetActive(false);
        sniperModels.SetActive(false);

        Glock();


        // Runs before the equipped markers, inventory and skill flags are built, so a primary
        // whose rent is used up has already been swapped for the fallback.
        RentControl();


        EquippedTextUpdate();


        InvertoryUpdate();

        GunLvlTextUpdate();
        // Saves the skill flags of the equipped primary, which RentControl may have just changed.
        SkillUpdate();

        // Starts the label refresh loop, which keeps running while this object is active.
        StartCoroutine(RentTimer());

        // Restores claimed bonuses before the final refresh, so the chance text on the first
        // screen already includes them.
        ChanceLoad();

        SilahUpgradeBuyControl();

    }

    /// <summary>
    /// Example: saved level 3 disables every star, then enables stars 0, 1 and 2 in both rows and
    /// shows "+3".
    /// </summary>
    public void StarDuzenle()
    {

        // Reread from PlayerPrefs so the display follows a level saved by TryUpgrade.
        silahSeviye = PlayerPrefs.GetInt("SilahSeviye" + gunIndex, 0);

        gunLvlText.text = "+" + silahSeviye;
        gunLvlText_Upgrade.text = "+" + silahSeviye;

        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].isEnabled = false;
            starsUpgrade[i].isEnabled = false;
        }

        for (int i = 0;i < silahSeviye;i++)
        {
            stars[i].isEnabled = true;
            starsUpgrade[i].isEnabled = true;
        }

    }


    /// <summary>
    /// Example: at player level 4, a gun needing level 6 shows "LEVEL 6" and one needing level 3
    /// shows an empty label.
    /// </summary>
    public void GunLvlTextUpdate()
    {

        for (int i = 0; i < gunLevelText.Length; i++)
        {
            if(playerLvl >= weaopanStats[i].level)
            {
                gunLevelText[i].text = String.Empty;
            }
            else
            {
                gunLevelText[i].text = "LEVEL " + weaopanStats[i].level;
            }
        }
    }

    /// <summary>
    /// Every checked toggle shows its model and writes gunIndex, so with several checked the last
    /// one wins and with none gunIndex keeps its old value. Pistol toggles map straight to gun
    /// indexes 0–4.
    /// </summary>
    public void UITogglePistol()
    {
        equipBildirimGo.SetActive(false);
        for (int i = 0; i < pistolToggles.Length; i++)
        {
            if (pistolToggles[i].value == true)
            {
                pistols[i].SetActive(true);
                gunIndex = i;
            }
            else
            {
                pistols[i].SetActive(false);
            }

        }


    }

    public void UIToggleSMG()
    {
        equipBildirimGo.SetActive(false);
        for (int i = 0; i < smgToggles.Length; i++)
        {
            if (smgToggles[i].value == true)
            {
               smgs[i].SetActive(true);
                // Smg position i is gun index i + 5, the same offset used by the rent keys.
                gunIndex = i + 5;
            }
            else
            {
                smgs[i].SetActive(false);
            }

        }


    }

    public void UIToggleRIFLE()
    {
        equipBildirimGo.SetActive(false);
        for (int i = 0; i < rifleToggles.Length; i++)
        {
            if (rifleToggles[i].value == true)
            {
                rifles[i].SetActive(true);
                // Rifle position i is gun index i + 10.
                gunIndex = i + 10;
            }
            else
            {
                rifles[i].SetActive(false);
            }

        }


    }

    public void UIToggleSNIPER()
    {
        equipBildirimGo.SetActive(false);
        for (int i = 0; i < sniperToggles.Length; i++)
        {
            if (sniperToggles[i].value == true)
            {
                snipers[i].SetActive(true);
                // Sniper position i is gun index i + 17.
                gunIndex = i + 17;

            }
            else
            {
                snipers[i].SetActive(false);
            }

        }


    }

    /// <summary>
    /// Subtracts the price and marks the gun owned without comparing it to the balance; the
    /// comparison happens in SatisEkraniAcBuy, which opens the confirmation screen this method
    /// closes.
    /// </summary>
    public void Buy()
    {

        SoundController.Static.PlayRegisterCash();

        equipBildirimGo.SetActive(true);
        // Reread so the subtraction starts from the saved balance, not from a stale cached value.
        totalCoin = PlayerPrefs.GetInt("TotalCoin", 0);
        totalCoin -= gunPrices[gunIndex];
        PlayerPrefs.SetInt("SilahAlindi" + gunIndex, 1);
        PlayerPrefs.SetInt("TotalCoin", totalCoin);

        silahEkrani.SetActive(true);
        // ResetToBeginning before enabling makes the scale tween play from its start each time the
        // panel reopens.
        silahEkrani.GetComponent<TweenScale>().ResetToBeginning();
        silahEkrani.GetComponent<TweenScale>().enabled = true;

        satisEkrani.SetActive(false);
        yetersizParaEkrani.SetActive(false);

        // Refreshes so the buy button gives way to equip and upgrade for the new purchase.
        SilahUpgradeBuyControl();
    }


    /// <summary>
    /// Each pass copies the time string and starts a fresh instance after 0.1 seconds; the chain
    /// ends when the object is disabled or destroyed, since Unity stops its coroutines then.
    /// </summary>
    IEnumerator RentTimer()
    {
        rentTimeText.text = string.Empty + IntegrationTimedRewards.Static.timeString_Weapon;
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(RentTimer());
    }


    #region Rent

    /// <summary>
    /// Rents the browsed primary by saving its rentCount as the remaining-games counter; any
    /// nonzero counter reads as rented. Example: gunIndex 12 with rentCount 3 stores 3 under
    /// "SilahKiralandi7". The gun is not marked owned.
    /// </summary>
    public void Rent()
    {

        equipBildirimGo.SetActive(true);

        int silahKiraliSayisi = weaopanStats[gunIndex].rentCount;
        Debug.Log("rentCount :" + silahKiraliSayisi);
        // Pistols never reach this, because SilahUpgradeBuyControl shows the rent button only for
        // gunIndex 5 and above.
        rentIndex = gunIndex - 5;
        PlayerPrefs.SetInt("SilahKiralandi" + rentIndex, silahKiraliSayisi);

        SilahUpgradeBuyControl();

    }
    #endregion


    #region Otomat Envanter

    public void InvertoryUpdate()
    {

        // Ýnvertory Pistol
        equippedSecondaryIndex = PlayerPrefs.GetInt("EquipSecondary", 0);
        // Default 0 is the first pistol, which Start always marks owned.
        invertoryPistol_text.text = "" + weaopanStats[equippedSecondaryIndex].name;


        // The raw level without the "+" used by the shop labels.
        pistolLevel_text.text = "" + PlayerPrefs.GetInt("SilahSeviye" + equippedSecondaryIndex, 0);

        for (int i = 0; i < invertoryPistol.Length; i++)
        {
            if (equippedSecondaryIndex == i)
            {
                invertoryPistol[i].SetActive(true);
            }
            else
            {
                invertoryPistol[i].SetActive(false);
            }

        }

        //Ýnvertory Primary
        equippedPrimaryIndex = PlayerPrefs.GetInt("EquipPrimary", 5);

        // Default 5 is the first smg, also always owned.
        invertoryPrimary_text.text = "" + weaopanStats[equippedPrimaryIndex].name;

        primaryLevel_text.text = "" + PlayerPrefs.GetInt("SilahSeviye" + equippedPrimaryIndex, 0);


        for (int i = 0; i < invertoryPrimary.Length; i++)
        {

            // The stored primary is a full gun index, so it is shifted back by 5. Example: stored
            // 12 shows entry 7.
            if (equippedPrimaryIndex - 5 == i)
            {
                invertoryPrimary[i].SetActive(true);
            }
            else
            {
                invertoryPrimary[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reads the rent counter of the equipped primary (EquipPrimary minus 5 as key suffix). If it
    /// is 0 (never rented, rent used up, or bought outright), EquipPrimary is rewritten to
    /// AnaSilahSonsuz + 5, the last owned primary recorded by Equip, or gun 5 if none was. Example:
    /// owned gun 12 equipped gives AnaSilahSonsuz 7 and rewrites 12.
    /// </summary>
    void RentControl()
    {
        equippedPrimaryIndex = PlayerPrefs.GetInt("EquipPrimary", 5) - 5 ;
        silahKiralik = PlayerPrefs.GetInt("SilahKiralandi" + equippedPrimaryIndex, 0) == 0 ? false: true;
        if (silahKiralik == false)
        {
            // Leaves equippedPrimaryIndex as a full gun index in this branch; in the rented branch
            // it still holds the offset value.
            equippedPrimaryIndex = PlayerPrefs.GetInt("AnaSilahSonsuz", 0) + 5;
            PlayerPrefs.SetInt("EquipPrimary", equippedPrimaryIndex);
        }


    }


    /// <summary>
    /// Compares the stored index directly with array positions, so for the primary slot the markers
    /// from position 5 up are the ones that can light.
    /// </summary>
    public void EquippedTextUpdate()
    {
        if (primaryBolumu == false)
        {
            equippedSecondaryIndex = PlayerPrefs.GetInt("EquipSecondary", 0);


            for (int i = 0; i < equippedTexts.Length; i++)
            {

                if (equippedSecondaryIndex == i)
                {
                    equippedTexts[i].SetActive(true);
                }
                else
                {
                    equippedTexts[i].SetActive(false);
                }

            }
        }
        else
        {
            equippedPrimaryIndex = PlayerPrefs.GetInt("EquipPrimary", 5);


            for (int i = 0; i < equippedTexts.Length; i++)
            {

                if (equippedPrimaryIndex == i)
                {
                    equippedTexts[i].SetActive(true);
                }
                else
                {
                    equippedTexts[i].SetActive(false);
                }

            }

        }



    }
    #endregion

    #region BUY

    /// <summary>
    /// Opens the confirmation only when the saved balance covers the price; equal counts as enough.
    /// Example: price 12500 shows "12,500" with the current culture's group separator.
    /// </summary>
    public void SatisEkraniAcBuy()
    {
        SoundController.Static.PlayClickSound();

        totalCoin = PlayerPrefs.GetInt("TotalCoin", 0);

        if (totalCoin >= gunPrices[gunIndex])
        {
            odemeText.text = "ARE YOU SURE TO BUY ? \n" + "COST : [FFF700FF] " + gunPrices[gunIndex].ToString("##,#") + "[-] CASH !";
            satisEkrani.SetActive(true);
            satisEkrani.GetComponent<TweenScale>().ResetToBeginning();
            satisEkrani.GetComponent<TweenScale>().enabled = true;

            silahEkrani.SetActive(false);
        }
        else
        {
            // When short, the "not enough" panel opens instead and the main screen closes.
            yetersizParaEkrani.SetActive(true);
            yetersizParaEkrani.GetComponent<TweenScale>().ResetToBeginning();
            yetersizParaEkrani.GetComponent<TweenScale>().enabled = true;

            silahEkrani.SetActive(false);
        }
    }
    #endregion




    /// <summary>
    /// Rereads the saved balance into the coin label, for use after "TotalCoin" changes.
    /// </summary>
    public void SpinUpdate()
    {
        totalCoin = PlayerPrefs.GetInt("TotalCoin", 0);
        totalCoinText.text = "" + totalCoin;
    }


    #region Ýstatistik
    /// <summary>
    /// Adds one upgradeDamage step and 3 move speed for each level gained. Example: base damage 40,
    /// steps 2, 3, 5…, base moveSpeed 200, level 2 gives 45 damage with "+5" next and 206 speed
    /// with "+3".
    /// </summary>
    public void StatsPlusUpdate()
    {
        silahSeviye = PlayerPrefs.GetInt("SilahSeviye" + gunIndex, 0);

        float statsPowerDamage = weaopanStats[gunIndex].damage;

        float statsPowerMovespeed = weaopanStats[gunIndex].moveSpeed;


        maxDamage = weaopanStats[gunIndex].damage;
        // Sums the first maxUpgrade steps whatever the current level, so the MAX label is the same
        // at every level.
        for (int i = 0; i < maxUpgrade; i++)
        {
            maxDamage += weaopanStats[gunIndex].upgradeDamage[i];
        }

        damageText_Max.text = "MAX : " + maxDamage;

        // At the cap the totals cover all 30 steps and the "+" labels are emptied, since there is
        // no next step to preview.
        if (silahSeviye == maxUpgrade)
        {
            for (int i = 0; i < maxUpgrade; i++)
            {
                statsPowerDamage += weaopanStats[gunIndex].upgradeDamage[i];
                statsPowerMovespeed += 3f;
            }

            damagePlusText.text = String.Empty;
            damageText.text = "" + statsPowerDamage;

            mobilityPlusText.text = String.Empty;
            mobilityText.text = "" + statsPowerMovespeed;
        }
        else
        {
            for (int i = 0; i < silahSeviye; i++)
            {
                statsPowerDamage += weaopanStats[gunIndex].upgradeDamage[i];
                statsPowerMovespeed += 3f;
            }

            damageText.text = "" + statsPowerDamage;
            // Indexed by the current level, which is the next step to be bought.
            damagePlusText.text = "+" + weaopanStats[gunIndex].upgradeDamage[silahSeviye];

            mobilityText.text = "" + statsPowerMovespeed;
            mobilityPlusText.text = "+3";
        }

        // Damage is scaled by 1000: 450 fills 0.45. Mobility reduces to (moveSpeed − 180) / 100:
        // 230 fills 0.5 and 180 fills 0.
        damageSlider.value = (statsPowerDamage / 1000);
        mobilitySlider.value = (100f - (280f - statsPowerMovespeed) * 1) / 100;


    }


    /// <summary>
    /// Fills the name, skill icons, fire rate, capacity and reload labels, which do not change with
    /// upgrade level.
    /// </summary>
    public void StatDuzenle()
    {
        SkillInfoUpdate();

        gunName.text = "" + weaopanStats[gunIndex].name;

        // Example: fireRate 3 fills 0.75 − 1/4 = 0.5, and fireRate 1 fills 0.25.
        fireRateSlider.value = 0.75f - 1f / (weaopanStats[gunIndex].fireRate + 1);

        capacityText.text = weaopanStats[gunIndex].capacity + "/" + weaopanStats[gunIndex].maxCapacity;

        reloatTimeText.text = weaopanStats[gunIndex].reloadTime + " s";

        // The shown interval is 1 / fireRate: fireRate 4 prints "0.25 s".
        fireRateText.text = "" + (1f / weaopanStats[gunIndex].fireRate).ToString("0.00") + " s";
    }

    #endregion

    #region Skill Region

    /// <summary>
    /// Copies each skill flag of the equipped primary, not the browsed gun, into a PlayerPrefs key
    /// of the same name as 1 or 0. It must run after any change to EquipPrimary, which is why Start
    /// and Equip call it.
    /// </summary>
    void SkillUpdate()
    {
        equippedPrimaryIndex = PlayerPrefs.GetInt("EquipPrimary", 5);

        if (weaopanStats[equippedPrimaryIndex].vampireHitSkill == true)
        {
            PlayerPrefs.SetInt("vampireHitSkill", 1);
            Debug.Log("vampireHitSkill aktif");
        }
        else
        {
            PlayerPrefs.SetInt("vampireHitSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].healthRegenerationSkill == true)
        {
            PlayerPrefs.SetInt("healthRegenerationSkill", 1);
            Debug.Log("healthRegenerationSkill aktif");
        }
        else
        {
            PlayerPrefs.SetInt("healthRegenerationSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].criticalStrikeChanceSkill == true)
        {
            PlayerPrefs.SetInt("criticalStrikeChanceSkill", 1);
            Debug.Log("criticalStrikeChanceSkill aktif");
        }
        else
        {
            PlayerPrefs.SetInt("criticalStrikeChanceSkill", 0);
        }


        if (weaopanStats[equippedPrimaryIndex].criticalBulletSkill == true)
        {
            PlayerPrefs.SetInt("criticalBulletSkill", 1);
            Debug.Log("criticalBulletSkill aktif");
        }
        else
        {
            PlayerPrefs.SetInt("criticalBulletSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].armorHitSkill == true)
        {
            PlayerPrefs.SetInt("armorHitSkill", 1);
            Debug.Log("armorHitSkill aktif");
        }
        else
        {
            PlayerPrefs.SetInt("armorHitSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].armorRegenenerationSkill == true)
        {
            PlayerPrefs.SetInt("armorRegenenerationSkill", 1);
            Debug.Log("armorRegenenerationSkill aktif");
        }
        else
        {
            PlayerPrefs.SetInt("armorRegenenerationSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].zoomSkill == true)
        {
            PlayerPrefs.SetInt("zoomSkill", 1);
            Debug.Log("zoomSkill aktif");
        }
        else
        {
            PlayerPrefs.SetInt("zoomSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].headHunterSkill == true)
        {
            PlayerPrefs.SetInt("headHunterSkill", 1);
            Debug.Log("headHunterSkill aktif");
        }
        else
        {
            PlayerPrefs.SetInt("headHunterSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].speedMoveSkill == true)
        {
            PlayerPrefs.SetInt("speedMoveSkill", 1);
            Debug.Log("speedMoveSkill aktif");
        }
        else
        {
            PlayerPrefs.SetInt("speedMoveSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].chargeShotSkill == true)
        {
            PlayerPrefs.SetInt("chargeShotSkill", 1);
            Debug.Log("chargeShotSkill aktif");
        }
        else
        {
            PlayerPrefs.SetInt("chargeShotSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].extraHeathKitSkill == true)
        {
            PlayerPrefs.SetInt("extraHeathKitSkill", 1);
            Debug.Log("extraHeathKitSkill aktif");
        }
        else
        {
            PlayerPrefs.SetInt("extraHeathKitSkill", 0);
        }

        // Repositions the grid so its children are laid out again after their active states
        // changed.
        skillGrid.Reposition();

    }
    /// <summary>
    /// Shows icons for the browsed gun rather than the equipped one; it covers each flag
    /// SkillUpdate saves except chargeShotSkill.
    /// </summary>
    void SkillInfoUpdate()
    {
        if(weaopanStats[gunIndex].vampireHitSkill == true)
        {
            vampireHitGO.SetActive(true);
        }
        else
        {
            vampireHitGO.SetActive(false);
        }
        if (weaopanStats[gunIndex].healthRegenerationSkill == true)
        {
            healthRegeneretionGO.SetActive(true);
        }
        else
        {
            healthRegeneretionGO.SetActive(false);
        }
        if (weaopanStats[gunIndex].criticalStrikeChanceSkill == true)
        {
            criticalChanceGO.SetActive(true);
        }
        else
        {
            criticalChanceGO.SetActive(false);
        }
        if (weaopanStats[gunIndex].criticalBulletSkill == true)
        {
            criticalBulletGO.SetActive(true);
        }
        else
        {
            criticalBulletGO.SetActive(false);
        }
        if (weaopanStats[gunIndex].armorHitSkill == true)
        {
            armorVampireGO.SetActive(true);
        }
        else
        {
            armorVampireGO.SetActive(false);
        }
        if (weaopanStats[gunIndex].armorRegenenerationSkill == true)
        {
            armoregenerationGO.SetActive(true);
        }
        else
        {
            armoregenerationGO.SetActive(false);
        }
        if (weaopanStats[gunIndex].zoomSkill == true)
        {
            scopeGO.SetActive(true);
        }
        else
        {
            scopeGO.SetActive(false);
        }
        if (weaopanStats[gunIndex].headHunterSkill == true)
        {
            headHunterGO.SetActive(true);
        }
        else
        {
            headHunterGO.SetActive(false);
        }
        if (weaopanStats[gunIndex].speedMoveSkill == true)
        {
            speedGO.SetActive(true);
        }
        else
        {
            speedGO.SetActive(false);
        }
        if (weaopanStats[gunIndex].extraHeathKitSkill == true)
        {
            healthKitGO.SetActive(true);
        }
        else
        {
            healthKitGO.SetActive(false);
        }

        skillGrid.Reposition();

    }
    #endregion

    #region Armor
    /// <summary>
    /// Redraws the armor view: name, level, success chance, armor value, slider, price and stars.
    /// Level 10 is treated as the cap, so upgradeDamage and upgradeCost need entries for levels 0
    /// to 9.
    /// </summary>
    void ArmorUpgradeCheck()
    {
        gunName.text = "" + armorStat.name;

        armorSeviye = PlayerPrefs.GetInt("ArmorSeviye", 0);
        Debug.Log("armorSeviye " + armorSeviye);
        // The chance falls linearly with level. Example: upgradeChance[0] of 5 at level 4 gives
        // 100 − 20 = 80 percent.
        upgradeChance = 100 - (armorStat.upgradeChance[0] * armorSeviye);

        // 150 is the starting armor when nothing is saved.
        armorValue = PlayerPrefs.GetInt("ArmorValue", 150);

        // At the cap the plus text, price and upgrade button are hidden.
        if (armorSeviye == 10)
        {
            armorPlusText.text = "";
            armorText.text = "" + armorValue;

            // Scaled like damage: 150 fills 0.15.
            armorSlider.value = armorValue / 1000f;
            armorPriceText.text = "";
            armorUpgradeButtonGO.SetActive(false);

            Debug.Log("armorValue " + armorValue);
        }
        else
        {
            armorUpgradeButtonGO.SetActive(true);

            armorText.text = "" + armorValue;
            // Gain of the next level, indexed by the current level.
            armorPlusText.text = "+" + armorStat.upgradeDamage[armorSeviye];

            armorSlider.value = armorValue / 1000f;
            armorPriceText.text = "" + armorStat.upgradeCost[armorSeviye].ToString("##,#");
            Debug.Log("armorValue " + armorValue);
        }

        gunLvlText.text = "+" + armorSeviye;
        gunLvlText_Upgrade.text = "+" + armorSeviye;

        // Yýldýzlar
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].isEnabled = false;
            starsUpgrade[i].isEnabled = false;
        }

        for (int i = 0; i < armorSeviye; i++)
        {
            stars[i].isEnabled = true;
            starsUpgrade[i].isEnabled = true;
        }

    }

    /// <summary>
    /// Unlike the gun path, this skips the confirmation screen and starts TryUpgrade at once when
    /// the balance covers the cost. The chance rolled is whatever ArmorUpgradeCheck last computed,
    /// which ArmorPanel and each armor roll refresh.
    /// </summary>
    public void ArmorUpgradeEkraniAc()
    {
        // Cleared first so TryUpgrade levels the armor, not the browsed gun.
        gunUpdate = false;

        SoundController.Static.PlayClickSound();

        totalCoin = PlayerPrefs.GetInt("TotalCoin", 0);

        armorSeviye = PlayerPrefs.GetInt("ArmorSeviye", 0);

        int tempCost = armorStat.upgradeCost[armorSeviye];

        upgradeCostFinal = tempCost;

        if (totalCoin >= tempCost)
        {

            StartCoroutine(TryUpgrade());
        }
        else
        {
            yetersizParaEkrani.SetActive(true);
            yetersizParaEkrani.GetComponent<TweenScale>().ResetToBeginning();
            yetersizParaEkrani.GetComponent<TweenScale>().enabled = true;

            silahEkrani.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// Central refresh for the browsed gun: stats, stars and fixed stats first, then balance,
    /// ownership and rent state, then the button set, and last the equipped markers and inventory.
    /// It is safe to call repeatedly because every value is reread from PlayerPrefs.
    /// </summary>
    void SilahUpgradeBuyControl()
    {
        StatsPlusUpdate();
        StarDuzenle();
        StatDuzenle();

        totalCoin = PlayerPrefs.GetInt("TotalCoin", 0);
        totalCoinText.text = "" + totalCoin;
        if (totalCoin.ToString("##,#") == null)
        {
            totalCoinText.text = "" + 0;
        }

        // Pistols have no rent key, since their rent suffix would be negative, so they count as
        // never rented.
        if (gunIndex < 5)
        {
            silahKiralik = false;
            silahAlindi = PlayerPrefs.GetInt("SilahAlindi" + gunIndex, 0) == 0 ? false : true;
        }
        else
        {
            rentIndex = gunIndex - 5;
            silahAlindi = PlayerPrefs.GetInt("SilahAlindi" + gunIndex, 0) == 0 ? false : true;
            silahKiralik = PlayerPrefs.GetInt("SilahKiralandi" + rentIndex, 0) == 0 ? false : true;
        }


        silahSeviye = PlayerPrefs.GetInt("SilahSeviye" + gunIndex, 0);


        // Neither owned nor rented: show the buy offer and, for primaries, the rent offer.
        if (silahAlindi == false && silahKiralik == false)
        {

            // The player level gates only whether the buy button is enabled; the price still shows
            // either way.
            if (weaopanStats[gunIndex].level <= playerLvl)
            {
                // The square brackets are color tags closed by "[-]", and the rent count sits
                // inside them.
                rentCountLabel.text = "FOR " + "[7AE52CFF]" + weaopanStats[gunIndex].rentCount + "[-]" + " TIMES";
                rentButtonGO.SetActive(gunIndex >= 5);
                buyButtonGO.SetActive(true);
                buyButtonGO.GetComponent<UIButton>().isEnabled = true;
                upgradeButtonGO.SetActive(false);
                fullUpgradeText.SetActive(false);

                buyPriceText.text = "" + gunPrices[gunIndex].ToString("##,#");

                equipButtonGO.SetActive(false);

                yetersizGunLvl.SetActive(false);
            }
            else
            {
                rentCountLabel.text = "FOR " + "[7AE52CFF]" + weaopanStats[gunIndex].rentCount + "[-]" + " TIMES";
                rentButtonGO.SetActive(gunIndex >= 5);
                buyButtonGO.SetActive(true);
                // Visible but disabled, with the required level shown next to it.
                buyButtonGO.GetComponent<UIButton>().isEnabled = false;

                yetersizGunLvl.SetActive(true);
                yetersizGunLvl.GetComponent<UILabel>().text = "LVL " + weaopanStats[gunIndex].level;

                buyPriceText.text = "" + gunPrices[gunIndex].ToString("##,#");

                upgradeButtonGO.SetActive(false);
                fullUpgradeText.SetActive(false);
                equipButtonGO.SetActive(false);
            }

            rentedText.text = "";


            // Skins are offered only for owned guns.
            skinButtonGO.SetActive(false);
        }
        else
        {
            rentButtonGO.SetActive(false);
            equipButtonGO.SetActive(true);
            buyButtonGO.SetActive(false);

            // Below the cap: show the price and base chance of the next level.
            if (maxUpgrade != silahSeviye)
            {
                fullUpgradeText.SetActive(false);
                upgradeButtonGO.SetActive(true);

                upgradePriceText.text = "" + weaopanStats[gunIndex].upgradeCost[silahSeviye].ToString("##,#");

                // This is the value TryUpgrade rolls against for a gun upgrade.
                upgradeChance = weaopanStats[gunIndex].upgradeChance[silahSeviye];
                if(upgradeChance_extra != 0)
                {
                    // Example: base 60 with two claimed bonuses prints "60% +20%", each part in
                    // its own color.
                    upgradeChanceText.text = "[7AE52CFF]" + upgradeChance + "%[-]" + "[DB06F9FF]" + " +" + upgradeChance_extra + "%" + "[-]";
                }
                else
                {
                    upgradeChanceText.text = "[7AE52CFF]" + upgradeChance + "%[-]";
                }
            }
            else
            {

                fullUpgradeText.SetActive(true);
                upgradeButtonGO.SetActive(false);
                upgradePriceText.text = "";
                upgradeChanceText.text = "";
            }

            //Kiralama Durumu
            if (silahKiralik == true)
            {
                // Rented guns cannot be upgraded or skinned even below the cap; the label shows
                // the remaining games instead.
                upgradeButtonGO.SetActive(false);
                rentIndex = gunIndex - 5;
                rentCount = PlayerPrefs.GetInt("SilahKiralandi" + rentIndex, 0);
                rentedText.text = "-RENTED- \n" + "Remaining " + "[7AE52CFF]" + rentCount + "[-]" + " Game[F3C344FF]s[-]";

                skinButtonGO.SetActive(false);
            }
            else
            {
                skinButtonGO.SetActive(true);
                rentedText.text = "";
            }

            // The equip button checks the slot of the current panel: pistol and armor panels use
            // EquipSecondary, the others EquipPrimary.
            if (primaryBolumu == false)
            {
                equippedSecondaryIndex = PlayerPrefs.GetInt("EquipSecondary", 0);

                if (equippedSecondaryIndex == gunIndex)
                {
                    euippedButton.isEnabled = false;
                }
                else
                {
                    euippedButton.isEnabled = true;
                }
            }
            else
            {
                equippedPrimaryIndex = PlayerPrefs.GetInt("EquipPrimary", 5);

                if (equippedPrimaryIndex == gunIndex)
                {
                    euippedButton.isEnabled = false;
                }
                else
                {
                    euippedButton.isEnabled = true;
                }
            }
        }
        // Run last so the markers and inventory reflect any equipped index changed earlier in this
        // call.
        EquippedTextUpdate();
        InvertoryUpdate();

    }

    /// <summary>
    /// Same as SilahUpgradeBuyControl; the selector methods call it after setting gunIndex.
    /// </summary>
    public void GunUpgradeReset()
    {
       SilahUpgradeBuyControl();
    }


    /// <summary>
    /// Confirm button of the gun upgrade screen; relies on gunUpdate and upgradeCostFinal already
    /// set by UpgradeEkraniAc.
    /// </summary>
    public void Upgrade()
    {
        StartCoroutine(TryUpgrade());
    }

    /// <summary>
    /// Charges the cost, plays about 1.3 seconds of effects, rolls, and on success saves the next
    /// gun or armor level. Both outcomes end with the matching refresh, and the bonuses are spent
    /// either way.
    /// </summary>
    IEnumerator TryUpgrade()
    {

        // Every bonus goes back to its offer state, matching the saved flags cleared below.
        chanceVideoGO.SetActive(true);
        chanceActiveGO.SetActive(false);
        chanceVideoGO_1.SetActive(true);
        chanceActiveGO_1.SetActive(false);
        chanceVideoGO_2.SetActive(true);
        chanceActiveGO_2.SetActive(false);

        satisEkraniUpgrade.SetActive(false);

        // For armor the main screen reopens under the effect; for a gun it stays closed, since the
        // confirmation screen was shown.
        if (gunUpdate == false)
        {
            silahEkrani.SetActive(true);
            silahEkrani.GetComponent<TweenScale>().ResetToBeginning();
            silahEkrani.GetComponent<TweenScale>().enabled = true;
        }
        else
        {
            silahEkrani.SetActive(false);
        }

        SoundController.Static.PlayRegisterCash();

        // Paid before the roll, so a failed attempt keeps the charge.
        CoinController.Static.DecreaseCoin(upgradeCostFinal);

        // 0.3 seconds, then ten metal hit sounds 0.1 seconds apart while the scene shakes and the
        // muzzle effect shows.
        yield return new WaitForSeconds(0.3f);
        silahSahnesi_TweenPos.enabled = true;
        upgradeMuzzle.SetActive(true);
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.1f);
            SoundController.Static.PlayMetalHit();
        }

        silahSahnesi_TweenPos.enabled = false;
        upgradeMuzzle.SetActive(false);

        // The integer Range excludes its upper bound, so the roll is 0 to 99.
        randomUpgrade = UnityEngine.Random.Range(0, 100);

        Debug.Log("randomUpgrade: " + randomUpgrade);
        Debug.Log("upgradeChance: " + upgradeChance);

        // Example: base 60 plus bonus 20 gives 80; a roll of 79 succeeds and a roll of 80 fails,
        // so a total of 100 or more always succeeds.
        totalUpgradeChance = upgradeChance + upgradeChance_extra;
        // The bought bonuses are spent by this attempt, whether it succeeds or fails.
        PlayerPrefs.SetInt("IncreaseChance0", 0);
        PlayerPrefs.SetInt("IncreaseChance1", 0);
        PlayerPrefs.SetInt("IncreaseChance2", 0);

        if (totalUpgradeChance > randomUpgrade)
        {
            // Cleared here and in the failure branch, so the next attempt starts from the base
            // chance.
            upgradeChance_extra = 0;
            Debug.Log("Upgrade Basarili");
            SoundController.Static.PlayUpgrade();

            upgradeSuccessEkrani.SetActive(true);
            upgradeSuccessEkrani.GetComponent<TweenScale>().ResetToBeginning();
            upgradeSuccessEkrani.GetComponent<TweenScale>().enabled = true;

            silahEkrani.SetActive(false);

            if (gunUpdate == true)
            {
                // Reread from PlayerPrefs rather than taken from the field before incrementing.
                silahSeviye = PlayerPrefs.GetInt("SilahSeviye" + gunIndex, 0);
                
                silahSeviye = silahSeviye + 1;
                PlayerPrefs.SetInt("SilahSeviye" + gunIndex, silahSeviye);
                // Turning the scene object off and on again makes the components on it run their
                // disable and enable handlers.
                silahSahnesi.SetActive(false);
                silahSahnesi.SetActive(true);

                PlayerPrefs.SetInt("IncreaseChance0", 0);
                PlayerPrefs.SetInt("IncreaseChance1", 0);
                PlayerPrefs.SetInt("IncreaseChance2", 0);

                SilahUpgradeBuyControl();
            }
            else
            {
                armorSeviye = PlayerPrefs.GetInt("ArmorSeviye", 0);

                armorValue = PlayerPrefs.GetInt("ArmorValue", 150);
                // The gain comes from the old level's entry and is truncated to an int before the
                // level goes up. Example: 150 plus upgradeDamage[0] of 25 saves 175 and level 1.
                armorValue = armorValue + (int)armorStat.upgradeDamage[armorSeviye];
                PlayerPrefs.SetInt("ArmorValue", armorValue);
                
                armorSeviye = armorSeviye + 1;
                PlayerPrefs.SetInt("ArmorSeviye", armorSeviye);

                ArmorUpgradeCheck();
            }

        }
        else
        {
            upgradeChance_extra = 0;
            SoundController.Static.PlayUpgradeFailed();
            upgradeFailedEkrani.SetActive(true);
            upgradeFailedEkrani.GetComponent<TweenScale>().ResetToBeginning();
            upgradeFailedEkrani.GetComponent<TweenScale>().enabled = true;

            silahEkrani.SetActive(false);
            Debug.Log("Upgrade Basarisiz");

            // On failure no level changes; only the matching view is refreshed.
            if (gunUpdate == true)
                SilahUpgradeBuyControl();
            else
                ArmorUpgradeCheck();
        }
    }

    /// <summary>
    /// Closes the success popup and replays the main screen's pop-in tween.
    /// </summary>
    public void UpgradeSuccec_OK()
    {
        SoundController.Static.PlayClickSound();
        silahEkrani.SetActive(true);
        silahEkrani.GetComponent<TweenScale>().ResetToBeginning();
        silahEkrani.GetComponent<TweenScale>().enabled = true;

        upgradeSuccessEkrani.SetActive(false);
    }
    /// <summary>
    /// Same as the success handler, for the failure popup.
    /// </summary>
    public void UpgradeFailed_OK()
    {
        SoundController.Static.PlayClickSound();
        silahEkrani.SetActive(true);
        silahEkrani.GetComponent<TweenScale>().ResetToBeginning();
        silahEkrani.GetComponent<TweenScale>().enabled = true;

        upgradeFailedEkrani.SetActive(false);
    }

    /// <summary>
    /// Plays the same shake, muzzle and sound sequence as TryUpgrade, ending with the upgrade
    /// sound, with no payment or roll.
    /// </summary>
    IEnumerator UpgradeEffect()
    {
        yield return new WaitForSeconds(0.3f);
        silahSahnesi_TweenPos.enabled = true;
        upgradeMuzzle.SetActive(true);
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.1f);
            SoundController.Static.PlayMetalHit();
        }
        SoundController.Static.PlayUpgrade();
        silahSahnesi_TweenPos.enabled = false;
        upgradeMuzzle.SetActive(false);
    }



    /// <summary>
    /// Opens the gun upgrade confirmation. It takes the cost for the cached silahSeviye, as set by
    /// the last refresh, and stores it in upgradeCostFinal for TryUpgrade. The bonus methods also
    /// call it to redraw the chance text.
    /// </summary>
    public void UpgradeEkraniAc()
    {

        // Set first so the later TryUpgrade levels the gun, including when a bonus method opened
        // this screen.
        gunUpdate = true;

        SoundController.Static.PlayClickSound();

        Debug.Log(" weaopanStats[gunIndex].upgradeCost[silahSeviye] :" + weaopanStats[gunIndex].upgradeCost[silahSeviye]);

        totalCoin = PlayerPrefs.GetInt("TotalCoin", 0);

        Debug.Log("totalCoin: " + totalCoin);

        int tempCost = weaopanStats[gunIndex].upgradeCost[silahSeviye];

        upgradeCostFinal = tempCost;

        // Equal balance counts as enough. Example: balance 5000 and cost 5000 opens the
        // confirmation.
        if (totalCoin >= weaopanStats[gunIndex].upgradeCost[silahSeviye])
        {
            if (upgradeChance_extra != 0)
            {
                // Example: base 60 with bonus 10 prints "60% +10%".
                upgradeOdemeText_Chance.text = "[7AE52CFF]" + upgradeChance + "[-]%" + "[DB06F9FF]" + " +" + upgradeChance_extra + "[-]%";
                upgradeOdemeText_Cost.text = "" + tempCost.ToString("##,#");
            }
            else
            {
                upgradeOdemeText_Chance.text = "[7AE52CFF]" + upgradeChance + "[-]%";
                upgradeOdemeText_Cost.text = "" + tempCost.ToString("##,#");
            }
            satisEkraniUpgrade.SetActive(true);
            satisEkraniUpgrade.GetComponent<TweenScale>().ResetToBeginning();
            satisEkraniUpgrade.GetComponent<TweenScale>().enabled = true;

            silahEkrani.SetActive(false);
        }
        else
        {
            yetersizParaEkrani.SetActive(true);
            yetersizParaEkrani.GetComponent<TweenScale>().ResetToBeginning();
            yetersizParaEkrani.GetComponent<TweenScale>().enabled = true;

            silahEkrani.SetActive(false);
        }
    }
    /// <summary>
    /// Single close handler for every popup: it reopens the main screen and hides the buy, upgrade,
    /// not-enough, no-video and reward panels.
    /// </summary>
    public void SatisEkraniKapa()
    {
        SoundController.Static.PlayClickSound();

        silahEkrani.SetActive(true); 
        silahEkrani.GetComponent<TweenScale>().ResetToBeginning();
        silahEkrani.GetComponent<TweenScale>().enabled = true;

        satisEkrani.SetActive(false);
        satisEkraniUpgrade.SetActive(false);
        yetersizParaEkrani.SetActive(false);

        videoYokEkrani.SetActive(false);
        odulAldinEkrani.SetActive(false);
    }


    /// <summary>
    /// Pistols (index below 5) go to EquipSecondary and every other gun to EquipPrimary, followed
    /// by the skill flags and a full refresh.
    /// </summary>
    public void Equip()
    {

        SoundController.Static.PlayEquip();
        equipBildirimGo.SetActive(false);

        if(gunIndex < 5)
        {
            PlayerPrefs.SetInt("EquipSecondary", gunIndex);

        }
        else
        {
            PlayerPrefs.SetInt("EquipPrimary", gunIndex);

            // Only an owned primary updates AnaSilahSonsuz, the fallback RentControl restores when
            // a rent runs out; a rented one does not.
            bool isBoughtSilah = PlayerPrefs.GetInt("SilahAlindi" + gunIndex, 0) == 0 ? false : true;

            if(isBoughtSilah)
            {
                PlayerPrefs.SetInt("AnaSilahSonsuz", gunIndex - 5);
            }

            // Stored as the position among primaries, which is gun index minus 5.
            PlayerPrefs.SetInt("AnaSilah", gunIndex -5);
        }

        // Runs after the slot is saved, so the flags follow the newly equipped primary.
        SkillUpdate();

        SilahUpgradeBuyControl();
    }


    #region Reklam
    /// <summary>
    /// The ad call is made only while UnityAds.Static.gostermeyeHazir is true; otherwise the
    /// no-video panel replaces the not-enough panel.
    /// </summary>
    public void VideoIzle()
    {

        SoundController.Static.PlayClickSound();

        if (UnityAds.Static.gostermeyeHazir)
        {

            UnityAds.Static.VideoReklamiGosterMoney(0);

            silahEkrani.SetActive(true);

        }
        else
        {
            videoYokEkrani.SetActive(true);
            yetersizParaEkrani.SetActive(false);
        }
    }

    /// <summary>
    /// Same readiness check as VideoIzle, but it makes the rent ad call.
    /// </summary>
    public void VideoIzle_Rent()
    {

        SoundController.Static.PlayClickSound();

        if (UnityAds.Static.gostermeyeHazir)
        {

            UnityAds.Static.VideoReklami_Rent();

            silahEkrani.SetActive(true);

        }
        else
        {
            videoYokEkrani.SetActive(true);
            yetersizParaEkrani.SetActive(false);
        }
    }


    /// <summary>
    /// When no ad is ready this does nothing beyond the click sound.
    /// </summary>
    public void VideoIzle_Chance()
    {
        SoundController.Static.PlayClickSound();

        if (UnityAds.Static.gostermeyeHazir)
        {
            UnityAds.Static.VideoReklami_Chance();
        }
    }
    public void VideoIzle_Chance_1()
    {
        SoundController.Static.PlayClickSound();

        if (UnityAds.Static.gostermeyeHazir)
        {
            UnityAds.Static.VideoReklami_Chance_1();
        }
    }

    /// <summary>
    /// Grants the first bonus: adds 10 percent, swaps its buttons, redraws the confirmation with
    /// the new total and saves the claim so ChanceLoad can restore it.
    /// </summary>
    public void IncreaseChance()
    {
        upgradeChance_extra += 10;
        chanceVideoGO.SetActive(false);
        chanceActiveGO.SetActive(true);
        UpgradeEkraniAc();
        PlayerPrefs.SetInt("IncreaseChance0", 1);

        SilahUpgradeBuyControl();
    }

    /// <summary>
    /// Same as IncreaseChance for the second bonus and its own saved flag.
    /// </summary>
    public void IncreaseChance_1()
    {
        upgradeChance_extra += 10;
        chanceVideoGO_1.SetActive(false);
        chanceActiveGO_1.SetActive(true);
        UpgradeEkraniAc();
        PlayerPrefs.SetInt("IncreaseChance1", 1);

        SilahUpgradeBuyControl();
    }

    /// <summary>
    /// Deducts 50 gold through CoinController before granting the third bonus the same way.
    /// </summary>
    public void IncreaseChance_2_GOLD()
    {
        CoinController.Static.DecreaseGold(50);
        upgradeChance_extra += 10;
        chanceVideoGO_2.SetActive(false);
        chanceActiveGO_2.SetActive(true);
        UpgradeEkraniAc();
        PlayerPrefs.SetInt("IncreaseChance2", 1);

        SilahUpgradeBuyControl();
    }

    /// <summary>
    /// Adds 10 for each saved claim onto the current bonus, which is 0 at Start. Example: claims 0
    /// and 2 saved give 20 and show those two as claimed.
    /// </summary>
    void ChanceLoad()
    {
        bool chance0 = PlayerPrefs.GetInt("IncreaseChance0", 0) == 1 ? true : false;
        if (chance0 == true)
        {
            upgradeChance_extra += 10;
            chanceVideoGO.SetActive(false);
            chanceActiveGO.SetActive(true);
        }
        bool chance1 = PlayerPrefs.GetInt("IncreaseChance1", 0) == 1 ? true : false;
        if (chance1 == true)
        {
            upgradeChance_extra += 10;
            chanceVideoGO_1.SetActive(false);
            chanceActiveGO_1.SetActive(true);
        }
        bool chance2 = PlayerPrefs.GetInt("IncreaseChance2", 0) == 1 ? true : false;
        if (chance2 == true)
        {
            upgradeChance_extra += 10;
            chanceVideoGO_2.SetActive(false);
            chanceActiveGO_2.SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// Armor shares the secondary-side state (primaryBolumu false), hides every gun model, and
    /// refreshes through ArmorUpgradeCheck instead of the gun refresh.
    /// </summary>
    public void ArmorPanel()
    {
        gunStatButtons.SetActive(false);
        armorStatButtons.SetActive(true);
        
        primaryBolumu = false;

        SoundController.Static.PlayClickSound();
        armorTable.SetActive(true);
        pistolTable.SetActive(false);
        smgTable.SetActive(false);
        rifleTable.SetActive(false);
        sniperTable.SetActive(false);

        pistolModels.SetActive(false);
        smgModels.SetActive(false);
        rifleModels.SetActive(false);
        sniperModels.SetActive(false);

        ArmorUpgradeCheck();
    }

    /// <summary>
    /// The toggle handler runs first so gunIndex matches the checked pistol before the refresh
    /// reads it.
    /// </summary>
    public void PistolPanel()
    {
        UITogglePistol();

        gunStatButtons.SetActive(true);
        armorStatButtons.SetActive(false);
        primaryBolumu = false;
        SoundController.Static.PlayClickSound();
        armorTable.SetActive(false);
        pistolTable.SetActive(true);
        smgTable.SetActive(false);
        rifleTable.SetActive(false);
        sniperTable.SetActive(false);

        pistolModels.SetActive(true);
        smgModels.SetActive(false);
        rifleModels.SetActive(false);
        sniperModels.SetActive(false);

        SilahUpgradeBuyControl();
    }

    /// <summary>
    /// primaryBolumu is set before the refresh so the equip button is compared with EquipPrimary.
    /// </summary>
    public void SmgPanel()
    {
        UIToggleSMG();
        primaryBolumu = true;

        gunStatButtons.SetActive(true);
        armorStatButtons.SetActive(false);
        SoundController.Static.PlayClickSound();
        armorTable.SetActive(false);
        pistolTable.SetActive(false);
        smgTable.SetActive(true);
        rifleTable.SetActive(false);
        sniperTable.SetActive(false);

        pistolModels.SetActive(false);
        smgModels.SetActive(true);
        rifleModels.SetActive(false);
        sniperModels.SetActive(false);

        SilahUpgradeBuyControl();
    }

    /// <summary>
    /// Same pattern as SmgPanel for the rifle toggles, table and models.
    /// </summary>
    public void RiflePanel()
    {
        UIToggleRIFLE();

        primaryBolumu = true;
        gunStatButtons.SetActive(true);
        armorStatButtons.SetActive(false);
        SoundController.Static.PlayClickSound();
        armorTable.SetActive(false);
        pistolTable.SetActive(false);
        smgTable.SetActive(false);
        rifleTable.SetActive(true);
        sniperTable.SetActive(false);

        pistolModels.SetActive(false);
        smgModels.SetActive(false);
        rifleModels.SetActive(true);
        sniperModels.SetActive(false);

        SilahUpgradeBuyControl();
    }

    /// <summary>
    /// Same pattern as SmgPanel for the sniper toggles, table and models.
    /// </summary>
    public void SniperPanel()
    {
        UIToggleSNIPER();

        primaryBolumu = true;
        gunStatButtons.SetActive(true);
        armorStatButtons.SetActive(false);
        SoundController.Static.PlayClickSound();
        armorTable.SetActive(false);
        pistolTable.SetActive(false);
        smgTable.SetActive(false);
        rifleTable.SetActive(false);
        sniperTable.SetActive(true);

        pistolModels.SetActive(false);
        smgModels.SetActive(false);
        rifleModels.SetActive(false);
        sniperModels.SetActive(true);

        SilahUpgradeBuyControl();
    }

    /// <summary>
    /// Each selector sets a fixed gun index and category position, shows only the matching model
    /// and refreshes; this one picks pistol position 0, gun index 0.
    /// </summary>
    public void Glock()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();

        gunIndex = 0;

        pistolIndex = 0;

        for (int i = 0; i < pistols.Length; i++)
        {
            if (i == pistolIndex)
            {

                pistols[i].SetActive(true);
            }
            else
                pistols[i].SetActive(false);

        }

        // Pistol selectors also save their position under "YedekSilah"; the primary selectors do
        // not.
        PlayerPrefs.SetInt("YedekSilah", 0);

        GunUpgradeReset();
    }

    public void USP()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Pistol position 1 is gun index 1; for pistols both numbers match.
        gunIndex = 1;
        pistolIndex = 1;

        for (int i = 0; i < pistols.Length; i++)
        {
            if (i == pistolIndex)
            {

                pistols[i].SetActive(true);
            }
            else
                pistols[i].SetActive(false);
        }
        PlayerPrefs.SetInt("YedekSilah", 1);
        GunUpgradeReset();
    }

    public void P228()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Pistol position 2, gun index 2.
        gunIndex = 2;

        pistolIndex = 2;

        for (int i = 0; i < pistols.Length; i++)
        {
            if (i == pistolIndex)
            {

                pistols[i].SetActive(true);
            }
            else
                pistols[i].SetActive(false);
        }

        PlayerPrefs.SetInt("YedekSilah", 2);
        GunUpgradeReset();
    }

    public void DesertEagle()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Pistol position 3, gun index 3.
        gunIndex = 3;

        pistolIndex = 3;

        for (int i = 0; i < pistols.Length; i++)
        {
            if (i == pistolIndex)
            {

                pistols[i].SetActive(true);
            }
            else
                pistols[i].SetActive(false);
        }
        PlayerPrefs.SetInt("YedekSilah", 3);

        GunUpgradeReset();
    }

    public void Five_Seven()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Pistol position 4 is gun index 4, the last index treated as a secondary.
        gunIndex = 4;
        pistolIndex = 4;
        for (int i = 0; i < pistols.Length; i++)
        {
            if (i == pistolIndex)
            {

                pistols[i].SetActive(true);
            }
            else
                pistols[i].SetActive(false);
        }
        PlayerPrefs.SetInt("YedekSilah", 4);

        GunUpgradeReset();
    }

    public void Mac10()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Smg position 0 is gun index 5, the first primary and the first rent key suffix 0.
        gunIndex = 5;
        smgIndex = 0;

        for (int i = 0; i < smgs.Length; i++)
        {
            if (i == smgIndex)
            {
                smgs[i].SetActive(true);
            }
            else
                smgs[i].SetActive(false);

        }

        GunUpgradeReset();
    }

    public void TMP()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Smg position 1, gun index 6.
        gunIndex = 6;
        smgIndex = 1;
        for (int i = 0; i < smgs.Length; i++)
        {
            if (i == smgIndex)
            {

                smgs[i].SetActive(true);
            }
            else
                smgs[i].SetActive(false);


        }
        GunUpgradeReset();
    }

    public void MP5()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Smg position 2, gun index 7.
        gunIndex = 7;
        smgIndex = 2;


        for (int i = 0; i < smgs.Length; i++)
        {
            if (i == smgIndex)
            {

                smgs[i].SetActive(true);
            }
            else
                smgs[i].SetActive(false);

        }
        GunUpgradeReset();
    }

    public void UMP()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Smg position 3, gun index 8.
        gunIndex = 8;
        smgIndex = 3;

        for (int i = 0; i < smgs.Length; i++)
        {
            if (i == smgIndex)
            {
                smgs[i].SetActive(true);
            }
            else
                smgs[i].SetActive(false);
        }
        GunUpgradeReset();
    }

    public void P90()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Smg position 4, gun index 9.
        gunIndex = 9;
        smgIndex = 4;

        for (int i = 0; i < smgs.Length; i++)
        {
            if (i == smgIndex)
            {

                smgs[i].SetActive(true);
            }
            else
                smgs[i].SetActive(false);


        }
        GunUpgradeReset();
    }

    //Rifle
    public void Famas()
    {
        // Rifle position 0 is gun index 10, matching the +10 offset in UIToggleRIFLE.
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        gunIndex = 10;
        rifleIndex = 0;

        for (int i = 0; i < rifles.Length; i++)
        {
            if (i == rifleIndex)
            {
                rifles[i].SetActive(true);
            }
            else
                rifles[i].SetActive(false);


        }

        GunUpgradeReset();
    }

    public void Galil()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Rifle position 1, gun index 11.
        gunIndex = 11;
        rifleIndex = 1;

        for (int i = 0; i < rifles.Length; i++)
        {
            if (i == rifleIndex)
            {
                rifles[i].SetActive(true);
            }
            else
                rifles[i].SetActive(false);


        }
        GunUpgradeReset();
    }

    public void AK47()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Rifle position 2, gun index 12.
        gunIndex = 12;
        rifleIndex = 2;

        for (int i = 0; i < rifles.Length; i++)
        {
            if (i == rifleIndex)
            {
                rifles[i].SetActive(true);
            }
            else
                rifles[i].SetActive(false);


        }
        GunUpgradeReset();
    }

    public void m4A1()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Rifle position 3, gun index 13.
        gunIndex = 13;
        rifleIndex = 3;

        for (int i = 0; i < rifles.Length; i++)
        {
            if (i == rifleIndex)
            {


                rifles[i].SetActive(true);
            }
            else
                rifles[i].SetActive(false);


        }
        GunUpgradeReset();
    }

    public void SG552()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Rifle position 4, gun index 14.
        gunIndex = 14;
        rifleIndex = 4;

        for (int i = 0; i < rifles.Length; i++)
        {
            if (i == rifleIndex)
            {
                rifles[i].SetActive(true);
            }
            else
                rifles[i].SetActive(false);


        }
        GunUpgradeReset();
    }

    public void AUG()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Rifle position 5, gun index 15.
        gunIndex = 15;
        rifleIndex = 5;

        for (int i = 0; i < rifles.Length; i++)
        {
            if (i == rifleIndex)
            {
                rifles[i].SetActive(true);
            }
            else
                rifles[i].SetActive(false);


        }
        GunUpgradeReset();
    }

    public void M249()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Rifle position 6 is gun index 16, the last rifle.
        gunIndex = 16;
        rifleIndex = 6;

        for (int i = 0; i < rifles.Length; i++)
        {
            if (i == rifleIndex)
            {

                rifles[i].SetActive(true);
            }
            else
                rifles[i].SetActive(false);

        }
        GunUpgradeReset();
    }

    //Sniper

    public void Scout()
    {
        // Sniper position 0 is gun index 17, matching the +17 offset in UIToggleSNIPER.
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        gunIndex = 17;
        sniperIndex = 0;
        for (int i = 0; i < snipers.Length; i++)
        {
            if (i == sniperIndex)
            {

                snipers[i].SetActive(true);
            }
            else
                snipers[i].SetActive(false);


        }
        GunUpgradeReset();
    }

    public void G3()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Sniper position 1, gun index 18.
        gunIndex = 18;
        sniperIndex = 1;
        for (int i = 0; i < snipers.Length; i++)
        {
            if (i == sniperIndex)
            {

                snipers[i].SetActive(true);
            }
            else
                snipers[i].SetActive(false);


        }
        GunUpgradeReset();
    }

    public void SG550()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Sniper position 2, gun index 19.
        gunIndex = 19;
        sniperIndex = 2;
        for (int i = 0; i < snipers.Length; i++)
        {
            if (i == sniperIndex)
            {

                snipers[i].SetActive(true);
            }
            else
                snipers[i].SetActive(false);


        }
        GunUpgradeReset();
    }
    public void AWP()
    {
        equipBildirimGo.SetActive(false);
        SoundController.Static.PlayClickSound();
        // Sniper position 3 is gun index 20, the highest index a selector sets, so weaopanStats
        // and gunPrices need at least 21 entries.
        gunIndex = 20;
        sniperIndex = 3;
        for (int i = 0; i < snipers.Length; i++)
        {
            if (i == sniperIndex)
            {

                snipers[i].SetActive(true);
            }
            else
                snipers[i].SetActive(false);
        }
        GunUpgradeReset();
    }
}
