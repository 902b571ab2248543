/*
 * Runs the in-match NGUI interface of a Photon multiplayer shooter and its single-player mode:
 * HUD, scoreboards, round rewards, rank stars, XP bars, tutorial steps, respawn countdowns and
 * video-based offers. Start reads mode flags from PlayerPrefs, finds the RoomController, and
 * starts coroutines that restart themselves every 0.1 to 1 second to poll RoomController,
 * GameSettings and QuestController and redraw widgets. When UIRESET sees a finished round it sets
 * victoryState and calls SonucAnnouncer once. SkipScoreBoard then builds the reward table, and the
 * ZorunluSpawn and ZorunluSpawnSkip countdowns lead through the native screen back to
 * SpawnPlayerNGUI_REPLAY. PlayerPrefs holds coins, XP, level, rank, rentals and settings, while
 * Photon player custom properties carry HP, armor and gun data. Coroutine handles are stopped only
 * after checking their running flags.
 */
using UnityEngine.Purchasing;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class NGUI_Control : MonoBehaviour {

    [Header("-Rent Weapons-")]
    public GameObject rentOfferGo;
    public GameObject[] weaponIconsForRent;
    /// <summary>
    /// Index drawn by ChooseWeaponToRent and read later by GiveWeapon. It must not change between
    /// showing the offer and granting it, or PlayerPrefs receives a different weapon than the one
    /// whose icon was shown.
    /// </summary>
    private int rentWeaponRandom;
    private int equippedPrimaryIndex;
    /// <summary>
    /// Indexed by the saved "EquipPrimary" value in SkillUpdate, so it needs an entry for every
    /// index GiveWeapon can store (8 to 20) as well as the default 5.
    /// </summary>
    public WeaponStats[] weaopanStats;
    public UILabel weaponNameToRent;

    [Header("-In Game-")]
    public GameObject scoreGO;


    [Header("-RANK-")]
    private bool rankedGame;
    public UIGrid rankGrid;
    public GameObject gidenStar;
    public GameObject rankGO;
    public string[] rankNames;
    public UILabel rankText;
    /// <summary>
    /// Tier index 0 to 25, loaded from "RankType" in StartRankSystem and changed by RankYukselt and
    /// RankDusur.
    /// </summary>
    private int rankType;
    private int rankStar;
    public GameObject[] rankStars;
    public GameObject[] rankStarsParticles;
    /// <summary>
    /// Star count the current tier needs: 3, 4 or 5 depending on the rankType band. Going above it
    /// in RankYukselt moves up a tier.
    /// </summary>
    private int istenenRankStar;
    public GameObject rankUP;
    public GameObject rankDOWN;
    public GameObject[] rankIconlari;

    [Header("-SETTINGS-")]
    public UISlider musicSlader;
    public UISlider soundSlader;
    public UISlider sensitivitySlader;
    public AudioSource musicSource;
    private float sound_value;
    private float music_value;
    private float sensitivity_value;
    public GameObject settingsEkrani;
    public Image[] crosshairs;
    private int crossColor;

    [Header("-COIN UI-")]
    public UILabel coinPopUpLabel;
    public TweenAlpha coinPopUpLabelAlphaTween;
    public TweenPosition coinPopUpLabelPositionTween;

    [Header("-Player HP BAR-")]
    public GameObject energyBarGo;
    /// <summary>
    /// Seconds left before EnergyBarUpdate hides the energy bar; EnergyBarAc sets it back to 2.
    /// </summary>
    private float energyBarSayac = 2;
    public EnergyBar energyBarScript;
    public EnergyBar armorBarScript;
    public EnergyBarToolkit.EnergyBarFollowObject EnergyBarFollowObjectScript;

    [Header("-ScoreBoard-")]
    public GameObject PanelTDMscoreboard;
    public GameObject scoreboardBack_Ingame;
    public GameObject victoryGO;
    public GameObject defeatGO;
    public GameObject drawGO;
    public Camera particleCamera;
    public GameObject[] playerFlags_A;
    public GameObject[] playerFlags_B;
    public GameObject mvp_A;
    public GameObject mvp_B;
    public GameObject spawnButtonTDMscoreboard;
    /// <summary>
    /// Base term of the level size playerLevel * xpArtis + originXp. With xpArtis 20, level 1 needs
    /// 60 XP and level 3 needs 100.
    /// </summary>
    private int originXp = 40;

    [Header("-SinglePlayer-")]
    public GameObject continueToMenu;
    public UIButton nextToNativeButton;
    public GameObject[] toDo;
    public GameObject[] singleStarParticles;
    public GameObject singleplayerStart;
    public GameObject singleplayerEnd;
    public GameObject singleplayerParent;
    private bool singleModeActive;
    public GameObject getWeaponButton;
    private int getWeaponID;
    public GameObject checkpointAnswer;
    public GameObject checkpointWithVideo;
    private int checkpointID;
    public GameObject moneyBagVideoButton;
    public GameObject healthKitButton;
    public UISlider levelSliderSingle;
    public UILabel lvlUpLabelSingle;
    public TweenAlpha lvlUpLabelAlphaTweenSingle;
    public TweenScale lvlLabelScaleTweenSingle;
    public UILabel expLevelSingle;
    public UILabel playerLevelTextSingle;

    [Header("-RESULT-")]
    public GameObject result_SpawnButton;

    public GameObject PanelTDMresualt;
    public UISlider levelSlider;
    public UILabel lvlUpLabel;
    public TweenAlpha lvlUpLabelAlphaTween;
    public TweenScale lvlLabelScaleTween;
    public UILabel expLevel;
    public UILabel playerLevelText;
    /// <summary>
    /// Stored XP inside the current level before this match's gain is applied.
    /// </summary>
    private float gelenXp;
    private int playerLevel;
    /// <summary>
    /// Per-level increase in the XP needed, set in the inspector.
    /// </summary>
    public int xpArtis;
    private float sliderValue;
    private float maxlvlEXP;
    private bool xScaleSifirla;
    /// <summary>
    /// Makes the first pass of a level-bar coroutine wait one second and start the icon tween. It
    /// is cleared after that pass, so the recursive passes skip the delay.
    /// </summary>
    private bool resetBar = true;
    /// <summary>
    /// Animated value and target value of the XP bar. The bar coroutines lerp baslangic toward
    /// bitis and stop when the two are equal.
    /// </summary>
    private float baslangic;
    private float bitis;
    /// <summary>
    /// Lerp factor built from Time.deltaTime on each pass. Mathf.Lerp clamps it at 1, so once it
    /// reaches 1 baslangic lands exactly on bitis and the animation ends.
    /// </summary>
    private float timer;
    public GameObject expEffect;

    [Header("-Native Ekrani-")]
    public GameObject nativeEkrani;
    public GameObject nativeSliderGO;
    public UISlider nativeSlider;
    private float sliderTimer;
    public GameObject native_SpawnButton;
    public UILabel respawnTimeText_Native;
    /// <summary>
    /// Handle for the NativeSlider coroutine. SpawnPlayerNGUI_REPLAY stops it while
    /// nativeCoroutineActive is true.
    /// </summary>
    private Coroutine _NativeSlider;
    private bool nativeCoroutineActive;
    /// <summary>
    /// True while the ZorunluSpawn countdown runs. Each StopCoroutine(_zorunluSpawn) except the one
    /// in SpawnPlayerNGUI is guarded by it.
    /// </summary>
    private bool zorunluSpawnAktif;

    [Header("-Tutor-")]
    public GameObject tutorEndedText;
    public GameObject tutorGO;
    public GameObject moveButton;
    public GameObject rotateButton;
    public GameObject fireTutorInfo;
    public GameObject reloadTutorInfo;
    public GameObject aimTutorInfo;
    public GameObject changeTutorInfo;
    public GameObject healthTutorInfo;
    public GameObject reloadTutorFinger;
    public GameObject aimTutorFinger;
    public GameObject changeTutorFinger;
    public GameObject healthTutorFinger;
    public GameObject fireButtonGO;
    public GameObject reloadButtonGO;
    public GameObject aimButtonGO;
    public GameObject changeButtonGO;
    public GameObject healthButtonGO;
    public bool tutorActive;
    /// <summary>
    /// Each tutorial step flag starts true, so the matching button handler does nothing until that
    /// step's prompt coroutine sets the flag to false.
    /// </summary>
    private bool fireTutorEnded = true;
    private bool reloadTutorEnded = true;
    private bool aimTutorEnded = true;
    private bool changeTutorEnded = true;
    private bool healthTutorEnded = true;

    [Header("-CHAT-")]
    public GameObject chatInputGO;
    public UILabel inputTextChat;
    public UILabel[] chatMessages;
    public UIInput uiInputChat;
    /// <summary>
    /// Scratch buffer that ChatUpdate reuses to build "name: text" lines.
    /// </summary>
    private string composeText = string.Empty;

    [Header("-KILL CAM-")]
    public GameObject killCamGO;
    public UILabel killerName;
    public int gunID;
    public UILabel gunName;
    public UILabel gunLevel;
    public UILabel armorLevel;
    public GameObject[] killCamGuns;
    public string[] gunNames;
    public UISlider damageSlider;
    public UISlider enemyHealthSlider;
    public UILabel enemyHealth_Text;
    public UISlider enemyArmorSlider;
    public UILabel enemyArmor_Text;
    public UILabel damageText;

    [Header("-Player HP/ARMOR-")]
    public GameObject playerHealthArmorGO;
    public UISlider hpSlider;
    /// <summary>
    /// Armor cap for the vampire and regeneration coroutines. Start replaces the default 150 with
    /// the "ArmorValue" pref.
    /// </summary>
    private int maxArmor = 150;
    public UISlider armorSlider;
    public UILabel armorText;
    public GameObject questCompletedGO;
    public GameObject hpEffect;
    public TweenAlpha hpEffectTweenAlpha;
    public GameObject hpVampireEffect;
    public TweenAlpha hpVampireTweenAlpha;
    public GameObject armorVampireEffect;
    public TweenAlpha armorVampireTweenAlpha;
    public GameObject canDoldurEffect;
    public GameObject armorRegeneretionEffect;

    public UILabel[] hudTexts;
    public TweenPosition[] hudTextTweenPos;
    public TweenAlpha[] hudTextTweenAlpha;
    public TweenScale[] hudTextTweenScale;
    /// <summary>
    /// Next slot in the pooled floating damage labels. Hud_Text_Goster wraps it to 0 when it
    /// reaches the pool length.
    /// </summary>
    private int hudExtra;

    public GameObject QuestlerGO;
    public TweenScale questTween;
    public GameObject questIcon_Aktif;
    public GameObject questIcon_Pasif;
    public UISlider questSlider_0;
    public UISlider questSlider_1;
    public UISlider questSlider_2;
    public UILabel questLabelSlider_0;
    public UILabel questLabelSlider_1;
    public UILabel questLabelSlider_2;
    public UILabel questLabelTitle_0;
    public UILabel questLabelTitle_1;
    public UILabel questLabelTitle_2;
    public GameObject sniperScope;
    public UISlider fireSlider;
    public GameObject aimHitGO;
    public GameObject screenShotGo;
    public GameObject facebookShareItems;

    public GameObject doubleButton;
    public UILabel toplamRewardText;
    public UILabel toplamXPText;
    public UILabel X2totalCoinText;
    public UILabel X2totalXPText;
    public UILabel kill_sayisi;
    public UILabel kill_reward;
    public UILabel double_sayisi;
    public UILabel double_reward;
    public UILabel triple_sayisi;
    public UILabel triple_reward;
    public UILabel quadro_sayisi;
    public UILabel quadro_reward;
    public UILabel penta_sayisi;
    public UILabel penta_reward;
    public UILabel headshot_sayisi;
    public UILabel headshot_reward;
    public UILabel victory_reward;
    public UILabel random_reward;
    private bool randomMode;
    /// <summary>
    /// Round outcome set by UIRESET: 1 win, 2 loss, 3 draw. SonucAnnouncer and RewardTabloHazirla
    /// read it.
    /// </summary>
    private int victoryState;
    /// <summary>
    /// Coins gathered for the reward table: the win bonus plus kill rewards. It is zeroed at the
    /// end of RewardTabloHazirla.
    /// </summary>
    private int toplananCoin;
    /// <summary>
    /// Copies of the last reward totals, kept for DoubleOdul after the working totals are cleared.
    /// </summary>
    private int toplananCoinDouble;
    private int toplananXpDouble;
    public UILabel healthKalanLabel;
    public GameObject healthAlarm;
    /// <summary>
    /// Remaining health kits. CanVer decreases it, and CanVerStart hides the health button when it
    /// drops below 1.
    /// </summary>
    public int toplamCanKutusu;
    public GameObject spawnButtonInGame;
    public GameObject spawnButtonDM;
    public UILabel kazanilanSpinText;
    public GameObject rewardEkrani;
    public GameObject coinTotalGO;
    public UILabel toplamCoinText;
    public GameObject coinGidenSpinGo;
    public GameObject coinGidenGo;
    public GameObject xpGidenGo;
    public GameObject doubleCoinGidenGo;
    public GameObject doubleXpGidenGo;
    public UISprite odulEffectSprite;

    public UlkeInfo ulkeInfo;
    public GameObject teamASprite;
    public GameObject teamBSprite;
    public GameObject teamASpriteInGame;
    public GameObject teamBSpriteScoreInGame;
    public UILabel teamAtext;
    public UILabel teamBtext;


    private int ulkeInt;
    private int rakipUlkeInt;

    public bool botlu;

    public UILabel[] actionReportsNGUI;
    public UILabel[] vuranNGUI;
    public UILabel[] vurulanNGUI;
    public GameObject[] kullanilanSilahNGUI0;
    public GameObject[] kullanilanSilahNGUI1;
    public GameObject[] kullanilanSilahNGUI2;
    public GameObject[] kullanilanSilahNGUI3;
    public GameObject[] kullanilanSilahNGUI4;
    public GameObject[] reportBG;

    public UILabel respawnTimeText_first;
    public UILabel respawnTimeText;
    public UILabel respawnTimeTextDeathInGame;
    public UILabel respawnTimeText_TDM_End;
    public UILabel respawnTimeText_Result;

    public GameObject butonlar;
    public GameObject butonlarEnd;
    public GameObject xpBarGO;
    public UILabel hpText;
    public UILabel cashText;
    public UILabel WeaponAndAmmoText;
    public UISprite fireButton;
    public UISprite aimButton;
    public UISprite reloadButton;
    public UISprite weaponButton;
    public UISprite healthButton;
    public UISprite jumpButton;

    public GameObject rootOfAnchors;

    public UILabel scoreLabel_A;
    public UILabel scoreLabel_B;
    public UILabel timeLabel;

    private bool kanEffectEkranAktif;
    public GameObject kanEffectEkranGo;
    public TweenAlpha kanEffectEkran_TweenAlpha;

    public GameObject comboKillGO;
    public GameObject comboKill_double;
    public GameObject comboKill_triple;
    public GameObject comboKill_quad;
    public GameObject comboKill_penta;
    public GameObject comboKill_Mega;
    public GameObject comboKill_Moster;
    public GameObject comboKill_Ultra;
    public GameObject comboKill_HolyShit;
    public GameObject comboKill_Headshot;
    public UILabel combotext;
    public UILabel comboKillSayisitext;

    public RoomController rc;
    public GameObject PanelTDM;
    public GameObject scoreboardPanelFFA;
    private bool ghostMode;
    private int playerTeam;
    public TweenScale tdmScoreboard_TweenScale;
    public TweenScale tdmResult_TweenScale;

    public GameObject canvasObje;
    public MultiplayerChat multiplayerChatScript;
    public GameObject inGamePanel;

    private bool quickPlayMode;

    /// <summary>
    /// Static gate that lets RewardTabloHazirla pay only once. OdulVerEfect clears it at least 15.5
    /// s after the payout, and Start clears it when the scene loads.
    /// </summary>
    public static bool coinVerdi;
    /// <summary>
    /// XP collected in the match. The bar methods load it from the "ToplananEXP" pref, and it is
    /// cleared after the payout.
    /// </summary>
    public static int toplananXp;

    /// <summary>
    /// Singleton reference set in Start; other scripts reach this component through it.
    /// </summary>
    public static NGUI_Control Static = null;

    private float playerXP;
    private int toplamCoin;

    /// <summary>
    /// When true, UIRESET hides the end-of-round panels and skips the result logic.
    /// </summary>
    public static bool odulKazandiMi = false;

    private bool zamanDoluyor;

    /// <summary>
    /// One-shot gate for SonucAnnouncer. It is cleared after announcing so the 0.1 s UIRESET loop
    /// does not announce again, and NativeSlider sets it again.
    /// </summary>
    public bool sonucAnnouncerAktif = true;

    /// <summary>
    /// Coroutine handles are kept as IEnumerator so the same instance can be passed to
    /// StopCoroutine. The flags zorunluSpawnAktif and skip say whether each one is running.
    /// </summary>
    private IEnumerator _zorunluSpawn;
    private IEnumerator _zorunluSpawnSkip;
    private IEnumerator _SkipBoard;
    private bool skip = false;
    /// <summary>
    /// Seconds remaining, shown by ZorunluSpawn and ZorunluSpawnSkip respectively.
    /// </summary>
    private int spawnTime;
    private int spawnTimeSkip;

    public bool vampireMode;

    /// <summary>
    /// Scratch copies of the Photon "PlayerHP" and "PlayerArmor" properties. Several coroutines
    /// overwrite them, so each value is valid only right after its read from CustomProperties.
    /// </summary>
    private int HP;
    private int ARMOR;

    public bool criticalChanceModeActive;
    public bool criticalBulletActive;

    public bool headHunterSkillActive;
    public bool armorHitSkillActive;
    private bool armorRegenenerationAktif;
    private bool healGenerationAktif;

    private int mapIndex;
    /// <summary>
    /// Team chosen by TeamA (1) or TeamB (2). In ghost mode it is used instead of the "Team"
    /// property when spawning.
    /// </summary>
    int ghostPlayerTeamInt;

    #region QUEST
    private float questSliderValue_0;
    private float questSliderValue_1;
    private float questSliderValue_2;
    private bool questTitleBelirle;
    #endregion

    /// <summary>
    /// Win, loss and draw counters that SonucAnnouncer reads from PlayerPrefs, increments and
    /// writes back.
    /// </summary>
    private int totalWin;
    private int totalLose;
    private int totalDraw;

    /// <summary>
    /// Reads mode flags, connects to the RoomController and starts the polling coroutines. The
    /// object "_RoomController(Clone)" must already exist, or both Find calls return null and
    /// GetComponent throws.
    /// </summary>
    private void Start() {

        rankedGame = PlayerPrefs.GetInt("Ranked", 0) == 1 ? true : false;
        // Single-player hides the score display and the TDM scoreboard and shows the single-player
        // panel. Both branches stop the single-player background music.
        singleModeActive = PlayerPrefs.GetInt("SingleMode", 0) == 1 ? true : false;
        if (singleModeActive) {
            scoreGO.SetActive(false);
            SoundController.Static.BackgroundMusic_Singleplayer(false);
            PanelTDMscoreboard.SetActive(false);
            singleplayerParent.SetActive(true);
        } else {
            SoundController.Static.BackgroundMusic_Singleplayer(false);
            PanelTDMscoreboard.SetActive(true);
            singleplayerParent.SetActive(false);
        }

        // Static fields survive scene loads, so the payout gate and the collected XP are reset
        // here for the new match.
        coinVerdi = false;
        // Set before the coroutines start, so code they reach through Static finds this instance.
        NGUI_Control.Static = this;
        PlayerPrefs.SetInt("ToplananEXP", 0);
        rc = GameObject.Find("_RoomController(Clone)").GetComponent<RoomController>();
        multiplayerChatScript = GameObject.Find("_RoomController(Clone)").GetComponent<MultiplayerChat>();
        ghostMode = PlayerPrefs.GetInt("ghostMode", 0) == 0 ? false : true;
        Debug.Log("ghostMode: " + ghostMode);
        // A missing key defaults to 1, so quick play mode is on unless it was saved as off.
        quickPlayMode = PlayerPrefs.GetInt("QuickPlayMode", 1) == 1 ? true : false;

        teamASpriteInGame.SetActive(false);
        teamBSpriteScoreInGame.SetActive(false);

        toplamCoin = PlayerPrefs.GetInt("TotalCoin", 0);
        toplamCoinText.text = "" + toplamCoin;
        kazanilanSpinText.text = "";

        // Spawn buttons stay hidden until SpawnButtonlariniAc or SpawnButtonlariniAcZorunlu opens
        // them.
        SpawnButtonlariniKapat();
        StartCoroutine(ZamanKontrol());

        mapIndex = SceneManager.GetActiveScene().buildIndex;

        // A "Tutor" pref of 0 means the tutorial has not been completed; TutorEnd writes 1.
        tutorActive = PlayerPrefs.GetInt("Tutor", 0) == 0 ? true : false;

        // During the tutorial the action buttons start hidden and the tutorial coroutines reveal
        // them one at a time. Otherwise KontrolLoad restores their saved positions.
        if (tutorActive) {
            tutorGO.SetActive(true);
            fireButtonGO.SetActive(false);
            reloadButtonGO.SetActive(false);
            aimButtonGO.SetActive(false);
            changeButtonGO.SetActive(false);
            healthButtonGO.SetActive(false);
            Debug.Log("Tutor");
        } else {
            KontrolLoad();
            tutorGO.SetActive(false);
        }
        // Loaded before any vampire or regeneration coroutine can read the armor cap.
        maxArmor = PlayerPrefs.GetInt("ArmorValue", 150);
        StartCoroutine(QuestUpdate());
        StartCoroutine(UIRESET());
        StartCoroutine(ActionUpdate());
        StartCoroutine(ChatUpdate());
        SettingLoad();
        StartCoroutine(EnergyBarUpdate());
        rankGO.SetActive(false);
    }

    /// <summary>
    /// Sends a Unity Analytics custom event "LevelFinished" with the level number.
    /// </summary>
    private void AnalyticLevelReport(int level) {
        
        Analytics.CustomEvent("LevelFinished", new Dictionary<string, object> {
            { "Level", level }
        });
    }

    /// <summary>
    /// Picks a random rental weapon, shows only its icon and sets its label. The offer is shown
    /// only when UnityAds.Static.gostermeyeHazir is true outside single-player. The label switch
    /// covers indices 0 to 11, so a longer icon array would leave the previous label for extra
    /// picks.
    /// </summary>
    private void ChooseWeaponToRent() {
        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Length-1.
        rentWeaponRandom = Random.Range(0, weaponIconsForRent.Length);
        for (int i = 0; i < weaponIconsForRent.Length; i++) {
            if (rentWeaponRandom == i) {
                weaponIconsForRent[i].SetActive(true);
            } else {
                weaponIconsForRent[i].SetActive(false);
            }
        }

        if (UnityAds.Static.gostermeyeHazir && !singleModeActive) {
            rentOfferGo.SetActive(true);
        } else {
            rentOfferGo.SetActive(false);
        }

        switch (rentWeaponRandom) {
            case 0:
            weaponNameToRent.text = "UMP";
            break;
            case 1:
            weaponNameToRent.text = "P90";
            break;
            case 2:
            weaponNameToRent.text = "FAMAS";
            break;
            case 3:
            weaponNameToRent.text = "GALIL";
            break;
            case 4:
            weaponNameToRent.text = "AK 47";
            break;
            case 5:
            weaponNameToRent.text = "M4A1";
            break;
            case 6:
            weaponNameToRent.text = "SG 552";
            break;
            case 7:
            weaponNameToRent.text = "AUG";
            break;
            case 8:
            weaponNameToRent.text = "M249";
            break;
            case 9:
            weaponNameToRent.text = "G3";
            break;
            case 10:
            weaponNameToRent.text = "SG 550";
            break;
            case 11:
            weaponNameToRent.text = "AWP";
            break;
        }
    }

    /// <summary>
    /// When other players are present, passes the master-client role to the next player before
    /// starting the rental video. A failed hand-over is only logged, and the video still starts.
    /// </summary>
    public void RentWeapon() {
        if (PhotonNetwork.isMasterClient && PhotonNetwork.playerList.Length > 1) {
            try {
                PhotonNetwork.SetMasterClient(PhotonNetwork.player.GetNext());
                Debug.Log("Master Degisti");
            } catch {
                Debug.LogError("Master Degistiremedi");
            }
        }
        rentOfferGo.SetActive(false);
        UnityAds.Static.VideoReklami_RentInGame();
        SoundController.Static.PlayClickSound();
    }

    /// <summary>
    /// Grants the offered weapon after the rental video. Each case stores a slot in "AnaSilah", a
    /// counter in "SilahKiralandi" plus that slot, and an index in "EquipPrimary". SkillUpdate then
    /// copies that weapon's skill flags into prefs.
    /// </summary>
    public void GiveWeapon() {

        switch (rentWeaponRandom) {
            case 0:
            PlayerPrefs.SetInt("AnaSilah", 3);
            // The stored counter (3 for the first two choices, 2 for the rest) drops by one in
            // each RewardTabloHazirla payout while it is non-zero.
            PlayerPrefs.SetInt("SilahKiralandi" + (3), 3);
            PlayerPrefs.SetInt("EquipPrimary", 8);
            weaponNameToRent.text = "UMP";
            break;
            case 1:
            PlayerPrefs.SetInt("AnaSilah", 4);
            PlayerPrefs.SetInt("SilahKiralandi" + (4), 3);
            PlayerPrefs.SetInt("EquipPrimary", 9);
            weaponNameToRent.text = "P90";
            break;
            case 2:
            PlayerPrefs.SetInt("AnaSilah", 5);
            PlayerPrefs.SetInt("SilahKiralandi" + (5), 2);
            PlayerPrefs.SetInt("EquipPrimary", 10);
            weaponNameToRent.text = "FAMAS";
            break;
            case 3:
            PlayerPrefs.SetInt("AnaSilah", 6);
            PlayerPrefs.SetInt("SilahKiralandi" + (6), 2);
            PlayerPrefs.SetInt("EquipPrimary", 11);
            weaponNameToRent.text = "GALIL";
            break;
            case 4:
            PlayerPrefs.SetInt("AnaSilah", 7);
            PlayerPrefs.SetInt("SilahKiralandi" + (7), 2);
            PlayerPrefs.SetInt("EquipPrimary", 12);
            weaponNameToRent.text = "AK 47";
            break;
            case 5:
            PlayerPrefs.SetInt("AnaSilah", 8);
            PlayerPrefs.SetInt("SilahKiralandi" + (8), 2);
            PlayerPrefs.SetInt("EquipPrimary", 13);
            weaponNameToRent.text = "M4A1";
            break;
            case 6:
            PlayerPrefs.SetInt("AnaSilah", 9);
            PlayerPrefs.SetInt("SilahKiralandi" + (9), 2);
            PlayerPrefs.SetInt("EquipPrimary", 14);
            weaponNameToRent.text = "SG 552";
            break;
            case 7:
            PlayerPrefs.SetInt("AnaSilah", 10);
            PlayerPrefs.SetInt("SilahKiralandi" + (10), 2);
            PlayerPrefs.SetInt("EquipPrimary", 15);
            weaponNameToRent.text = "AUG";
            break;
            case 8:
            PlayerPrefs.SetInt("AnaSilah", 11);
            PlayerPrefs.SetInt("SilahKiralandi" + (11), 2);
            PlayerPrefs.SetInt("EquipPrimary", 16);
            weaponNameToRent.text = "M249";
            break;
            case 9:
            PlayerPrefs.SetInt("AnaSilah", 13);
            PlayerPrefs.SetInt("SilahKiralandi" + (13), 2);
            PlayerPrefs.SetInt("EquipPrimary", 18);
            weaponNameToRent.text = "G3";
            break;
            case 10:
            PlayerPrefs.SetInt("AnaSilah", 14);
            PlayerPrefs.SetInt("SilahKiralandi" + (14), 2);
            PlayerPrefs.SetInt("EquipPrimary", 19);
            weaponNameToRent.text = "SG 550";
            break;
            case 11:
            PlayerPrefs.SetInt("AnaSilah", 15);
            PlayerPrefs.SetInt("SilahKiralandi" + (15), 2);
            PlayerPrefs.SetInt("EquipPrimary", 20);
            weaponNameToRent.text = "AWP";
            break;
        }

        SkillUpdate();
    }

    /// <summary>
    /// Copies the eleven skill booleans of the equipped primary's WeaponStats into PlayerPrefs as 1
    /// or 0. Every key is overwritten, so no flag from a previous weapon remains.
    /// </summary>
    private void SkillUpdate() {
        // Uses the default 5 when nothing was equipped. The index is not checked against the
        // length of weaopanStats.
        equippedPrimaryIndex = PlayerPrefs.GetInt("EquipPrimary", 5);

        if (weaopanStats[equippedPrimaryIndex].vampireHitSkill) {
            PlayerPrefs.SetInt("vampireHitSkill", 1);
            Debug.Log("vampireHitSkill aktif");
        } else {
            PlayerPrefs.SetInt("vampireHitSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].healthRegenerationSkill) {
            PlayerPrefs.SetInt("healthRegenerationSkill", 1);
            Debug.Log("healthRegenerationSkill aktif");
        } else {
            PlayerPrefs.SetInt("healthRegenerationSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].criticalStrikeChanceSkill) {
            PlayerPrefs.SetInt("criticalStrikeChanceSkill", 1);
            Debug.Log("criticalStrikeChanceSkill aktif");
        } else {
            PlayerPrefs.SetInt("criticalStrikeChanceSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].criticalBulletSkill) {
            PlayerPrefs.SetInt("criticalBulletSkill", 1);
            Debug.Log("criticalBulletSkill aktif");
        } else {
            PlayerPrefs.SetInt("criticalBulletSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].armorHitSkill) {
            PlayerPrefs.SetInt("armorHitSkill", 1);
            Debug.Log("armorHitSkill aktif");
        } else {
            PlayerPrefs.SetInt("armorHitSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].armorRegenenerationSkill) {
            PlayerPrefs.SetInt("armorRegenenerationSkill", 1);
            Debug.Log("armorRegenenerationSkill aktif");
        } else {
            PlayerPrefs.SetInt("armorRegenenerationSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].zoomSkill) {
            PlayerPrefs.SetInt("zoomSkill", 1);
            Debug.Log("zoomSkill aktif");
        } else {
            PlayerPrefs.SetInt("zoomSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].headHunterSkill) {
            PlayerPrefs.SetInt("headHunterSkill", 1);
            Debug.Log("headHunterSkill aktif");
        } else {
            PlayerPrefs.SetInt("headHunterSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].speedMoveSkill) {
            PlayerPrefs.SetInt("speedMoveSkill", 1);
            Debug.Log("speedMoveSkill aktif");
        } else {
            PlayerPrefs.SetInt("speedMoveSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].chargeShotSkill) {
            PlayerPrefs.SetInt("chargeShotSkill", 1);
            Debug.Log("chargeShotSkill aktif");
        } else {
            PlayerPrefs.SetInt("chargeShotSkill", 0);
        }

        if (weaopanStats[equippedPrimaryIndex].extraHeathKitSkill) {
            PlayerPrefs.SetInt("extraHeathKitSkill", 1);
            Debug.Log("extraHeathKitSkill aktif");
        } else {
            PlayerPrefs.SetInt("extraHeathKitSkill", 0);
        }
    }

    /// <summary>
    /// Starts the money-bag video and hides its button so it cannot be pressed again.
    /// </summary>
    public void MoneyBagVideoIzle() {
        UnityAds.Static.VideoReklami_MoneyBag();
        moneyBagVideoButton.SetActive(false);
    }

    /// <summary>
    /// Callback after the money-bag video: pays 200 coins through OdulVerOyunIci and hides the
    /// pooled money bag.
    /// </summary>
    public void MoneyBagVideoIzlendi() {
        SoundController.Static.PlayRegisterCash();
        moneyBagVideoButton.SetActive(false);
        OdulVerOyunIci(200);
        ProbsPoolManager.Instance.moneyBags.SetActive(false);
    }

    public void HealthVideoIzle() {
        UnityAds.Static.VideoReklami_HealthKit();
        healthKitButton.SetActive(false);
    }

    /// <summary>
    /// Callback after the health video: heals through CanVer just as a kit does, so it also
    /// decreases toplamCanKutusu.
    /// </summary>
    public void HealthVideoIzlendi() {
        healthKitButton.SetActive(false);
        CanVer();
        ProbsPoolManager.Instance.healthKit.SetActive(false);
    }

    /// <summary>
    /// Opens the checkpoint prompt for checkpoint ID. The video button is enabled only while
    /// UnityAds.Static.gostermeyeHazir is true.
    /// </summary>
    public void CheckpointAnswer(int ID) {
        checkpointAnswer.SetActive(true);
        checkpointID = ID;
        if (UnityAds.Static.gostermeyeHazir) {
            checkpointWithVideo.GetComponent<UIButton>().isEnabled = true;
        } else {
            checkpointWithVideo.GetComponent<UIButton>().isEnabled = false;
        }
    }
    public void CheckpointAnswerClose() {
        checkpointAnswer.SetActive(false);
        SoundController.Static.PlayClickSound();
    }
    /// <summary>
    /// Buys the checkpoint for 1000 coins and needs more than 999 stored. For example, 1500 becomes
    /// 500 and the checkpoint is applied, while 999 plays the negative sound and changes nothing.
    /// </summary>
    public void SaveCheckpointWithMoney() {
        toplamCoin = PlayerPrefs.GetInt("TotalCoin", 0);
        if (toplamCoin > 999) {
            toplamCoin = toplamCoin - 1000;
            toplamCoinText.text = "" + toplamCoin;
            PlayerPrefs.SetInt("TotalCoin", toplamCoin);
            SoundController.Static.PlayClickSound();
            CheckpointManager.Instance.ApplyNewCheckPoint(checkpointID);
            CheckpointAnswerClose();
        } else {
            SoundController.Static.PlayNegative();
        }
    }
    /// <summary>
    /// Starts the video and closes the prompt at once. The checkpoint is applied later by
    /// ApplyCheckpoint_UnityAds, using the stored checkpointID.
    /// </summary>
    public void SaveCheckpointWithVideo() {
        SoundController.Static.PlayClickSound();
        UnityAds.Static.VideoReklami_Checkpoint();
        CheckpointAnswerClose();
    }

    public void ApplyCheckpoint_UnityAds() {
        CheckpointManager.Instance.ApplyNewCheckPoint(checkpointID);
        CheckpointAnswerClose();
    }

    /// <summary>
    /// Shows or hides the pick-up button. The ID is stored only when showing, so GetWeapon uses the
    /// last ID that was shown.
    /// </summary>
    public void GetWeaponButton(bool show, int ID) {
        if (show) {
            getWeaponButton.SetActive(true);
            getWeaponID = ID;
        } else {
            getWeaponButton.SetActive(false);
        }
    }

    public void GetWeapon() {
        SoundController.Static.PlayClickSound();
        rc.ourPlayer.playerWeapons.GetWeaponOnTheFloor(getWeaponID);
    }

    public void SinglePlayer_Start() {
        SoundController.Static.PlayClickSound();
        PanelTDM.SetActive(false);
        inGamePanel.SetActive(true);
        canvasObje.SetActive(true);
    }

    /// <summary>
    /// Redraws the rank panel from the "RankType" and "RankStar" prefs. When degis is true it also
    /// starts the star animation: starEkle true adds a star, false removes one. Tiers 0–2 need 3
    /// stars (icon 0), 3–6 and 7–10 need 4 (icons 1, 2), and 11–15, 16–20 and 21–25 need 5 (icons
    /// 3–5). A rankType above 25 matches no band, which leaves the text empty and istenenRankStar
    /// at its old value.
    /// </summary>
    private void StartRankSystem(bool degis, bool starEkle) {
        rankUP.SetActive(false);
        rankDOWN.SetActive(false);
        rankGO.SetActive(true);
        rankText.text = "";
        rankType = PlayerPrefs.GetInt("RankType", 0);
        rankStar = PlayerPrefs.GetInt("RankStar", 0);
        Debug.Log("Simdiki : rankType/rankStar :" + rankType + "/" + rankStar);
        if (rankType < 3) {
            rankText.text = "" + rankNames[rankType];
            istenenRankStar = 3;
            RankIconUpdate(0);
        } else if (rankType < 7) {
            rankText.text = "" + rankNames[rankType];
            istenenRankStar = 4;
            RankIconUpdate(1);
        } else if (rankType < 11) {
            rankText.text = "" + rankNames[rankType];
            istenenRankStar = 4;
            RankIconUpdate(2);
        } else if (rankType < 16) {
            rankText.text = "" + rankNames[rankType];
            istenenRankStar = 5;
            RankIconUpdate(3);
        } else if (rankType < 21) {
            rankText.text = "" + rankNames[rankType];
            istenenRankStar = 5;
            RankIconUpdate(4);
        } else if (rankType < 26) {
            rankText.text = "" + rankNames[rankType];
            istenenRankStar = 5;
            RankIconUpdate(5);
        }

        // Clears all five star slots first, so rankStars and rankStarsParticles need at least five
        // entries. It then shows the required outlines and lights the earned stars.
        for (int i = 0; i < 5; i++) {
            rankStars[i].SetActive(false);
            rankStarsParticles[i].SetActive(false);
        }
        for (int j = 0; j < istenenRankStar; j++) {
            rankStars[j].SetActive(true);
        }

        for (int k = 0; k < rankStar; k++) {
            rankStarsParticles[k].SetActive(true);
        }

        // The coroutines call back into this method with (false, false) after changing prefs. That
        // redraws the panel without starting another animation.
        if (degis && starEkle) {
            StartCoroutine(RankYukselt());
        }
        else if (degis && !starEkle) {
            StartCoroutine(RankDusur());
        }

        rankGrid.Reposition();
    }

    private void RankUpRun() {
        rankUP.SetActive(true);
        rankUP.GetComponent<TweenPosition>().ResetToBeginning();
        rankUP.GetComponent<TweenPosition>().enabled = true;
    }
    private void RankDownRun() {
        rankDOWN.SetActive(true);
        rankDOWN.GetComponent<TweenPosition>().ResetToBeginning();
        rankDOWN.GetComponent<TweenPosition>().enabled = true;
    }

    /// <summary>
    /// Adds one star after the 1.7 s gidenStar tween. Example: tier 2 needs 3 stars, so 3 stars
    /// become 4, which exceeds 3, and the result is tier 3 with 1 star. At tier 25 the tier stays
    /// 25 but the stars still restart at 1.
    /// </summary>
    private IEnumerator RankYukselt() {
        //Giden Star
        gidenStar.SetActive(true);
        gidenStar.GetComponent<TweenPosition>().ResetToBeginning();
        gidenStar.GetComponent<TweenPosition>().enabled = true;
        yield return new WaitForSeconds(1.7f);
        SoundController.Static.PlayClickSound();
        gidenStar.SetActive(false);
        rankStar++;
        if (rankStar > istenenRankStar) {
            PlayerPrefs.SetInt("RankStar", 1);
            rankType++;
            if (rankType > 25) {
                rankType = 25;
            }
            PlayerPrefs.SetInt("RankType", rankType);
        } else {
            PlayerPrefs.SetInt("RankStar", rankStar);
        }

        

        SoundController.Static.PlayRank();
        StartRankSystem(false, false);
        RankUpRun();
        Debug.Log("Rank Yukseldi");
        RankCounter.instance.RankLevelHesapla();
    }

    /// <summary>
    /// Removes one star after 1.7 s. Going below 0 drops one tier and fills it to that tier's full
    /// star count, except that tier 0 stays at 0 stars. Example: tier 3 with 0 stars becomes tier 2
    /// with 3 stars, and tier 0 with 0 stars stays tier 0 with 0.
    /// </summary>
    private IEnumerator RankDusur() {
        yield return new WaitForSeconds(1.7f);
        rankStar--;
        if (rankStar < 0) {
            rankType--;
            if (rankType < 0) {
                rankType = 0;
            }
            PlayerPrefs.SetInt("RankType", rankType);
            if (rankType == 0) {
                rankText.text = "" + rankNames[rankType];
                istenenRankStar = 3;
                PlayerPrefs.SetInt("RankStar", 0);
            } else {
                if (rankType < 3) {
                    rankText.text = "" + rankNames[rankType];
                    istenenRankStar = 3;
                } else if (rankType < 7) {
                    rankText.text = "" + rankNames[rankType];
                    istenenRankStar = 4;
                } else if (rankType < 11) {
                    rankText.text = "" + rankNames[rankType];
                    istenenRankStar = 4;
                } else if (rankType < 16) {
                    rankText.text = "" + rankNames[rankType];
                    istenenRankStar = 5;
                } else if (rankType < 21) {
                    rankText.text = "" + rankNames[rankType];
                    istenenRankStar = 5;
                } else if (rankType < 26) {
                    rankText.text = "" + rankNames[rankType];
                    istenenRankStar = 5;
                }
                PlayerPrefs.SetInt("RankStar", istenenRankStar);
            }
        } else {
            PlayerPrefs.SetInt("RankStar", rankStar);
        }

        

        SoundController.Static.PlayRankStartDown();
        StartRankSystem(false, false);
        RankDownRun();
        Debug.Log("Rank DUstu");
        RankCounter.instance.RankLevelHesapla();
    }

    /// <summary>
    /// Stores the band in "RankLevel" and shows only that icon. The band must be a valid index into
    /// rankIconlari.
    /// </summary>
    private void RankIconUpdate(int gelenRankType) {
        PlayerPrefs.SetInt("RankLevel", gelenRankType);
        for (int i = 0; i < rankIconlari.Length; i++) {
            rankIconlari[i].SetActive(false);
        }
        rankIconlari[gelenRankType].SetActive(true);
    }

    /// <summary>
    /// Shows only the kill-cam gun at gunID and takes its name from gunNames at the same index, so
    /// gunNames must be at least as long as killCamGuns. An ID out of range hides every model and
    /// keeps the old name.
    /// </summary>
    public void KillCam_Order(int gunID) {
        for (int i = 0; i < killCamGuns.Length; i++) {
            if (gunID == i) {
                killCamGuns[i].SetActive(true);
                gunName.text = gunNames[i];
            } else {
                killCamGuns[i].SetActive(false);
            }
        }
    }

    public void Start_Gun_SetCustomProperties() {
        StartCoroutine(Gun_SetCustomProperties());
    }

    /// <summary>
    /// Waits one second, then publishes the current weapon's index, level and damage as the local
    /// player's Photon custom properties "GunID", "GunLv" and "GunDmg".
    /// </summary>
    private IEnumerator Gun_SetCustomProperties() {
        yield return new WaitForSeconds(1f);
        ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable();
        setPlayerProperties.Add("GunID", rc.ourPlayer.playerWeapons.currentSelectedWeapon.weaponIndex);
        setPlayerProperties.Add("GunLv", rc.ourPlayer.playerWeapons.currentSelectedWeapon.silahLevel);
        setPlayerProperties.Add("GunDmg", rc.ourPlayer.playerWeapons.currentSelectedWeapon.damage);
        PhotonNetwork.player.SetCustomProperties(setPlayerProperties);
    }

    /// <summary>
    /// Single-player version of ResetLevelBar, drawing on levelSliderSingle; unlike ResetLevelBar
    /// it leaves "ToplananEXP" unchanged. The level size is playerLevel * xpArtis + originXp, so
    /// with xpArtis 20 and level 3 it is 100, and 70 stored XP shows 0.7 and "70/100".
    /// </summary>
    public void SinglePlayerXpBar() {
        toplananXp = PlayerPrefs.GetInt("ToplananEXP", 0);
        gelenXp = PlayerPrefs.GetFloat("PlayerXP", 0);

        playerLevel = PlayerPrefs.GetInt("PlayerLVL", 1);
        playerLevelTextSingle.text = "LEVEL " + playerLevel;
        maxlvlEXP = playerLevel * xpArtis + originXp;

        sliderValue = gelenXp / maxlvlEXP;
        levelSliderSingle.value = sliderValue;
        expLevelSingle.text = "" + (int)(gelenXp) + "/" + maxlvlEXP;

        baslangic = gelenXp;
        bitis = gelenXp + toplananXp;
        resetBar = true;
        timer = 0;
        // The new total is written before the animation runs. The animation then rewrites
        // "PlayerXP" and "PlayerLVL" each time it crosses a level.
        PlayerPrefs.SetFloat("PlayerXP", gelenXp + toplananXp);
        StartCoroutine(StartLevelBarSingle());
    }

    /// <summary>
    /// One animation step, repeated every 0.05 s by starting a new copy of itself until baslangic
    /// equals bitis. Example: 70 of 100 XP plus 50 gained gives a target of 120. The bar passes
    /// 0.99 and the level goes up. The leftover 120-100=20 becomes the new target, counting from 0,
    /// and the level size is recomputed.
    /// </summary>
    private IEnumerator StartLevelBarSingle() {
        if (resetBar) {
            yield return new WaitForSeconds(1f);
            resetBar = false;
            xpGidenGo.SetActive(true);
            xpGidenGo.GetComponent<TweenPosition>().ResetToBeginning();
            xpGidenGo.GetComponent<TweenPosition>().enabled = true;
        }
        timer = timer + Time.deltaTime;
        // timer grows by one frame's deltaTime per step, not by the 0.05 s wait. It is not reset
        // on a level-up, so each step moves further, and the bar reaches the target once timer
        // hits 1.
        baslangic = Mathf.Lerp(baslangic, bitis, timer);
        levelSliderSingle.value = baslangic / maxlvlEXP;
        expEffect.SetActive(!expEffect.activeInHierarchy);
        expLevelSingle.text = "" + (int)(baslangic) + "/" + maxlvlEXP;
        // The 0.99 threshold raises the level slightly before the bar is full. The leftover is
        // computed from bitis, so the early trigger loses no XP.
        if (levelSliderSingle.value >= 0.99f) {
            playerLevel = playerLevel + 1;
            PlayerPrefs.SetInt("PlayerLVL", playerLevel);

            // Mathf.Max keeps the leftover at or above 0 when the trigger fires at 99% but the
            // target is still under the level size, for example 99.5 of 100.
            gelenXp = Mathf.Max(bitis - maxlvlEXP, 0);

            PlayerPrefs.SetFloat("PlayerXP", gelenXp);
            playerLevelTextSingle.text = "LEVEL " + PlayerPrefs.GetInt("PlayerLVL", 1);

            baslangic = 0;
            bitis = gelenXp;
            maxlvlEXP = playerLevel * xpArtis + originXp;

            LvlUP();
        }

        if (baslangic == bitis) {
            xpGidenGo.SetActive(false);
            expEffect.SetActive(false);
            yield break;
        } else {
            yield return new WaitForSeconds(0.05f);
            StartCoroutine(StartLevelBarSingle());
        }
    }

    /// <summary>
    /// Result-screen XP bar, using the same level formula and animation as SinglePlayerXpBar but on
    /// levelSlider. It clears "ToplananEXP" after starting the animation, so the match XP is not
    /// added twice.
    /// </summary>
    private void ResetLevelBar() {
        toplananXp = PlayerPrefs.GetInt("ToplananEXP", 0);
        gelenXp = PlayerPrefs.GetFloat("PlayerXP", 0);

        playerLevel = PlayerPrefs.GetInt("PlayerLVL", 1);
        playerLevelText.text = "LEVEL " + playerLevel;
        maxlvlEXP = playerLevel * xpArtis + originXp;

        sliderValue = gelenXp / maxlvlEXP;
        levelSlider.value = sliderValue;
        expLevel.text = "" + (int)(gelenXp) + "/" + maxlvlEXP;

        baslangic = gelenXp;
        bitis = gelenXp + toplananXp;
        resetBar = true;
        timer = 0;
        PlayerPrefs.SetFloat("PlayerXP", gelenXp + toplananXp);
        StartCoroutine(StartLevelBar());
        PlayerPrefs.SetInt("ToplananEXP", 0);
    }
  
    /// <summary>
    /// Result-screen animation step. It uses the same algorithm as StartLevelBarSingle but draws on
    /// levelSlider, expLevel and playerLevelText.
    /// </summary>
    private IEnumerator StartLevelBar() {
        if (resetBar) {
            yield return new WaitForSeconds(1f);
            resetBar = false;
            xpGidenGo.SetActive(true);
            xpGidenGo.GetComponent<TweenPosition>().ResetToBeginning();
            xpGidenGo.GetComponent<TweenPosition>().enabled = true;
        }
        timer = timer + Time.deltaTime;

        baslangic = Mathf.Lerp(baslangic, bitis, timer);
        levelSlider.value = baslangic / maxlvlEXP;
        expEffect.SetActive(!expEffect.activeInHierarchy);
        expLevel.text = "" + (int)(baslangic) + "/" + maxlvlEXP;
        if (levelSlider.value >= 0.99f) {
            playerLevel = playerLevel + 1;
            PlayerPrefs.SetInt("PlayerLVL", playerLevel);


            gelenXp = Mathf.Max(bitis - maxlvlEXP, 0);

            PlayerPrefs.SetFloat("PlayerXP", gelenXp);
            playerLevelText.text = "LEVEL " + PlayerPrefs.GetInt("PlayerLVL", 1);
           
            baslangic = 0;
            bitis = gelenXp;
            maxlvlEXP = playerLevel * xpArtis + originXp;

            LvlUP();
        }

        if (baslangic == bitis) {
            xpGidenGo.SetActive(false);
            expEffect.SetActive(false);
            yield break;
        } else {
            yield return new WaitForSeconds(0.05f);
            StartCoroutine(StartLevelBar());
        }
    }

    /// <summary>
    /// Plays the level-up particles, label tweens and sound. Each of the three bar coroutines calls
    /// it once per level crossed.
    /// </summary>
    private void LvlUP() {
        ParticleManager.Static.PlayLevelUpParticles();
        lvlUpLabel.text = "LEVEL UP !";
        lvlUpLabelAlphaTween.ResetToBeginning();
        lvlUpLabelAlphaTween.enabled = true;
        lvlLabelScaleTween.ResetToBeginning();
        lvlLabelScaleTween.enabled = true;
        SoundController.Static.PlayLvlUp();
    }

    /// <summary>
    /// Switches from PanelTDMresualt to the native screen. It stops the ZorunluSpawnSkip countdown
    /// if it is running, shows the native and banner ads, starts the slider and rolls a new rental
    /// offer.
    /// </summary>
    public void NativeEkraninaGec() {
        if (skip) {
            StopCoroutine(_zorunluSpawnSkip);
            skip = false;
        }

        PanelTDMresualt.SetActive(false);
        nativeEkrani.SetActive(true);
        SoundController.Static.PlayClickSound();
        NativeShow();
        _NativeSlider = StartCoroutine(NativeSlider());
        ChooseWeaponToRent();
    }

    /// <summary>
    /// Fills the slider by 0.02 every 0.05 s (50 steps, about 2.5 s), then shows an interstitial
    /// unless the tutorial is active. After that it shows the spawn button, counts "10 Sec." down
    /// to "1 Sec." and respawns through SpawnPlayerNGUI_REPLAY.
    /// </summary>
    private IEnumerator NativeSlider() {
        nativeCoroutineActive = true;
        native_SpawnButton.SetActive(false);
        nativeSliderGO.SetActive(true);
        sliderTimer = 0;
        while (sliderTimer < 1f) {
            sliderTimer = sliderTimer + 0.02f;
            nativeSlider.value = sliderTimer;
            yield return new WaitForSeconds(0.05f);
        }

        if (!tutorActive) {
            AdmobManager.Instance.Showinterstitial(); 
        }

        yield return new WaitForSeconds(0.3f);
        nativeSliderGO.SetActive(false);
        native_SpawnButton.SetActive(true);
       
        float nativeSpawnTime = 10;
        // Lets SonucAnnouncer run again at the next round end.
        sonucAnnouncerAktif = true;
        while (nativeSpawnTime > 0) {
            respawnTimeText_Native.text = nativeSpawnTime + " Sec.";
            nativeSpawnTime--;
            yield return new WaitForSeconds(1f);
        }
        SpawnPlayerNGUI_REPLAY();
        nativeCoroutineActive = false;
    }

    public void NativeShow() {
        AdmobManager.Instance.ShowNative();
        AdmobManager.Instance.ShowBanner();
        SoundController.Static.PlayClickSound();
    }

    //----------EnergyBar-----
    public void EnergyBarAc() {
        // Shows the energy bar and restarts its two-second visibility window.
        energyBarGo.SetActive(true);
        energyBarSayac = 2;
    }

    /// <summary>
    /// Lowers energyBarSayac by 0.1 every 0.1 s and hides the bar at zero, then restarts itself.
    /// With the counter at or below zero it keeps hiding the bar every 0.1 s until EnergyBarAc sets
    /// it back to 2.
    /// </summary>
    private IEnumerator EnergyBarUpdate() {
        while (energyBarSayac > 0) {
            energyBarSayac = energyBarSayac - 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
        energyBarGo.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(EnergyBarUpdate());
    }

    //------------SETTINGS--------------
    public void SettingSave() {
        // Saves the music volume, the sensitivity and the crosshair color index. The sensitivity
        // slider covers 0–1 and is stored times 3, and values under 0.1 become 0.3. For example,
        // slider 0.5 stores 1.5, and slider 0.02 gives 0.06, which is stored as 0.3.
        SoundController.Static.PlayClickSound();
        music_value = musicSlader.value;
        sensitivity_value = sensitivitySlader.value * 3;
        if (sensitivity_value < 0.1) {
            sensitivity_value = 0.3f;
        }
        PlayerPrefs.SetFloat("music_value", music_value);
        PlayerPrefs.SetFloat("sensitivity_value", sensitivity_value);
        musicSource.volume = music_value;
        GameSettings.mouseSensitivity = sensitivity_value;
        CrossColorSave();
    }

    /// <summary>
    /// Restores what SettingSave stored. The sensitivity is divided by 3 to place the slider, so
    /// the default 1.5 shows at 0.5; music defaults to volume 0.15.
    /// </summary>
    public void SettingLoad() {
        Debug.Log("Loadded");
        music_value = PlayerPrefs.GetFloat("music_value", 0.15f);
        musicSource.volume = music_value;
        musicSlader.value = music_value;
        sensitivity_value = PlayerPrefs.GetFloat("sensitivity_value", 1.5f);
        GameSettings.mouseSensitivity = sensitivity_value;
        sensitivitySlader.value = sensitivity_value / 3;
        CrossColodLoad();
    }

    /// <summary>
    /// Closes settings and returns to play, with the TDM scoreboard enabled and the particle camera
    /// off.
    /// </summary>
    public void Setting_Close() {
        PanelTDMscoreboard.SetActive(true);
        PanelTDM.SetActive(false);
        canvasObje.SetActive(true);
        inGamePanel.SetActive(true);
        particleCamera.enabled = false;
        settingsEkrani.SetActive(false);
        SoundController.Static.PlayClickSound();
    }

    /// <summary>
    /// Opens settings over the game. It hides the game panels and canvas, turns the particle camera
    /// on and calls GraphicManager.Instance.ToogleUpdate.
    /// </summary>
    public void Setting_Open() {
        singleplayerParent.SetActive(false);
        PanelTDM.SetActive(true);
        PanelTDMresualt.SetActive(false);
        PanelTDMscoreboard.SetActive(false);
        settingsEkrani.SetActive(true);
        inGamePanel.SetActive(false);
        particleCamera.enabled = true;
        SoundController.Static.PlayClickSound();
        canvasObje.SetActive(false);
        GraphicManager.Instance.ToogleUpdate();
    }
    private void CrossColorSave() {
        PlayerPrefs.SetInt("crossColor", crossColor);
    }
    /// <summary>
    /// Applies the saved color index 0–5 through the same methods the color buttons use, so loading
    /// also plays their click sound. An index outside 0–5 applies no color.
    /// </summary>
    private void CrossColodLoad() {
        crossColor = PlayerPrefs.GetInt("crossColor", 0);
        switch (crossColor) {
            case 0:
            White_Crosshair();
            break;
            case 1:
            Yellow_Crosshair();
            break;
            case 2:
            Magenta_Crosshair();
            break;
            case 3:
            Blue_Crosshair();
            break;
            case 4:
            Red_Crosshair();
            break;
            case 5:
            Green_Crosshair();
            break;
        }
    }
    //--------CROSSHAIR RENKLERI-------
    public void White_Crosshair() {
        // Each color method stores its index in crossColor for SettingSave and tints every
        // crosshair image. Index 3 uses Color.cyan.
        SoundController.Static.PlayClickSound();
        crossColor = 0;
        for (int i = 0; i < crosshairs.Length; i++) {
            crosshairs[i].color = Color.white;
        }
    }

    public void Yellow_Crosshair() {
        crossColor = 1;
        SoundController.Static.PlayClickSound();
        for (int i = 0; i < crosshairs.Length; i++) {
            crosshairs[i].color = Color.yellow;
        }
    }

    public void Magenta_Crosshair() {
        crossColor = 2;
        SoundController.Static.PlayClickSound();
        for (int i = 0; i < crosshairs.Length; i++) {
            crosshairs[i].color = Color.magenta;
        }
    }

    public void Blue_Crosshair() {
        crossColor = 3;
        SoundController.Static.PlayClickSound();
        for (int i = 0; i < crosshairs.Length; i++) {
            crosshairs[i].color = Color.cyan;
        }
    }

    public void Red_Crosshair() {
        crossColor = 4;
        SoundController.Static.PlayClickSound();
        for (int i = 0; i < crosshairs.Length; i++) {
            crosshairs[i].color = Color.red;
        }
    }

    public void Green_Crosshair() {
        crossColor = 5;
        SoundController.Static.PlayClickSound();
        for (int i = 0; i < crosshairs.Length; i++) {
            crosshairs[i].color = Color.green;
        }
    }

    //-------------MVP-------------------
    public void MVP(int teamID) {
        // Shows the MVP badge of team 1 or team 2, or neither for 0. Any other value leaves both
        // badges unchanged.
        if (teamID == 1) {
            mvp_A.SetActive(true);
            mvp_B.SetActive(false);
        } else if (teamID == 2) {
            mvp_A.SetActive(false);
            mvp_B.SetActive(true);
        } else if (teamID == 0) {
            mvp_A.SetActive(false);
            mvp_B.SetActive(false);
        }
    }

    //----------Hud Text-------------
    public void Hud_Text_Goster(string damage, bool red) {
        // Shows text on the next pooled label and restarts its position, alpha and scale tweens.
        // The slot wraps at hudTextTweenPos.Length, so hudTexts and the other tween arrays need at
        // least that many entries. With a pool of 4, the fifth call reuses slot 0.
        if (hudExtra == (hudTextTweenPos.Length)) {
            hudExtra = 0;
        }
        hudTextTweenPos[hudExtra].enabled = true;
        hudTextTweenPos[hudExtra].ResetToBeginning();
        hudTextTweenAlpha[hudExtra].enabled = true;
        hudTextTweenAlpha[hudExtra].ResetToBeginning();
        hudTextTweenScale[hudExtra].enabled = true;
        hudTextTweenScale[hudExtra].ResetToBeginning();
        hudTexts[hudExtra].text = damage;
        if (red) {
            hudTexts[hudExtra].color = Color.red;
        } else {
            hudTexts[hudExtra].color = Color.white;
        }
        hudExtra++;
    }

    //-----------Questler------------
    public void Quests_Ac_Kapa() {
        // Toggles QuestlerGO. The scale tween restarts only when the panel opens.
        if (QuestlerGO.activeInHierarchy) {
            QuestlerGO.SetActive(false);
        } else {
            QuestlerGO.SetActive(true);
            questTween.GetComponent<TweenScale>().enabled = true;
            questTween.GetComponent<TweenScale>().ResetToBeginning();
        }
        SoundController.Static.PlayClickSound();
    }

    /// <summary>
    /// Runs once per second for the life of the component. The first pass resets the quest types
    /// and copies the three titles. Every pass then shows current/goal for each quest, or
    /// "COMPLETED !" once the ratio reaches 1, and shows questIcon_Aktif if any quest is complete.
    /// </summary>
    private IEnumerator QuestUpdate() {
        if (!questTitleBelirle) {
            QuestController.instance.QuestTypeReset();
            questTitleBelirle = true;
            questLabelTitle_0.text = "" + QuestController.instance.questTitle_0;
            questLabelTitle_1.text = "" + QuestController.instance.questTitle_1;
            questLabelTitle_2.text = "" + QuestController.instance.questTitle_2;
        }

        // The cast makes this a float division, so a goal of 0 does not throw. A positive current
        // gives infinity, which counts as completed, while 0/0 gives NaN, which fails the >= 1
        // test.
        questSliderValue_0 = (float)QuestController.instance.currentInt0 / QuestController.instance.goalInt0;
        if (questSliderValue_0 >= 1) {
            questLabelSlider_0.text = "COMPLETED !";
        } else {
            // The slider is updated only while the quest is incomplete, so a completed quest keeps
            // the last value drawn.
            questSlider_0.value = (float)QuestController.instance.currentInt0 / QuestController.instance.goalInt0;
            questLabelSlider_0.text = "" + QuestController.instance.currentInt0 + "/" + QuestController.instance.goalInt0;
        }

        questSliderValue_1 = (float)QuestController.instance.currentInt1 / QuestController.instance.goalInt1;
        if (questSliderValue_1 >= 1) {
            questLabelSlider_1.text = "COMPLETED !";
        } else {
            questSlider_1.value = (float)QuestController.instance.currentInt1 / QuestController.instance.goalInt1;
            questLabelSlider_1.text = "" + QuestController.instance.currentInt1 + "/" + QuestController.instance.goalInt1;
        }

        questSliderValue_2 = (float)QuestController.instance.currentInt2 / QuestController.instance.goalInt2;
        if (questSliderValue_2 >= 1) {
            questLabelSlider_2.text = "COMPLETED !";
        } else {
            questSlider_2.value = (float)QuestController.instance.currentInt2 / QuestController.instance.goalInt2;
            questLabelSlider_2.text = "" + QuestController.instance.currentInt2 + "/" + QuestController.instance.goalInt2;
        }

        if (questSliderValue_0 >= 1 || questSliderValue_1 >= 1 || questSliderValue_2 >= 1) {
            questIcon_Aktif.SetActive(true);
            questIcon_Pasif.SetActive(false);
        } else {
            questIcon_Aktif.SetActive(false);
            questIcon_Pasif.SetActive(true);
        }

        yield return new WaitForSeconds(1);
        StartCoroutine(QuestUpdate());
    }

    public void StartAimHitEffect(bool head) {
        StartCoroutine(AimHit(head));
    }

    /// <summary>
    /// Shows the hit marker, plays the head or body hit sound 0.02 s later, and hides the marker
    /// after another 0.05 s.
    /// </summary>
    IEnumerator AimHit(bool head) {
        aimHitGO.SetActive(true);
        yield return new WaitForSeconds(0.02f);
        if (head) {
            SoundController.Static.PlayHitMarker_Head();
        } else {
            SoundController.Static.PlayHitMarker();
        }
        yield return new WaitForSeconds(0.05f);
        aimHitGO.SetActive(false);
    }

    public void ScreenShot() {
        SoundController.Static.PlayScreenShot();
        FacebookManager.Instance.ScreenShot();
    }


    /// <summary>
    /// Start of the tutorial chain, called from outside. Fire is shown for 10 s, then the reload,
    /// aim, weapon-change and health prompts follow, each 10 s after the previous button is used.
    /// The fire step ends on its timer, and AteseBasla only sets its flag.
    /// </summary>
    public void FireTutorBaslat() {
        fireTutorEnded = false;
        fireTutorInfo.SetActive(true);
        StartCoroutine(FireTutorBitir());
    }

    private IEnumerator FireTutorBitir() {
        yield return new WaitForSeconds(10);
        fireTutorInfo.SetActive(false);
        StartCoroutine(ReloadTutorBaslat());
    }

    /// <summary>
    /// Clears reloadTutorEnded one second after the fire prompt closes, so the next Reload press
    /// calls ReloadTutorBitir exactly once.
    /// </summary>
    private IEnumerator ReloadTutorBaslat() {
        yield return new WaitForSeconds(1);
        reloadButtonGO.SetActive(true);
        reloadTutorInfo.SetActive(true);
        reloadTutorFinger.SetActive(true);
        reloadTutorEnded = false;
    }

    /// <summary>
    /// Called by Reload on the first press after the reload prompt appears. It schedules the aim
    /// prompt 10 s later.
    /// </summary>
    public void ReloadTutorBitir() {
        SoundController.Static.PlayTutor();
        reloadTutorInfo.SetActive(false);
        reloadTutorFinger.SetActive(false);
        StartCoroutine(AimTutorBaslat());
    }

    private IEnumerator AimTutorBaslat() {
        yield return new WaitForSeconds(10);
        aimTutorEnded = false;
        aimTutorInfo.SetActive(true);
        aimTutorFinger.SetActive(true);
        aimButtonGO.SetActive(true);
    }

    /// <summary>
    /// Called by Aim once the aim prompt is showing. It schedules the weapon-change prompt 10 s
    /// later.
    /// </summary>
    public void AimTutorBitir() {
        SoundController.Static.PlayTutor();
        aimTutorInfo.SetActive(false);
        aimTutorFinger.SetActive(false);
        StartCoroutine(ChangeTutorBaslat());
    }

    private IEnumerator ChangeTutorBaslat() {
        yield return new WaitForSeconds(10);
        changeTutorEnded = false;
        changeTutorInfo.SetActive(true);
        changeTutorFinger.SetActive(true);
        changeButtonGO.SetActive(true);
    }

    /// <summary>
    /// Called by ChangeWeapon once the change prompt is showing. It schedules the health prompt 10
    /// s later.
    /// </summary>
    public void ChangeTutorBitir() {
        SoundController.Static.PlayTutor();
        changeTutorInfo.SetActive(false);
        changeTutorFinger.SetActive(false);
        StartCoroutine(HealthTutorBaslat());
    }

    private IEnumerator HealthTutorBaslat() {
        yield return new WaitForSeconds(10);
        healthTutorEnded = false;
        healthTutorInfo.SetActive(true);
        healthTutorFinger.SetActive(true);
        healthButtonGO.SetActive(true);
    }

    /// <summary>
    /// Called by CanVer once the health prompt is showing; it finishes the chain through TutorEnd.
    /// </summary>
    public void HealthTutorBitir() {
        SoundController.Static.PlayTutor();
        healthTutorInfo.SetActive(false);
        healthTutorFinger.SetActive(false);
        StartCoroutine(TutorEnd());
    }

    /// <summary>
    /// Shows tutorEndedText 5 s after the last step and plays the end music. Three seconds later it
    /// writes "Tutor" = 1 and leaves the room.
    /// </summary>
    IEnumerator TutorEnd() {
        yield return new WaitForSeconds(5);
        tutorEndedText.SetActive(true);
        SoundController.Static.PlaySingleplayerEndMusic();
        yield return new WaitForSeconds(3);
        PlayerPrefs.SetInt("Tutor", 1);
        LeaveRoom();
    }

    public void MoveTutor() {
        StartCoroutine(MoveTutorIEnum());
    }

    /// <summary>
    /// Hides the move button two seconds after MoveTutor is called.
    /// </summary>
    IEnumerator MoveTutorIEnum() {
        yield return new WaitForSeconds(2);
        SoundController.Static.PlayClickSound();
        moveButton.SetActive(false);
    }

    public void RotateTutor() {
        StartCoroutine(RotateTutorIEnum());
    }

    /// <summary>
    /// Two seconds after RotateTutor is called, it shows the move button and hides the rotate
    /// button.
    /// </summary>
    IEnumerator RotateTutorIEnum() {
        yield return new WaitForSeconds(2);
        SoundController.Static.PlayClickSound();
        moveButton.SetActive(true);
        rotateButton.SetActive(false);
    }

    public void GorevTamam() {
        Debug.Log("gorev tamam");
        StartCoroutine(GorevTamamSayac());
    }
    /// <summary>
    /// Shows questCompletedGO with its scale tween for 2.5 s.
    /// </summary>
    IEnumerator GorevTamamSayac() {
        questCompletedGO.SetActive(true);
        questCompletedGO.GetComponent<TweenScale>().enabled = true;
        questCompletedGO.GetComponent<TweenScale>().ResetToBeginning();
        yield return new WaitForSeconds(2.5f);
        questCompletedGO.SetActive(false);
    }
  
    /// <summary>
    /// Disables and hides every spawn button and disables nextToNativeButton. It runs in Start and
    /// on every spawn.
    /// </summary>
    public void SpawnButtonlariniKapat() {
        spawnButtonInGame.GetComponent<UIButton>().isEnabled = false;
        spawnButtonDM.GetComponent<UIButton>().isEnabled = false;
        nextToNativeButton.isEnabled = false;
        spawnButtonTDMscoreboard.SetActive(false);
        spawnButtonInGame.SetActive(false);
        spawnButtonDM.SetActive(false);
    }

    /// <summary>
    /// Opens the in-game and DM spawn buttons without a countdown. The TDM scoreboard button and
    /// nextToNativeButton stay as they were.
    /// </summary>
    public void SpawnButtonlariniAc() {
        spawnButtonInGame.GetComponent<UIButton>().isEnabled = true;
        spawnButtonDM.GetComponent<UIButton>().isEnabled = true;
        spawnButtonInGame.SetActive(true);
        spawnButtonDM.SetActive(true);
    }

    /// <summary>
    /// Opens every spawn button and starts the 5 s ZorunluSpawn countdown. The IEnumerator is
    /// stored so ZorunluSpawnlariKapat and the spawn methods can stop this exact instance.
    /// </summary>
    public void SpawnButtonlariniAcZorunlu() {
        Debug.Log("SpawnButtonlariniAcZorunlu");
        nextToNativeButton.isEnabled = true;
        spawnButtonInGame.GetComponent<UIButton>().isEnabled = true;
        spawnButtonDM.GetComponent<UIButton>().isEnabled = true;
        spawnButtonTDMscoreboard.SetActive(true);
        spawnButtonInGame.SetActive(true);
        spawnButtonDM.SetActive(true);
        _zorunluSpawn = ZorunluSpawn(5);
        StartCoroutine(_zorunluSpawn);
    }

    /// <summary>
    /// Counts "5 Sec." down to "1 Sec.", one per second. It then respawns in multiplayer or calls
    /// SinglePlayerReklamGoster in single-player. After a full loop spawnTime is always 0, so the
    /// spawn branch runs whenever the coroutine is not stopped early.
    /// </summary>
    private IEnumerator ZorunluSpawn(int time) {
        zorunluSpawnAktif = true;
        spawnTime = time;
        for (int i = 0; i < time; i++) {
            respawnTimeText_first.text = "" + spawnTime + " Sec.";
            respawnTimeTextDeathInGame.text = "" + spawnTime + " Sec.";
            respawnTimeText.text = "";
            yield return new WaitForSeconds(1f);
            spawnTime--;
        }
        if (spawnTime <= 0) {
            if (!singleModeActive) {
                SpawnPlayerNGUI();
            } else {
                SinglePlayerReklamGoster();
            }
            respawnTimeText_first.text = "";
            respawnTimeTextDeathInGame.text = "";
        }
        zorunluSpawnAktif = false;
    }

    public void SingleplayerFinish() {
        StartCoroutine(SingleFinish());
    }

    /// <summary>
    /// Reports the stored map to analytics and increases "SingleMapLast" only when "SingleMap"
    /// equals it. Example: 4 and 4 give 5, while "SingleMap" 2 with last 4 keeps 4. After 3 s of
    /// end music it shows singleplayerEnd, animates XP and awards three stars.
    /// </summary>
    private IEnumerator SingleFinish() {
        int lastMap = PlayerPrefs.GetInt("SingleMapLast", 0);
        AnalyticLevelReport(lastMap);
        if (PlayerPrefs.GetInt("SingleMap", lastMap) == lastMap)
            lastMap++;
        PlayerPrefs.SetInt("SingleMapLast", lastMap);
        SoundController.Static.PlaySingleplayerEndMusic();
        yield return new WaitForSeconds(3);
        singleplayerParent.SetActive(true);
        singleplayerParent.GetComponent<TweenScale>().ResetToBeginning();
        singleplayerParent.GetComponent<TweenScale>().enabled = true;
        PanelTDMscoreboard.SetActive(false);
        inGamePanel.SetActive(false);
        canvasObje.SetActive(false);
        PanelTDM.SetActive(true);
        singleplayerStart.SetActive(false);
        singleplayerEnd.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        SinglePlayerXpBar();
        StartCoroutine(SingleStarUpdate(3));
    }

    private IEnumerator SingleStarUpdate(int gelenStar) {
        continueToMenu.SetActive(false);
        for (int i = 0; i < gelenStar; i++) {
            singleStarParticles[i].SetActive(true);
            toDo[i].SetActive(true);
            SoundController.Static.PlayRank();
            yield return new WaitForSeconds(.3f);
        }
        yield return new WaitForSeconds(1f);
        NonSkipableVideo();
        yield return new WaitForSeconds(.5f);
        continueToMenu.SetActive(true);
        yield return null;
    }

    private void NonSkipableVideo() {
        if (UnityAds.Static.gostermeyeHazir) {
            UnityAds.Static.VideoReklami_NonSkip();
        }
    }

    /// <summary>
    /// Sets "FromSingle" in PlayerPrefs before leaving the room.
    /// </summary>
    public void SingleplayerGoToMainMenu() {
        PlayerPrefs.SetInt("FromSingle", 1);
        LeaveRoom();
    }

    /// <summary>
    /// Single-player respawn path: resets the checkpoints, stops ZorunluSpawn if it is running,
    /// hides the game UI and opens the native screen.
    /// </summary>
    private void SinglePlayerReklamGoster() {

        CheckpointManager.Instance.Reset();

        if (zorunluSpawnAktif) {
            StopCoroutine(_zorunluSpawn);
            zorunluSpawnAktif = false;
        }

        canvasObje.SetActive(false);
        SoundController.Static.PlayClickSound();
        inGamePanel.SetActive(false);
        singleplayerParent.SetActive(false);
        PanelTDMscoreboard.SetActive(false);
        NativeEkraninaGec();
        PanelTDM.SetActive(true);
        Debug.Log("SinglePlayerReklamGoster");

    }

    /// <summary>
    /// Result-screen countdown that opens the native screen when it reaches zero. skip marks it as
    /// running, so NativeEkraninaGec, ZorunluSpawnlariKapat and the spawn methods can stop it.
    /// </summary>
    private IEnumerator ZorunluSpawnSkip(int time) {
        skip = true;
        spawnTimeSkip = time;
        for (int i = 0; i < time; i++) {
            respawnTimeText_first.text = "" + spawnTimeSkip + " Sec.";
            respawnTimeTextDeathInGame.text = "" + spawnTimeSkip + " Sec.";
            respawnTimeText_Result.text = spawnTimeSkip + " Sec.";
            respawnTimeText.text = "";
            yield return new WaitForSeconds(1f);
            spawnTimeSkip--;
        }
        if (spawnTimeSkip <= 0) {
            NativeEkraninaGec();
            respawnTimeText_first.text = "";
            respawnTimeTextDeathInGame.text = "";
            respawnTimeText_Result.text = "";
        }
    }

    public void SkipScoreBoard() {
        _SkipBoard = SkipScoreBoardCorotine();
        StartCoroutine(_SkipBoard);
    }

    /// <summary>
    /// After 0.1 s it stops ZorunluSpawn, builds the reward table and swaps the scoreboard for
    /// PanelTDMresualt. Three seconds later it shows the spawn button and starts the 7 s
    /// ZorunluSpawnSkip countdown.
    /// </summary>
    private IEnumerator SkipScoreBoardCorotine() {
        yield return new WaitForSeconds(0.1f);

        if (zorunluSpawnAktif) {
            StopCoroutine(_zorunluSpawn);
            zorunluSpawnAktif = false;
        }

        result_SpawnButton.SetActive(false);
        RewardTabloHazirla();
        SoundController.Static.PlayClickSound();
        PanelTDMscoreboard.SetActive(false);
        PanelTDMresualt.SetActive(true);
        tdmResult_TweenScale.ResetToBeginning();
        tdmResult_TweenScale.enabled = true;
        yield return new WaitForSeconds(3);
        result_SpawnButton.SetActive(true);
        _zorunluSpawnSkip = ZorunluSpawnSkip(7);
        StartCoroutine(_zorunluSpawnSkip);
    }

    /// <summary>
    /// Pays and shows the round reward once per coinVerdi window. Coins: kill 4, double 5, triple
    /// 15, quadro 20, penta 25, headshot 5, plus 100 for a win, and random mode adds a quarter by
    /// integer division. Example: 3 kills, 1 double, 2 headshots and a win give 12+5+10+100 = 127,
    /// and random mode adds 31 for 158.
    /// </summary>
    public void RewardTabloHazirla() {
        if (UnityAds.Static.gostermeyeHazir) {
            doubleButton.SetActive(true);
        } else {
            doubleButton.SetActive(false);
        }

        if (!coinVerdi) {
            // Runs the XP bar first, which also clears "ToplananEXP".
            ResetLevelBar();
            int an = PlayerPrefs.GetInt("AnaSilah", 0);
            // A non-zero "SilahKiralandi" value for the "AnaSilah" slot marks an active rental,
            // and each payout lowers it by one.
            bool kralama = PlayerPrefs.GetInt("SilahKiralandi" + an, 0) == 0 ? false : true;

            if (kralama) {
                int kalanvalue = PlayerPrefs.GetInt("SilahKiralandi" + an, 0);
                kalanvalue--;
                PlayerPrefs.SetInt("SilahKiralandi" + an, kalanvalue);
            }
            rc.bm.ResetWeapons();

            toplananCoinDouble = 0;
            toplananXpDouble = 0;

            coinVerdi = true;
            kill_sayisi.text = "" + RewardSystem.Static.killSayisi;
            kill_reward.text = "" + (RewardSystem.Static.killSayisi * 4);

            double_sayisi.text = "" + RewardSystem.Static.doubleSayisi;
            double_reward.text = "" + (RewardSystem.Static.doubleSayisi * 5);

            triple_sayisi.text = "" + RewardSystem.Static.tripleSayisi;
            triple_reward.text = "" + (RewardSystem.Static.tripleSayisi * 15);

            quadro_sayisi.text = "" + RewardSystem.Static.quadroSayisi;
            quadro_reward.text = "" + (RewardSystem.Static.quadroSayisi * 20);

            penta_sayisi.text = "" + RewardSystem.Static.pentaSayisi;
            penta_reward.text = "" + (RewardSystem.Static.pentaSayisi * 25);

            headshot_sayisi.text = "" + RewardSystem.Static.headshotSayisi;
            headshot_reward.text = "" + (RewardSystem.Static.headshotSayisi * 5);

            // The win bonus is added to toplananCoin before the kill rewards. A loss or draw shows
            // "-" and adds nothing.
            if (victoryState == 1) {
                victory_reward.text = "" + (100);
                toplananCoin = toplananCoin + 100;
            } else if (victoryState == 2) {
                victory_reward.text = "-";
            } else if (victoryState == 3) {
                victory_reward.text = "-";
            }

            toplananCoin = toplananCoin + RewardSystem.Static.killSayisi * 4 + RewardSystem.Static.doubleSayisi * 5 + RewardSystem.Static.tripleSayisi
                   * 15 + RewardSystem.Static.quadroSayisi * 20 + RewardSystem.Static.pentaSayisi * 25 + RewardSystem.Static.headshotSayisi * 5;


            randomMode = PlayerPrefs.GetInt("RandomMode", 0) == 1 ? true : false;
            if (randomMode) {
                // Integer division, so 127 / 4 = 31.
                int bonus = toplananCoin / 4;
                random_reward.text = "" + bonus;
                toplananCoin = toplananCoin + bonus;
            } else {
                random_reward.text = "-";
            }

            toplamRewardText.text = "" + toplananCoin;
            toplamXPText.text = "+" + toplananXp + " EXP.";

            // Reads "TotalCoin" again so the payout adds to the latest stored total, not to the
            // value the field cached earlier.
            toplamCoin = PlayerPrefs.GetInt("TotalCoin", 0);
            toplamCoin = toplamCoin + toplananCoin;
            toplamCoinText.text = "" + toplamCoin;
            PlayerPrefs.SetInt("TotalCoin", toplamCoin);

            // After its 15 s wait, the effect coroutine also reopens coinVerdi and clears the
            // collected XP.
            StartCoroutine(OdulVerEfect(toplananCoin));

            X2totalCoinText.text = "" + toplananCoin * 2;
            X2totalXPText.text = "" + toplananXp * 2;

            // The totals are copied for DoubleOdul before the working values are zeroed.
            toplananCoinDouble = toplananCoin;
            toplananXpDouble = toplananXp;

            toplananCoin = 0;
            toplananXp = 0;

            RewardSystem.Static.RewardResetle();
        }
    }

    /// <summary>
    /// In-match coin award: plays the cash particles now and adds the coins after the popup
    /// animation.
    /// </summary>
    public void OdulVerOyunIci(int gelenOdul) {
        StartCoroutine(OdullVerInGame(gelenOdul));
        ParticleManager.Static.PlayKillCashParticles();
    }

    /// <summary>
    /// Shows "+amount" and flashes the reward sprite four times. About 1.2 s after the call it adds
    /// the amount to the stored "TotalCoin".
    /// </summary>
    IEnumerator OdullVerInGame(int kazanilanOdul) {
        yield return new WaitForSeconds(0.2f);
        coinPopUpLabel.text = "+" + kazanilanOdul;
        coinPopUpLabelAlphaTween.ResetToBeginning();
        coinPopUpLabelAlphaTween.enabled = true;
        coinPopUpLabelPositionTween.ResetToBeginning();
        coinPopUpLabelPositionTween.enabled = true;
        yield return new WaitForSeconds(0.85f);
        SoundController.Static.PlayCoinSeveral();
        for (int j = 0; j < 4; j++) {
            yield return new WaitForSeconds(0.02f);
            odulEffectSprite.enabled = true;
            yield return new WaitForSeconds(0.02f);
            odulEffectSprite.enabled = false;
        }
        toplamCoin = PlayerPrefs.GetInt("TotalCoin", 0);
        toplamCoin = toplamCoin + kazanilanOdul;
        toplamCoinText.text = "" + toplamCoin;
        PlayerPrefs.SetInt("TotalCoin", toplamCoin);
    }

    /// <summary>
    /// After 0.5 s, if the payout is positive, it plays the coinGidenGo tween and 15 flashes with
    /// sounds. In every case it waits another 15 s, then reopens the payout gate and clears the
    /// collected XP for the next round.
    /// </summary>
    private IEnumerator OdulVerEfect(int kazanilanOdul) {
        yield return new WaitForSeconds(0.5f);
        if (kazanilanOdul > 0) {
            ParticleManager.Static.Cash();
            coinGidenGo.SetActive(true);
            coinGidenGo.GetComponent<TweenPosition>().ResetToBeginning();
            coinGidenGo.GetComponent<TweenPosition>().enabled = true;
            for (int j = 0; j < 15; j++) {
                yield return new WaitForSeconds(0.05f);
                odulEffectSprite.enabled = true;
                SoundController.Static.PlayOdul();
                yield return new WaitForSeconds(0.05f);
                odulEffectSprite.enabled = false;
            }
            yield return new WaitForSeconds(0.05f);
            coinGidenGo.SetActive(false);
        }
        yield return new WaitForSeconds(15);
        coinVerdi = false;
        toplananXp = 0;
        PlayerPrefs.SetInt("ToplananEXP", 0);
    }

    /// <summary>
    /// Does the same master-client hand-over as RentWeapon before starting the double-reward video.
    /// </summary>
    public void GetDoubleVideo() {

        Debug.Log("PhotonNetwork.countOfPlayersInRooms: " + PhotonNetwork.playerList.Length);
        Debug.Log("Master : " + PhotonNetwork.masterClient.NickName);

        if (PhotonNetwork.isMasterClient && PhotonNetwork.playerList.Length > 1) {
            try {
                PhotonNetwork.SetMasterClient(PhotonNetwork.player.GetNext());
                Debug.Log("Master Degisti");
            }
            catch {
                Debug.LogError("Master Degistiremedi");
            }
        }
        Debug.Log("New Master : " + PhotonNetwork.masterClient.NickName);

        SoundController.Static.PlayClickSound();
        UnityAds.Static.VideoGetDouble();
    }

    /// <summary>
    /// Callback of the double video; passes the saved coin and XP totals from the last payout.
    /// </summary>
    public void DoubleOdulVer() {
        StartCoroutine(DoubleOdul(toplananCoinDouble, toplananXpDouble));
        
    }

    /// <summary>
    /// Adds the same coin amount again, so the round pays twice in total, and clears the saved
    /// amount so a second call adds 0. The XP is added and animated only when that coin amount is
    /// positive. Example: a 127-coin payout adds another 127.
    /// </summary>
    IEnumerator DoubleOdul(int kazanilanOdul, int kazanilanXP) {
        doubleButton.SetActive(false);
        toplamCoin = PlayerPrefs.GetInt("TotalCoin", 0);
        toplamCoin = toplamCoin + kazanilanOdul;
        PlayerPrefs.SetInt("TotalCoin", toplamCoin);
        toplananCoinDouble = 0;
        ParticleManager.Static.Cash();
        yield return new WaitForSeconds(0.5f);
        if (kazanilanOdul > 0) {
            resetBar = true;

            // Reads the stored XP again and writes the new total before the animation, as
            // ResetLevelBar does.
            gelenXp = PlayerPrefs.GetFloat("PlayerXP", 0);
            baslangic = gelenXp;
            bitis = gelenXp + kazanilanXP;
            PlayerPrefs.SetFloat("PlayerXP", bitis);
            StartCoroutine(StartLevelBarDouble());

            doubleXpGidenGo.SetActive(true);
            doubleCoinGidenGo.SetActive(true);
            doubleCoinGidenGo.GetComponent<TweenPosition>().ResetToBeginning();
            doubleCoinGidenGo.GetComponent<TweenPosition>().enabled = true;
            doubleXpGidenGo.GetComponent<TweenPosition>().ResetToBeginning();
            doubleXpGidenGo.GetComponent<TweenPosition>().enabled = true;
            
            for (int j = 0; j < 15; j++) {
                yield return new WaitForSeconds(0.05f);
                odulEffectSprite.enabled = true;
                SoundController.Static.PlayOdul();
                yield return new WaitForSeconds(0.05f);
                odulEffectSprite.enabled = false;
            }
        }
        toplamCoinText.text = "" + toplamCoin;
        yield return new WaitForSeconds(0.05f);
        doubleXpGidenGo.SetActive(false);
        doubleCoinGidenGo.SetActive(false);
        yield return new WaitForSeconds(1.5f);
    }

    /// <summary>
    /// Animation step for the doubled XP. It uses the same algorithm as StartLevelBar but with
    /// doubleXpGidenGo; timer, playerLevel and maxlvlEXP carry over from the earlier bar run.
    /// </summary>
    private IEnumerator StartLevelBarDouble() {
        if (resetBar) {
            yield return new WaitForSeconds(1f);
            resetBar = false;
            doubleXpGidenGo.SetActive(true);
            doubleXpGidenGo.GetComponent<TweenPosition>().ResetToBeginning();
            doubleXpGidenGo.GetComponent<TweenPosition>().enabled = true;
        }
        timer = timer + Time.deltaTime;

        baslangic = Mathf.Lerp(baslangic, bitis, timer);
        expLevel.text = "" + (int)(baslangic) + "/" + maxlvlEXP;
        levelSlider.value = baslangic / maxlvlEXP;
        expEffect.SetActive(!expEffect.activeInHierarchy);

        if (levelSlider.value >= 0.99f) {
            playerLevel = playerLevel + 1;
            PlayerPrefs.SetInt("PlayerLVL", playerLevel);

            gelenXp = Mathf.Max(bitis - maxlvlEXP, 0);
            PlayerPrefs.SetFloat("PlayerXP", gelenXp);
            playerLevelText.text = "LEVEL " + PlayerPrefs.GetInt("PlayerLVL", 1);

            baslangic = 0;
            bitis = gelenXp;
            maxlvlEXP = playerLevel * xpArtis + originXp;
            LvlUP();
        }

        if (baslangic == bitis) {
            doubleXpGidenGo.SetActive(false);
            expEffect.SetActive(false);
            yield break;
        } else {
            yield return new WaitForSeconds(0.05f);
            StartCoroutine(StartLevelBarDouble());
        }
    }

    /// <summary>
    /// Stops whichever spawn countdowns are running. The flags prevent passing a handle that is not
    /// running.
    /// </summary>
    public void ZorunluSpawnlariKapat() {
        if (zorunluSpawnAktif) {
            StopCoroutine(_zorunluSpawn);
            zorunluSpawnAktif = false;
        }

        if (skip) {
            StopCoroutine(_zorunluSpawnSkip);
            skip = false;
        }
    }

    /// <summary>
    /// Multiplayer respawn. It restores the game UI, stops both countdowns and hides the spawn
    /// buttons, then spawns with the "Team" Photon property, or with ghostPlayerTeamInt in ghost
    /// mode. The respawn wait is 0 in the tutorial and 2 otherwise. In single-player it calls
    /// SinglePlayerReklamGoster instead.
    /// </summary>
    public void SpawnPlayerNGUI() {

        canvasObje.SetActive(true);
        killCamGO.SetActive(false);
        playerHealthArmorGO.SetActive(true);
        inGamePanel.SetActive(true);
        if (!singleModeActive) {
            MVP(0);
            rc.resetledi = false;
            PanelTDMscoreboard.SetActive(true);
            tdmScoreboard_TweenScale.ResetToBeginning();
            tdmScoreboard_TweenScale.enabled = true;
            PanelTDMresualt.SetActive(false);
            SoundController.Static.PlayClickSound();
            StopCoroutine(_zorunluSpawn);
            zorunluSpawnAktif = false;
            if (skip) {
                StopCoroutine(_zorunluSpawnSkip);
                skip = false;
            }
            SpawnButtonlariniKapat();
            if (tutorActive) {
                rc.waitBeforeRespawn = 0;
            } else {
                rc.waitBeforeRespawn = 2;
            }
            if (!ghostMode) {
                Debug.Log("SpawnPlayerNGUI");
                // The unboxing cast needs "Team" set as an int; a missing property makes it throw.
                rc.SpawnPlayer((int)PhotonNetwork.player.CustomProperties["Team"]);
            } else {
                rc.SpawnPlayer(ghostPlayerTeamInt);
            }
        } else {
            SinglePlayerReklamGoster();
            SpawnButtonlariniKapat();
        }
    }

    /// <summary>
    /// Respawn from the native screen, used by its button and at the end of NativeSlider. It stops
    /// the slider, restores the game UI, refreshes the native and banner ads, stops the countdowns
    /// and spawns the same way SpawnPlayerNGUI does.
    /// </summary>
    public void SpawnPlayerNGUI_REPLAY() {
        SoundController.Static.BackgroundMusic_Singleplayer(false);
        if (nativeCoroutineActive) {
            StopCoroutine(_NativeSlider);
        }
        rc.resetledi = false;
        scoreboardPanelFFA.SetActive(false);
        inGamePanel.SetActive(true);
        canvasObje.SetActive(true);
        PanelTDM.SetActive(false);
        killCamGO.SetActive(false);
        PanelTDMscoreboard.SetActive(true);
        tdmScoreboard_TweenScale.ResetToBeginning();
        tdmScoreboard_TweenScale.enabled = true;
        nativeEkrani.SetActive(false);
        AdmobManager.Instance.NativeYenile();
        AdmobManager.Instance.RefreshBanner();
        PanelTDMresualt.SetActive(false);
        SoundController.Static.PlayClickSound();
        if (zorunluSpawnAktif) {
            StopCoroutine(_zorunluSpawn);
            zorunluSpawnAktif = false;
        }
        if (skip) {
            StopCoroutine(_zorunluSpawnSkip);
            skip = false;
        }
        SpawnButtonlariniKapat();
        if (tutorActive) {
            rc.waitBeforeRespawn = 0;
        } else {
            rc.waitBeforeRespawn = 2;
        }
        if (!ghostMode) {
            rc.SpawnPlayer((int)PhotonNetwork.player.CustomProperties["Team"]);
        } else {
            rc.SpawnPlayer(ghostPlayerTeamInt);
        }
    }

    //------------REWARD EKRANI--------
    public void SpinEkraniAc() {
        rewardEkrani.SetActive(true);
        rewardEkrani.GetComponent<TweenScale>().ResetToBeginning();
        rewardEkrani.GetComponent<TweenScale>().enabled = true;
    }

    /// <summary>
    /// Updates the kit counter. In nation fights it places the "UlkeInt" entry of ulkeInfo on side
    /// A and the "GelenUlke" entry on side B when the player is on team 1, and swaps them for any
    /// other team. Both indices must be valid in ulkeInfo.name and ulkeInfo.spriteName.
    /// </summary>
    public void UlkeIsimUpdate() {
        healthKalanLabel.text = "" + toplamCanKutusu;
        if (rc.nationFight) {
            scoreboardPanelFFA.SetActive(false);
            teamASpriteInGame.SetActive(true);
            teamBSpriteScoreInGame.SetActive(true);
            ulkeInt = PlayerPrefs.GetInt("UlkeInt", 0);
            rakipUlkeInt = PlayerPrefs.GetInt("GelenUlke", 0);
            playerTeam = (int)PhotonNetwork.player.CustomProperties["Team"];
            if (playerTeam == 1) {
                teamAtext.text = "" + ulkeInfo.name[ulkeInt];
                teamASprite.GetComponent<UISprite>().spriteName = ulkeInfo.spriteName[ulkeInt];
                teamBtext.text = "" + ulkeInfo.name[rakipUlkeInt];
                teamBSprite.GetComponent<UISprite>().spriteName = ulkeInfo.spriteName[rakipUlkeInt];

                teamASpriteInGame.GetComponent<UISprite>().spriteName = ulkeInfo.spriteName[ulkeInt];
                teamBSpriteScoreInGame.GetComponent<UISprite>().spriteName = ulkeInfo.spriteName[rakipUlkeInt];

            } else {
                teamAtext.text = "" + ulkeInfo.name[rakipUlkeInt];
                teamASprite.GetComponent<UISprite>().spriteName = ulkeInfo.spriteName[rakipUlkeInt];
                teamBtext.text = "" + ulkeInfo.name[ulkeInt];
                teamBSprite.GetComponent<UISprite>().spriteName = ulkeInfo.spriteName[ulkeInt];

                teamASpriteInGame.GetComponent<UISprite>().spriteName = ulkeInfo.spriteName[rakipUlkeInt];
                teamBSpriteScoreInGame.GetComponent<UISprite>().spriteName = ulkeInfo.spriteName[ulkeInt];
            }
        }
    }

    private IEnumerator BotCheck() {
        if (botlu) {
            yield break;
        } else {
            yield break;
        }
    }

    /// <summary>
    /// Shows only the weapon icon at weaponID for report row 0, 1 or 2. A weaponID of -1 hides all
    /// icons in the row, and rows other than 0–2 are ignored.
    /// </summary>
    private void FindUsedWeaponForReport(int reportID, int weaponID) {
        if (reportID == 0) {
            
            for (int i = 0; i < kullanilanSilahNGUI0.Length; i++) {
                if (weaponID == i) {
                    kullanilanSilahNGUI0[i].SetActive(true);
                } else {
                    kullanilanSilahNGUI0[i].SetActive(false);
                }
            }
        } else if (reportID == 1) {
            for (int i = 0; i < kullanilanSilahNGUI1.Length; i++) {
                if (weaponID == i) {
                    kullanilanSilahNGUI1[i].SetActive(true);
                } else {
                    kullanilanSilahNGUI1[i].SetActive(false);
                }
            }
        } else if (reportID == 2) {
            for (int i = 0; i < kullanilanSilahNGUI2.Length; i++) {
                if (weaponID == i) {
                    kullanilanSilahNGUI2[i].SetActive(true);
                } else {
                    kullanilanSilahNGUI2[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Redraws rows 0 to GameSettings.actionReportsLimit-1 from rc.actionReports every 0.1 s, so
    /// the label and reportBG arrays need that many entries. Normally it redraws only when
    /// GameSettings.updateActionReports is set, then clears the flag. With either ghost flag it
    /// redraws on every pass. A row whose left or right text is empty keeps the text drawn there
    /// before.
    /// </summary>
    private IEnumerator ActionUpdate() {
        if (!Spawner.Static.ghostModeTest && !ghostMode) {
            if (GameSettings.updateActionReports) {
                for (int i = 0; i < GameSettings.actionReportsLimit; i++) {
                    if (i < rc.actionReports.Count) {
                        composeText = string.Empty;
                        if (rc.actionReports[i].leftText != string.Empty) {
                            // The color prefix and the closing "[-]" are NGUI color markup around
                            // the name.
                            vuranNGUI[i].text = rc.actionReports[i].leftTextColor + rc.actionReports[i].leftText + "[-]";
                        }
                        FindUsedWeaponForReport(i, rc.actionReports[i].middleText);
                        if (rc.actionReports[i].rightText != string.Empty) {
                            vurulanNGUI[i].text = rc.actionReports[i].rightTextColor + rc.actionReports[i].rightText + "[-]";
                        }
                        reportBG[i].SetActive(true);
                    } else {                           
                        reportBG[i].SetActive(false);
                        vuranNGUI[i].text = string.Empty;
                        vurulanNGUI[i].text = string.Empty;
                        FindUsedWeaponForReport(i, -1);
                    }
                }
                GameSettings.updateActionReports = false;
            }
        } else {
            for (int i = 0; i < GameSettings.actionReportsLimit; i++) {
                if (i < rc.actionReports.Count) {
                    if (rc.actionReports[i].leftText != string.Empty) {
                        vuranNGUI[i].text = rc.actionReports[i].leftTextColor + rc.actionReports[i].leftText + "[-]";
                    }
                    FindUsedWeaponForReport(i, rc.actionReports[i].middleText);
                    if (rc.actionReports[i].rightText != string.Empty) {
                        vurulanNGUI[i].text = rc.actionReports[i].rightTextColor + rc.actionReports[i].rightText + "[-]";
                    }
                    reportBG[i].SetActive(true);
                } else {
                    vuranNGUI[i].text = string.Empty;
                    vurulanNGUI[i].text = string.Empty;
                    FindUsedWeaponForReport(i, -1);
                    reportBG[i].SetActive(false);
                }
            }
            GameSettings.updateActionReports = false;
        }
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(ActionUpdate());
    }

    /// <summary>
    /// Redraws chat every 0.1 s while GameSettings.updateChatMessages is set. A message shows while
    /// its timer is above 0, in green when the sender's team equals GameSettings.ourTeam and in red
    /// otherwise. Slots with no message or an expired timer are cleared.
    /// </summary>
    private IEnumerator ChatUpdate() {
        if (GameSettings.updateChatMessages) {
            for (int i = 0; i < chatMessages.Length; i++) {
                if (i < rc.mc.messages.Count && rc.mc.messages[i].timer > 0.0f) {
                    composeText = string.Empty;
                    if (rc.mc.messages[i].isTeamChat != string.Empty) {
                    }
                    composeText = composeText + rc.mc.messages[i].senderName + ": ";
                    composeText += rc.mc.messages[i].text;
                    if (rc.mc.messages[i].senderTeamID == GameSettings.ourTeam) {
                        chatMessages[i].color = Color.green;
                    } else {
                        chatMessages[i].color = Color.red;
                    }
                    chatMessages[i].text = composeText;
                } else {
                    chatMessages[i].text = string.Empty;
                }
            }
            GameSettings.updateChatMessages = false;
        }
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(ChatUpdate());
    }

    /// <summary>
    /// Sets the redraw flag so the next ChatUpdate pass rebuilds the chat lines.
    /// </summary>
    private IEnumerator ClearChat() {
        GameSettings.updateChatMessages = true;
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// While the round time is under 3, the time sound plays about once per second (0.9 + 0.1 s).
    /// Otherwise the coroutine polls every 0.1 s.
    /// </summary>
    private IEnumerator ZamanKontrol() {
        if (rc.currentRoundTime < 3) {
            SoundController.Static.PlayTime();
            yield return new WaitForSeconds(0.9f);
        }
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(ZamanKontrol());
    }

    /// <summary>
    /// Main HUD loop, every 0.1 s. It draws the scores and round time, HP and armor on a 1000
    /// scale, and the ammo text. When rc.currentGameStatus is not 0 it shows the result: status 1
    /// is a win only for team 1, status 2 only for team 2, and 3 is a draw. Each case sets
    /// victoryState and calls SonucAnnouncer, which acts only once per round.
    /// </summary>
    IEnumerator UIRESET() {
        if (rc.currentGameMode == "TDM") {
            // In ghost mode the score labels show Spawner's kill and death counts, swapped between
            // ghost team 0 and any other team.
            if (ghostMode) {
                if (Spawner.Static.ghostTeamID == 0) {
                    scoreLabel_A.text = "" + Spawner.Static.ghostKill;
                    scoreLabel_B.text = "" + Spawner.Static.ghostDeath;
                    timeLabel.text = "" + rc.roundTimeString;
                } else {
                    scoreLabel_A.text = "" + Spawner.Static.ghostDeath;
                    scoreLabel_B.text = "" + Spawner.Static.ghostKill;
                    timeLabel.text = "" + rc.roundTimeString;
                }
            } else {
                scoreLabel_A.text = "" + rc.teamAScore.ToString();
                scoreLabel_B.text = "" + rc.teamBScore.ToString();
                timeLabel.text = "" + rc.roundTimeString;
            }
        }
        if (rc.currentGameMode == "FFA") {
                timeLabel.text = "" + rc.roundTimeString;
        }
              
        if (rc.ourPlayer && !rc.ourPlayer.playerKilled) {
            hpText.text = rc.currentHP.ToString() + "";
            hpSlider.value = rc.currentHP / 1000f;
            
            armorText.text = rc.currentArmor.ToString()+"";
            armorSlider.value = rc.currentArmor / 1000f;
            if (rc.ourPlayer.playerWeapons.currentSelectedWeapon) {

                WeaponAndAmmoText.text = rc.ourPlayer.playerWeapons.currentSelectedWeapon.wSettings.bulletsPerClip.ToString() + " / " + rc.ourPlayer.playerWeapons.currentSelectedWeapon.wSettings.reserveBullets.ToString();

                // An empty clip requests a reload. If the reserve is also empty, the weapon index
                // goes up on every 0.1 s pass while both stay at 0.
                if (rc.ourPlayer.playerWeapons.currentSelectedWeapon.wSettings.bulletsPerClip == 0) {
                    GameSettings.mobileReloading = true;
                    if (rc.ourPlayer.playerWeapons.currentSelectedWeapon.wSettings.reserveBullets == 0) {
                        GameSettings.switchWeaponIndex++;
                        Debug.Log("SilahDegisti");
                    }
                }
            } else {  
                WeaponAndAmmoText.text = "";               
            }            
        } else {
            hpSlider.value = 0;
            hpText.text = "";
            armorSlider.value = 0;
            armorText.text = "";
            WeaponAndAmmoText.text = "";
        }
        cashText.text = (GameSettings.cnst - rc.totalCash) + " $";

        if (!odulKazandiMi) {

            if (rc.currentGameMode == "TDM") {
                respawnTimeText_TDM_End.text = "" + (int)rc.currentRoundTime + " Sec.";
                if (rc.currentGameStatus == 1) {
                    coinTotalGO.SetActive(true);
                    canvasObje.SetActive(false);
                    killCamGO.SetActive(false);
                    PanelTDM.SetActive(true);

                    if (GameSettings.ourTeam == 1) {
                        victoryState = 1;
                        victoryGO.SetActive(true);
                        defeatGO.SetActive(false);
                        drawGO.SetActive(false);
                        SonucAnnouncer();
                    } else {
                        victoryState = 2;
                        victoryGO.SetActive(false);
                        drawGO.SetActive(false);
                        defeatGO.SetActive(true);
                        SonucAnnouncer();
                    }
                }

                if (rc.currentGameStatus == 2) {
                    coinTotalGO.SetActive(true);
                    canvasObje.SetActive(false);
                    killCamGO.SetActive(false);
                    PanelTDM.SetActive(true);

                    if (GameSettings.ourTeam == 2) {
                        drawGO.SetActive(false);
                        victoryGO.SetActive(true);
                        defeatGO.SetActive(false);
                        victoryState = 1;
                        SonucAnnouncer();
                    } else {
                        victoryState = 2;
                        SonucAnnouncer();
                        victoryGO.SetActive(false);
                        defeatGO.SetActive(true);
                        drawGO.SetActive(false);
                    }
                }

                if (rc.currentGameStatus == 3) {
                    victoryGO.SetActive(false);
                    defeatGO.SetActive(false);
                    drawGO.SetActive(true);
                    coinTotalGO.SetActive(true);
                    victoryState = 3;
                    SonucAnnouncer();
                    canvasObje.SetActive(false);
                    killCamGO.SetActive(false);
                    PanelTDM.SetActive(true);
                    odulKazandiMi = false;

                }

                // Status 0 means the round is running. Any other status hides the in-game panel
                // and shows butonlarEnd.
                if (rc.currentGameStatus == 0) {
                    butonlar.SetActive(true);
                    butonlarEnd.SetActive(false);
                    victoryGO.SetActive(false);
                    defeatGO.SetActive(false);
                    drawGO.SetActive(false);
                }
                else {
                    inGamePanel.SetActive(false);
                    particleCamera.enabled = true;
                    butonlar.SetActive(false);
                    butonlarEnd.SetActive(true);
                }
            }

            if (rc.currentGameMode == "FFA") {
                if (rc.currentGameStatus == 3) {
                    canvasObje.SetActive(false);
                    scoreboardPanelFFA.SetActive(true);
                }
                if (rc.currentGameStatus == 0) {
                    butonlar.SetActive(true);
                    butonlarEnd.SetActive(false);
                } else {
                    inGamePanel.SetActive(false);
                    butonlar.SetActive(false);
                    butonlarEnd.SetActive(true);
                }
            }
            rewardEkrani.SetActive(false);
        } else {
            PanelTDM.SetActive(false);
            scoreboardPanelFFA.SetActive(false);
        }
        
        // Runs after the result logic. While the game canvas is visible, the scoreboard panels and
        // particle camera are forced off; otherwise the particle camera and coinTotalGO are shown.
        if (canvasObje.activeInHierarchy) {
            particleCamera.enabled = false;
            rc.showScoreBoard = false;
            scoreboardPanelFFA.SetActive(false);
            PanelTDM.SetActive(false);
        } else {
            particleCamera.enabled = true;
            coinTotalGO.SetActive(true);
        }
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(UIRESET());
    }

    /// <summary>
    /// Runs once per round end because it clears sonucAnnouncerAktif. It stops the spawn countdowns
    /// and shows the scoreboard. Depending on victoryState it moves rank stars in ranked games,
    /// calls QuestController.WinEkle on a win, increases the stored win, loss or draw count and
    /// plays the result sound.
    /// </summary>
    public void SonucAnnouncer() {

        if (sonucAnnouncerAktif) {
            
            Static.ZorunluSpawnlariKapat();
            PanelTDMscoreboard.SetActive(true);
            scoreboardBack_Ingame.SetActive(false);
            settingsEkrani.SetActive(false);
            if (victoryState == 1) {
                if (rankedGame) {
                    StartRankSystem(true, true);
                }
                QuestController.instance.WinEkle(mapIndex);
                totalWin = PlayerPrefs.GetInt("Win_Stat", 0);
                totalWin = totalWin + 1;
                PlayerPrefs.SetInt("Win_Stat", totalWin);
                SoundController.Static.PlayVictory();
                ParticleManager.Static.PlayConfetti();
            } else if (victoryState == 2) {
                if (rankedGame) {
                    StartRankSystem(true, false);
                }
                totalLose = PlayerPrefs.GetInt("Lose_Stat", 0);
                totalLose = totalLose + 1;
                PlayerPrefs.SetInt("Lose_Stat", totalLose);
                SoundController.Static.PlayDefeat();
            } else if (victoryState == 3) {
                if (rankedGame) {
                    // A draw only redraws the rank panel; the star count does not change.
                    StartRankSystem(false, false);
                }
                totalDraw = PlayerPrefs.GetInt("Draw_Stat", 0);
                totalDraw = totalDraw + 1;
                PlayerPrefs.SetInt("Draw_Stat", totalDraw);
                SoundController.Static.PlayDraw();
            }

            sonucAnnouncerAktif = false;
        }
    }

    /// <summary>
    /// Restores six saved button positions in world space. A key that was never saved reads as 0,
    /// which places that button at the origin. Start calls it only outside the tutorial.
    /// </summary>
    public void KontrolLoad() {
        float fx = PlayerPrefs.GetFloat("FireX", 0);
        float fy = PlayerPrefs.GetFloat("FireY", 0);
        float fz = PlayerPrefs.GetFloat("FireZ", 0);

        float ax = PlayerPrefs.GetFloat("AimX", 0);
        float ay = PlayerPrefs.GetFloat("AimY", 0);
        float az = PlayerPrefs.GetFloat("AimZ", 0);

        float rx = PlayerPrefs.GetFloat("ReloadX", 0);
        float ry = PlayerPrefs.GetFloat("ReloadY", 0);
        float rz = PlayerPrefs.GetFloat("ReloadZ", 0);

        float wx = PlayerPrefs.GetFloat("WeaponX", 0);
        float wy = PlayerPrefs.GetFloat("WeaponY", 0);
        float wz = PlayerPrefs.GetFloat("WeaponZ", 0);

        float jx = PlayerPrefs.GetFloat("jumpX", 0);
        float jy = PlayerPrefs.GetFloat("jumpY", 0);
        float jz = PlayerPrefs.GetFloat("jumpZ", 0);

        float hx = PlayerPrefs.GetFloat("HealthX", 0);
        float hy = PlayerPrefs.GetFloat("HealthY", 0);
        float hz = PlayerPrefs.GetFloat("HealthZ", 0);


        fireButton.transform.position = new Vector3(fx, fy, fz);
        aimButton.transform.position = new Vector3(ax, ay, az);
        reloadButton.transform.position = new Vector3(rx, ry, rz);
        weaponButton.transform.position = new Vector3(wx, wy, wz);
        jumpButton.transform.position = new Vector3(jx, jy, jz);
        healthButton.transform.position = new Vector3(hx, hy, hz);
    }

    /// <summary>
    /// Uses a kit. It ends the tutorial health step if that step is waiting, plays the remote
    /// recovery particles, lowers toplamCanKutusu and starts CanVerStart.
    /// </summary>
    public void CanVer() {

        if (tutorActive) {
            if (!healthTutorEnded) {
                HealthTutorBitir();
                healthTutorEnded = true;
            }
        }

        rc.ourPlayer.RecoveryParticleRemote();
        toplamCanKutusu = toplamCanKutusu - 1;
        healthKalanLabel.text = "+" + toplamCanKutusu;
        StartCoroutine(CanVerStart());
    }

    public void CanKutusuReset() {
        healthKalanLabel.text = "+" + toplamCanKutusu;
    }

    /// <summary>
    /// Heals in up to five steps one second apart, each adding 200 to the Photon "PlayerHP"
    /// property. Once HP reaches 1000, the value is written again as 1000 and the loop stops.
    /// Example: 500 goes to 700, then 900, then 1100, which is written as 1000 on the third step.
    /// </summary>
    private IEnumerator CanVerStart() {
        // toplamCanKutusu was already lowered in CanVer, so the button hides when the last kit is
        // used.
        if (toplamCanKutusu < 1) {
            healthButtonGO.SetActive(false);
        }
        ParticleManager.Static.PlayRecoveryParticles();
        for (int j = 0; j < 5; j++) {
            hpEffect.SetActive(true);
            hpEffectTweenAlpha.ResetToBeginning();
            hpEffectTweenAlpha.enabled = true;
            SoundController.Static.PlayHealth();
            HP = (int)PhotonNetwork.player.CustomProperties["PlayerHP"];
            HP = HP + 200;
            ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable();
            setPlayerProperties.Add("PlayerHP", HP);
            PhotonNetwork.player.SetCustomProperties(setPlayerProperties);
            if (HP >= 1000) {
                hpEffect.SetActive(false);
                HP = 1000;
                ExitGames.Client.Photon.Hashtable setPlayerPropertiesSon = new ExitGames.Client.Photon.Hashtable();
                setPlayerPropertiesSon.Add("PlayerHP", HP);
                PhotonNetwork.player.SetCustomProperties(setPlayerPropertiesSon);
                hpEffect.SetActive(false);
                ParticleManager.Static.recoveryGO.SetActive(false);
                yield break;
            } else {
                yield return new WaitForSeconds(1f);
                hpEffect.SetActive(false);
            }
        }
        ParticleManager.Static.recoveryGO.SetActive(false);
    }

    
    public void Vampire(int gelenCan) {
        StartCoroutine(VampireCanVer(gelenCan));
    }

    /// <summary>
    /// Adds gelenCan to HP only while HP is below 1000, caps it at 1000, and shows the effect for
    /// 0.7 s. Example: 950 + 80 is written as 1000.
    /// </summary>
    private IEnumerator VampireCanVer(int gelenCan) {
        HP = (int)PhotonNetwork.player.CustomProperties["PlayerHP"];
        if (HP < 1000) {
            hpVampireEffect.SetActive(true);
            hpVampireTweenAlpha.ResetToBeginning();
            hpVampireTweenAlpha.enabled = true;
            HP = HP + gelenCan;
            if (HP >= 1000) {
                hpEffect.SetActive(false);
                HP = 1000;
                ExitGames.Client.Photon.Hashtable setPlayerPropertiesSon = new ExitGames.Client.Photon.Hashtable();
                setPlayerPropertiesSon.Add("PlayerHP", HP);
                PhotonNetwork.player.SetCustomProperties(setPlayerPropertiesSon);
                hpVampireEffect.SetActive(false);
                yield break;
            } else {
                ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable();
                setPlayerProperties.Add("PlayerHP", HP);
                PhotonNetwork.player.SetCustomProperties(setPlayerProperties);
            }
            yield return new WaitForSeconds(0.7f);
            hpVampireEffect.SetActive(false);
        }
    }

    public void VampireArmor(int gelenArmor) {
        StartCoroutine(VampireArmorVer(gelenArmor));
    }

    /// <summary>
    /// Armor version of VampireCanVer, capped at maxArmor. Example: with a cap of 150, armor 120 +
    /// 50 is written as 150.
    /// </summary>
    private IEnumerator VampireArmorVer(int gelenArmor) {
        ARMOR = (int)PhotonNetwork.player.CustomProperties["PlayerArmor"];
        if (ARMOR < maxArmor) {
            armorVampireEffect.SetActive(true);
            armorVampireTweenAlpha.ResetToBeginning();
            armorVampireTweenAlpha.enabled = true;
            ARMOR = ARMOR + gelenArmor;
            if (ARMOR >= maxArmor) {
                hpEffect.SetActive(false);
                ARMOR = maxArmor;
                ExitGames.Client.Photon.Hashtable setPlayerPropertiesSon = new ExitGames.Client.Photon.Hashtable();
                setPlayerPropertiesSon.Add("PlayerArmor", ARMOR);
                PhotonNetwork.player.SetCustomProperties(setPlayerPropertiesSon);
                armorVampireEffect.SetActive(false);
                yield break;
            } else {
                ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable();
                setPlayerProperties.Add("PlayerArmor", ARMOR);
                PhotonNetwork.player.SetCustomProperties(setPlayerProperties);
            }
            yield return new WaitForSeconds(0.7f);
            armorVampireEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Starts the health regeneration loop only once. The flag is never cleared, so later calls do
    /// nothing.
    /// </summary>
    public void StartHealthRegeneretion() {
        if (!healGenerationAktif) {
            StartCoroutine(HealthRegeneretion());
            healGenerationAktif = true;
        }
     
    }
    
    /// <summary>
    /// Roughly once per second, adds 50 HP, capped at 1000, while HP is above 0 and below 1000. At
    /// 0 or at full HP it waits and checks again about a second later. Example: 980 becomes 1000.
    /// </summary>
    private IEnumerator HealthRegeneretion() {
        yield return new WaitForSeconds(0.7f);
        HP = (int)PhotonNetwork.player.CustomProperties["PlayerHP"];
        // & on two bools evaluates both sides and gives the same result as && here.
        if (HP < 1000 & HP > 0) {
            canDoldurEffect.SetActive(true);
            yield return new WaitForSeconds(0.15f);
            HP = Mathf.Min(HP + 50, 1000);
            ExitGames.Client.Photon.Hashtable setPlayerPropertiesSon = new ExitGames.Client.Photon.Hashtable();
            setPlayerPropertiesSon.Add("PlayerHP", HP);
            PhotonNetwork.player.SetCustomProperties(setPlayerPropertiesSon);
            canDoldurEffect.SetActive(false);
            yield return new WaitForSeconds(0.15f);
        } else {
            yield return new WaitForSeconds(0.3f);
        }
        StartCoroutine(HealthRegeneretion());
    }

    /// <summary>
    /// Same once-only guard as StartHealthRegeneretion.
    /// </summary>
    public void StartArmorRegeneretion() {
        if (!armorRegenenerationAktif) {
            StartCoroutine(ArmorRegeneretion());
            armorRegenenerationAktif = true;
        }
    }

    /// <summary>
    /// Adds 50 armor about once per second, capped at maxArmor. When armor is at the cap it checks
    /// again every 0.7 s.
    /// </summary>
    private IEnumerator ArmorRegeneretion() {
        yield return new WaitForSeconds(0.7f);
        ARMOR = (int)PhotonNetwork.player.CustomProperties["PlayerArmor"];
        if (ARMOR < maxArmor) {
            armorRegeneretionEffect.SetActive(true);
            yield return new WaitForSeconds(0.15f);
            ARMOR = Mathf.Min(ARMOR + 50, maxArmor);
            ExitGames.Client.Photon.Hashtable setPlayerPropertiesSon = new ExitGames.Client.Photon.Hashtable();
            setPlayerPropertiesSon.Add("PlayerArmor", ARMOR);
            PhotonNetwork.player.SetCustomProperties(setPlayerPropertiesSon);
            armorRegeneretionEffect.SetActive(false);
            yield return new WaitForSeconds(0.15f);
        }      
        StartCoroutine(ArmorRegeneretion());
    }

    /// <summary>
    /// Fire press sets the mobile firing flag. In the tutorial it only marks the fire step done;
    /// FireTutorBitir's timer starts the next step.
    /// </summary>
    public void AteseBasla() {
        GameSettings.mobileFiring = true;
        if (tutorActive) {
            if (!fireTutorEnded) {
                fireTutorEnded = true;
            }
        }
    }

    /// <summary>
    /// Fire release clears the mobile firing flag.
    /// </summary>
    public void AtesiDurdur() {
        GameSettings.mobileFiring = false;
    }

    public void Jump() {
        GameSettings.mobileJumping = true;
    }

    /// <summary>
    /// Sets the mobile aim flag. The first press after the aim prompt appears finishes that
    /// tutorial step.
    /// </summary>
    public void Aim() {
        GameSettings.mobileAiming = true;
        if (tutorActive) {
            if (!aimTutorEnded) {
                AimTutorBitir();
                aimTutorEnded = true;
            }
        }
    }

    /// <summary>
    /// Sets the aim flag again only while sniperScope is active.
    /// </summary>
    public void AimKapat() {
        if (sniperScope.activeSelf) {
            Aim();
        }
    }

    /// <summary>
    /// Moves the weapon switch index forward. The first press after the change prompt appears
    /// finishes that tutorial step.
    /// </summary>
    public void ChangeWeapon() {
        GameSettings.switchWeaponIndex++;
        if (tutorActive) {
            if (!changeTutorEnded) {
                ChangeTutorBitir();
                changeTutorEnded = true;
            }
        }
    }

    /// <summary>
    /// Sets the mobile reload flag. The first press after the reload prompt appears finishes that
    /// tutorial step.
    /// </summary>
    public void Reload() {
        Debug.Log("Reload 0");
        GameSettings.mobileReloading = true;
        if (tutorActive) {
            Debug.Log("Reload 1");
            if (!reloadTutorEnded) {
                Debug.Log("Reload 2");
                ReloadTutorBitir();
                reloadTutorEnded = true;
            }
        }
    }
    
    /// <summary>
    /// A gelenCombo of 0 shows comboKill_Headshot alone. Values 1 to 9 show comboKillGO with at
    /// most one badge: 1 shows no badge, 2 to 5 also show the count, and 6 to 9 leave the count
    /// empty. Other values show comboKillGO with whichever badges were last active.
    /// </summary>
    public void ComboTextGoster(int gelenCombo,string comboText) {
        if (gelenCombo == 0) {
            comboKill_Headshot.SetActive(true);
            comboKillGO.SetActive(false);
            comboKill_Headshot.GetComponent<TweenScale>().enabled = true;
            comboKill_Headshot.GetComponent<TweenScale>().ResetToBeginning();
            comboKill_Headshot.GetComponent<TweenAlpha>().enabled = true;
            comboKill_Headshot.GetComponent<TweenAlpha>().ResetToBeginning();
        } else {
            comboKill_Headshot.SetActive(false);
            comboKillGO.SetActive(true);
            comboKillGO.GetComponent<TweenScale>().enabled = true;
            comboKillGO.GetComponent<TweenScale>().ResetToBeginning();
            comboKillGO.GetComponent<TweenAlpha>().enabled = true;
            comboKillGO.GetComponent<TweenAlpha>().ResetToBeginning();
            if (gelenCombo == 1) {
                comboKill_double.SetActive(false);
                comboKill_triple.SetActive(false);
                comboKill_quad.SetActive(false);
                comboKill_penta.SetActive(false);
                comboKill_Mega.SetActive(false);
                comboKill_Moster.SetActive(false);
                comboKill_Ultra.SetActive(false);
                comboKill_HolyShit.SetActive(false);
                combotext.text = "" + comboText;
                comboKillSayisitext.text = "" + gelenCombo;
            } else if (gelenCombo == 2) {
                comboKill_double.SetActive(true);
                comboKill_triple.SetActive(false);
                comboKill_quad.SetActive(false);
                comboKill_penta.SetActive(false);
                comboKill_Mega.SetActive(false);
                comboKill_Moster.SetActive(false);
                comboKill_Ultra.SetActive(false);
                comboKill_HolyShit.SetActive(false);
                combotext.text = "" + comboText;
                comboKillSayisitext.text = "" + gelenCombo;
            } else if (gelenCombo == 3) {
                comboKill_double.SetActive(false);
                comboKill_triple.SetActive(true);
                comboKill_quad.SetActive(false);
                comboKill_penta.SetActive(false);
                comboKill_Mega.SetActive(false);
                comboKill_Moster.SetActive(false);
                comboKill_Ultra.SetActive(false);
                comboKill_HolyShit.SetActive(false);
                combotext.text = "" + comboText;
                comboKillSayisitext.text = "" + gelenCombo;
            } else if (gelenCombo == 4) {
                comboKill_double.SetActive(false);
                comboKill_triple.SetActive(false);
                comboKill_quad.SetActive(true);
                comboKill_penta.SetActive(false);
                comboKill_Mega.SetActive(false);
                comboKill_Moster.SetActive(false);
                comboKill_Ultra.SetActive(false);
                comboKill_HolyShit.SetActive(false);
                combotext.text = "" + comboText;
                comboKillSayisitext.text = "" + gelenCombo;
            } else if (gelenCombo == 5) {
                comboKill_double.SetActive(false);
                comboKill_triple.SetActive(false);
                comboKill_quad.SetActive(false);
                comboKill_penta.SetActive(true);
                comboKill_Mega.SetActive(false);
                comboKill_Moster.SetActive(false);
                comboKill_Ultra.SetActive(false);
                comboKill_HolyShit.SetActive(false);
                combotext.text = "" + comboText;
                comboKillSayisitext.text = "" + gelenCombo;
            } else if (gelenCombo == 6) {
                comboKill_double.SetActive(false);
                comboKill_triple.SetActive(false);
                comboKill_quad.SetActive(false);
                comboKill_penta.SetActive(false);
                comboKill_Mega.SetActive(true);
                comboKill_Moster.SetActive(false);
                comboKill_Ultra.SetActive(false);
                comboKill_HolyShit.SetActive(false);
                combotext.text = "" + comboText;
                comboKillSayisitext.text = "";
            } else if (gelenCombo == 7) {
                comboKill_double.SetActive(false);
                comboKill_triple.SetActive(false);
                comboKill_quad.SetActive(false);
                comboKill_penta.SetActive(false);
                comboKill_Mega.SetActive(false);
                comboKill_Moster.SetActive(true);
                comboKill_Ultra.SetActive(false);
                comboKill_HolyShit.SetActive(false);
                combotext.text = "" + comboText;
                comboKillSayisitext.text = "";
            } else if (gelenCombo == 8) {
                comboKill_double.SetActive(false);
                comboKill_triple.SetActive(false);
                comboKill_quad.SetActive(false);
                comboKill_penta.SetActive(false);
                comboKill_Mega.SetActive(false);
                comboKill_Moster.SetActive(false);
                comboKill_Ultra.SetActive(true);
                comboKill_HolyShit.SetActive(false);
                combotext.text = "" + comboText;
                comboKillSayisitext.text = "";
            } else if (gelenCombo == 9) {
                comboKill_double.SetActive(false);
                comboKill_triple.SetActive(false);
                comboKill_quad.SetActive(false);
                comboKill_penta.SetActive(false);
                comboKill_Mega.SetActive(false);
                comboKill_Moster.SetActive(false);
                comboKill_Ultra.SetActive(false);
                comboKill_HolyShit.SetActive(true);
                combotext.text = "" + comboText;
                comboKillSayisitext.text = "";
            }
        }
    }

    public void ComboLabelKapa() {
        comboKillGO.SetActive(false);
    }
    
    //AVCIMIYIM - KAN EFEKTI

    public void StartKanEfectCheck() {
        StartCoroutine(EkranKanEffectCheck());
    }
    
    /// <summary>
    /// Checks "PlayerHP" every second. Below 500 it shows kanEffectEkranGo and healthAlarm once;
    /// the flag stops the tween from restarting while HP stays low. At 500 or more it hides both.
    /// </summary>
    private IEnumerator EkranKanEffectCheck() {
        yield return new WaitForSeconds(0.5f);
        HP = (int)PhotonNetwork.player.CustomProperties["PlayerHP"];
        if (HP < 500 && !kanEffectEkranAktif) {
            kanEffectEkranAktif = true;
            KanEffectGoster();
        } else if (HP >= 500) {
            KanEffectKapat();
            kanEffectEkranAktif = false;
        }
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(EkranKanEffectCheck());
    }

    public void KanEffectGoster() {
        healthAlarm.SetActive(true);
        kanEffectEkranGo.SetActive(true);
        kanEffectEkran_TweenAlpha.enabled = true;
        kanEffectEkran_TweenAlpha.ResetToBeginning();
    }

    public void KanEffectKapat() {
        healthAlarm.SetActive(false);
        kanEffectEkranGo.SetActive(false);
    }

    //----------------CHAT-----------------

    public void TeamChat() {
        // Toggles the chat input. When opening, it removes focus and calls
        // MultiplayerChat.TeamChat; in both cases it forces a chat redraw.
        if (chatInputGO.activeInHierarchy) {
            chatInputGO.SetActive(false);
        } else {
            chatInputGO.SetActive(true);
            uiInputChat.RemoveFocus();
        }
        SoundController.Static.PlayClickSound();
        if (chatInputGO.activeInHierarchy) {
            multiplayerChatScript.TeamChat();
        }
        StartCoroutine(ClearChat());
    }

    public void Chat() {
        SoundController.Static.PlayClickSound();
        multiplayerChatScript.Chat();
        chatInputGO.SetActive(true);
    }

    /// <summary>
    /// Hides the input, sends the typed text through MultiplayerChat.SendChat_NGUI, clears it and
    /// forces a chat redraw.
    /// </summary>
    public void SendChat() {
        chatInputGO.SetActive(false);
        SoundController.Static.PlayClickSound();
        multiplayerChatScript.SendChat_NGUI(inputTextChat.text);
        inputTextChat.text = "";
        StartCoroutine(ClearChat());
    }

    //-----------SCOREBOARD-----------------

    public void ScoreboardShow() {
        // Shows the TDM scoreboard during play after refreshing the player list through
        // rc.RefreshPlayerList_AI.
        SoundController.Static.PlayClickSound();
        inGamePanel.SetActive(false);
        particleCamera.enabled = true;
        rc.RefreshPlayerList_AI();
        rc.ShowScoreboard();
        canvasObje.SetActive(false);
        PanelTDMscoreboard.SetActive(true);
        scoreboardBack_Ingame.SetActive(true);
    }

    public void ScoreboardClose() {
        SoundController.Static.PlayClickSound();
        inGamePanel.SetActive(true);
        particleCamera.enabled = false;
        rc.showScoreBoard = false;
        PanelTDM.SetActive(false);
        scoreboardPanelFFA.SetActive(false);
        canvasObje.SetActive(true);
        scoreboardBack_Ingame.SetActive(false);
    }

    /// <summary>
    /// Joins team 1: finds the room controller again, prepares the respawn, returns to play, stores
    /// team 1 for ghost spawns and calls Spawner.Static.RakipOlustur(1).
    /// </summary>
    public void TeamA() {
        Debug.Log("TeamA");
        SoundController.Static.PlayClickSound();
        rc = GameObject.Find("_RoomController(Clone)").GetComponent<RoomController>();
        rc.PrepareRespawn(1, true);
        PanelTDM.SetActive(false);
        scoreboardPanelFFA.SetActive(false);
        canvasObje.SetActive(true);
        inGamePanel.SetActive(true);
        particleCamera.enabled = false;
        ghostPlayerTeamInt = 1;
        Spawner.Static.RakipOlustur(1);
    }

    /// <summary>
    /// Joins team 2 with the same steps, passing 0 to RakipOlustur and without finding the room
    /// controller again.
    /// </summary>
    public void TeamB() {
        Debug.Log("TeamB");
        SoundController.Static.PlayClickSound();
        ghostPlayerTeamInt = 2;
        rc.PrepareRespawn(2, true);

        PanelTDM.SetActive(false);
        scoreboardPanelFFA.SetActive(false);
        canvasObje.SetActive(true);
        inGamePanel.SetActive(true);
        particleCamera.enabled = false;
        Spawner.Static.RakipOlustur(0);
    }

    /// <summary>
    /// The FFA join prepares the respawn with team 1.
    /// </summary>
    public void FFF_Join() {
        SoundController.Static.PlayClickSound();
        rc.PrepareRespawn(1, true);
        PanelTDM.SetActive(false);
        canvasObje.SetActive(true);
        inGamePanel.SetActive(true);
        particleCamera.enabled = false;
        scoreboardPanelFFA.SetActive(false);
    }

    public void Options() {
        SoundController.Static.PlayClickSound();
        rc.showOptions = true;
        rc.showScoreBoard = false;
        rc.showBuyMenu = false;

        inGamePanel.SetActive(true);
        particleCamera.enabled = false;

    }

    /// <summary>
    /// Sets rc.leavingRoom before asking Photon to leave the room.
    /// </summary>
    public void LeaveRoom() {
        SoundController.Static.PlayClickSound();
        rc.leavingRoom = true;
        PhotonNetwork.LeaveRoom();
    }
}
