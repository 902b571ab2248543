/*
 * Runs the game's main menu on Unity with NGUI widgets and Photon networking. It switches panels
 * on and off, stores the player's choices in PlayerPrefs and starts matches. Tutorial, VS and
 * single-player matches build a local room in Photon offline mode. Online quick play and custom
 * rooms disconnect from Photon, reconnect, read the room list, then join a fitting room or create
 * one through JoinCreateRoom. MapSecimKontrol, SeciliOdaKontrol, LoadingSayac and IAP_Reset each
 * start themselves again after every pass, so any StopAllCoroutines call halts all of them, and
 * callers restart the ones they still need. When OnJoinedRoom fires, the scene named by the room's
 * MapName property loads; this object survives that load, spawns a room controller in any scene
 * with build index above 1, and then destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using ExitGames.Client.Photon;

/// <summary>
/// Derives from Photon's MonoBehaviour base class. Photon invokes callbacks such as OnJoinedRoom,
/// OnPhotonCreateGameFailed and OnFailedToConnectToPhoton by method name, so renaming them stops
/// them from being called.
/// </summary>
public class ConnectMenu : Photon.MonoBehaviour {

    /// <summary>
    /// Panels and widgets from here on are wired in the Inspector. Methods in this class only
    /// toggle them with SetActive or write their text, so any field a method touches must be
    /// assigned, or that call throws a NullReferenceException.
    /// </summary>
    public GameObject modeSelectEkrani;
    public GameObject rateEkrani;
    public GameObject rateEkraniPopUp;
    public GameObject tesekkurEkrani;
    public GameObject referEkrani;
    public GameObject prizeEkrani;
    public GameObject hangarPerde;
    public GameObject freeMoneyPanel;
    public GameObject yetersizParaEkrani;
    public GameObject gold_money_buttons;
    public GameObject randomMapShowCase;
    public GameObject secilenMapShowCase;
    public GameObject gameSelectPanelleri;
    public GameObject vsPaneli;
    public GameObject customButtonGO;
    public GameObject gameSelectBackButtonGO;
    public GameObject videolarEkrani;
    public UILabel gameSelectInfo;

    public GameObject gunBildirim;
    public GameObject maskot;
    public GameObject playButton;
    public GameObject playTutorButton;
    public GameObject tutorPerdesi;
    public UILabel loadingText;
    public UILabel loadingSayacText;
    public GameObject loadingBarGO;
    public UISlider loadingBarUISlider;
    /// <summary>
    /// Holds the operation returned by SceneManager.LoadSceneAsync in Loading; its progress value
    /// drives loadingBarUISlider and loadingText until the load is done.
    /// </summary>
    AsyncOperation ao;

    /// <summary>
    /// DostRakipIsimBelirle picks a random entry here and then reads names[Random.Range(0, 20)]
    /// from it, so every entry needs at least 20 names.
    /// </summary>
    public Names[] dostRakipUlkeIsimleri;

    public GameObject quickBattleDM;
    public GameObject quickBattleTDM;
    public GameObject quickBattleNation;
    public GameObject quick1vs1;
    public GameObject loobyButtonsGO;
    /// <summary>
    /// MapSecimKontrol scans each of these toggle arrays on every pass and takes the index of the
    /// toggle that is on as its selection. For quickMapsTM, index 0 is the random-map choice.
    /// </summary>
    public UIToggle[] quickMapsDM;
    public UIToggle[] quickMapsTM;
    public UIToggle[] quickMapsVS;
    public UIToggle[] quickMapsNation;
    public UIToggle[] customMaps;
    /// <summary>
    /// Matched against quickMapsTM with a shift of one: SecilenMap[i] is shown only while toggle i
    /// + 1 is selected, so this array needs at least quickMapsTM.Length - 1 entries.
    /// </summary>
    public GameObject[] SecilenMap;
    public GameObject quest_Ekrani;

    public GameObject IAP_Ekrani;

    public GameObject coin_IAP_Ekrani;
    /// <summary>
    /// Price labels rewritten by IAP_Reset every half second once the purchaser reports it is
    /// initialized.
    /// </summary>
    public UILabel gem_100_text;
    public UILabel gem_250_text;
    public UILabel gem_500_text;
    public UILabel gem_1000_text;
    public UILabel gem_5000_text;

    public GameObject gameSelectEkrani;

    public GameObject quickDeathMatchPanel;
    public GameObject quickTeamFightPanel;
    public GameObject quickNationPanel;
    public GameObject vsPanel;
    public GameObject quickDeathMatchSeciliEffect;
    public GameObject quickTeamFightSeciliEffect;
    public GameObject quickNationSeciliEffect;
    public GameObject vsSeciliEffect;

    public UILabel serverName;

    public UILabel inputLabel;

    public GameObject profileIsimGirGo;
    public GameObject profileEkrani;

    public UILabel refreshingText;

    public UILabel createDurumText;

    public GameObject createButton;

    public GameObject silahSecimSahnesi;
    public UILabel killLimitText;
    public UIButton tdmButton;
    public UIButton ffaButton;
    public GameObject killLimitGO;
    public UILabel playerLimitLabel;
    public UILabel roomNameLabel;

    /// <summary>
    /// Guard that makes OdaAramaEkraniCalistir, which runs every frame, rebuild the room rows only
    /// once per refresh. RefreshRooms and RefreshRoomsAndPlay set it back to false after they fetch
    /// a new room list.
    /// </summary>
    bool odalariYaratti = false;

    public UIButton joinButton;

    public GameObject refreshingTextGO;
    public GameObject refreshingCustomTextGO;
    public GameObject ourTeamEkrani;
    public GameObject spinEkrani;
    public GameObject roomObje;
    public GameObject roomObjeParent;
    public GameObject girisEkrani;
    public GameObject silahSecimEkrani;
    public GameObject lobbyEkrani;
    public GameObject createEkrani;
    public GameObject kontrolSettingEkrani;
    public GameObject graphicSettingEkrani;
    public GameObject anaSettingEkrani;
    public GameObject selectServerEkrani;
    /// <summary>
    /// Replaced by a new array sized to availableRooms each time the rows are rebuilt.
    /// SeciliOdaKontrol reads a UIToggle from every element, and the L-key handler in Update reads
    /// rooms[0], so the roomObje prefab needs a UIToggle.
    /// </summary>
    public GameObject[] rooms;

    /// <summary>
    /// Map names passed as the room's MapName property. Loading later hands that value to
    /// SceneManager.LoadSceneAsync, so each entry must name a scene that is in the build.
    /// </summary>
    public string[] mapsNames;

    // Current Ui window
    [HideInInspector]
    public CurrentWindow currentWindow = CurrentWindow.Main;

    // Object holding room controller object that persist onto each scene
    public GameObject roomControllerPrefab;

    public GameObject buySpotPrefab;

    public Texture2D background;

    // Default map preview when no preview is set
    public Texture2D defaultMapPreview;

    /// <summary>
    /// 0 means the map comes straight from selectedMap; any other value is a random offset chosen
    /// in MapSecimKontrol. Map lookups use mapsNames[selectedMap + randomMapInt - 1]: with random
    /// toggle 0 and a roll of 3 this is mapsNames[2], and with toggle 2 picked and randomMapInt 0
    /// it is mapsNames[1].
    /// </summary>
    int randomMapInt;
    /// <summary>
    /// Written by MapSecimKontrol's nation branch and overwritten by each pick in
    /// DostRakipIsimBelirle. QuickJoinNation and QuickJoinCreateRoomNation store it as "GelenUlke",
    /// which OnJoinedRoom sends as RakipUlkeInt.
    /// </summary>
    int randomUlke;

    [Serializable]
    public class AvailableMaps {
        # region Public Variables
        public string mapName;
        public Texture mapPreview;
        #endregion
    }
    // Avaialble maps to be played
    public AvailableMaps[] availableMaps;

    CloudRegionCode selectedRegion = CloudRegionCode.eu;

    // Network version (used for network compatblity control)
    string buildVersion = "2.2";
    /// <summary>
    /// Passed to every PhotonNetwork.ConnectUsingSettings call in this class. Photon only matches
    /// players who connect with the same version string, so changing it separates new clients from
    /// older ones.
    /// </summary>
    string networkVersion = "1.37";

    // Refreshing rooms gui and stats params
    Vector2 browseWindowSize = new Vector2(750, 500);
    Vector2 roomBrowserScroll = Vector2.zero;
    string roomName = string.Empty;
    int totalPlayers = 0;
    int totalRooms = 0;
    bool createRoom = false;

    // Room config options
    int[] playerLimits = new int[]{ 4,4,4,4,4,4,4,4 };
    int selectedPlayerLimit = 0;

    /// <summary>
    /// selectedGameMode indexes this array: TDM() sets 0 and FFA() sets 1. CreateRoom also uses the
    /// same index for roundDurations, so both arrays need matching lengths.
    /// </summary>
    string[] gameModes = new string[]{ "TDM", "FFA" };
    int selectedGameMode = 0;

    int[] roundDurations = new int[] { 240, 240 };

    /// <summary>
    /// KillLimitArttir caps the index at 3, which is killLimits.Length - 1. The default index 1
    /// gives a kill limit of 50.
    /// </summary>
    int[] killLimits = new int[] { 25, 50, 75, 100 };
    int selectedKillLimit = 1;

    // Array of mao nane, map config option
    int selectedMap = 0;
    /// <summary>
    /// Index chosen from the nation toggles in MapSecimKontrol and translated there into
    /// randomUlke.
    /// </summary>
    int selectedRakipUlke = 0;

    // Whether we are loading level or not
    bool loadingMap = false;

    // Room refreshing vars
    bool refreshingRooms = false;
    /// <summary>
    /// Row index under the mouse in BrowseRoomsWindow, or -1 for none. Rows that are not hovered
    /// are drawn at 35 percent alpha.
    /// </summary>
    int roomFieldCurrentlyHovering = -1;
    /// <summary>
    /// -1 means no room is selected. SeciliOdaKontrol sets it from the row toggles every 0.1
    /// seconds, and Join and the Connect button index availableRooms with it.
    /// </summary>
    int selectedRoom = -1;
    /// <summary>
    /// Captured once per refresh with PhotonNetwork.GetPing and shown in the Ping column of every
    /// row, so it is the client's ping, not a per-room figure.
    /// </summary>
    int currentPing = -1;
    /// <summary>
    /// Starts as an empty array rather than null, so the Length checks in QuickPlayHazirlik,
    /// CustomPlay and Join work before the first refresh.
    /// </summary>
    RoomInfo[] availableRooms = new RoomInfo[0];

    // Player name vars
    string playerName = string.Empty;
    /// <summary>
    /// Edit buffer for ProfileWindow's text field; playerName changes only when Save is pressed.
    /// </summary>
    string tmpPlayerName;

    // General prefs
    string playerNamePrefsName = "PlayerName";
    string playerLimitPrefsName = "SelectedPlayerLimit";
    string gameModePrefsName = "SelectedGameMode";
    string selectedMapPrefsName = "SelectedMap";

    // Options cnotroller
    OptionsSettings os;

    /// <summary>
    /// mapKontrol gates the whole MapSecimKontrol poll. At most one of the five mode flags below is
    /// meant to be true; MapSecimKontrol tests them in the order DM, TM, 1v1, Nation, Custom, so if
    /// several are true the earliest one wins. TM is the default.
    /// </summary>
    bool mapKontrol = true;
    bool mapKontrolQuickDM;
    bool mapKontrolQuickTM = true;
    bool mapKontrolQuickNation;
    bool mapKontrol1v1;
    bool mapKontrolCustom;

    /// <summary>
    /// Set by the first match inside a search loop, so that later rooms in the same loop do not
    /// start a second JoinCreateRoom.
    /// </summary>
    bool quickPlayOdaBuldu;
    /// <summary>
    /// Whole seconds counted by LoadingSayac. Search starters reset it to 0 so the timer shows
    /// 00:00 when a search begins.
    /// </summary>
    int loadingSayacInt;
    int loadingSec, loadingMin;

    bool ratePopUp;
    int totalMatch;
    #region Unity

    /// <summary>
    /// Order matters here: TutorModeKontrol runs before the saved-name check, so on a first launch
    /// the tutorial coroutine has already hidden its button and started searching when the
    /// name-entry panel appears.
    /// </summary>
    void Start () {
        // RatePopUpGoster waits one second before checking whether to show the rate prompt.
        // LoadingSayac then ticks once per second for as long as it is not stopped.
        StartCoroutine(RatePopUpGoster());
        StartCoroutine(LoadingSayac());
        gold_money_buttons.SetActive (true);

        TutorModeKontrol();
        // With no saved name, the player has not finished setup: the name-entry panel is animated
        // in, and the main panel and currency buttons are hidden until EnterName runs.
        if (!PlayerPrefs.HasKey("PlayerName"))
        {
            hangarPerde.SetActive(true);
            maskot.SetActive(false);
            profileIsimGirGo.SetActive(true);
            profileIsimGirGo.GetComponent<TweenScale>().ResetToBeginning();
            profileIsimGirGo.GetComponent<TweenScale>().enabled = true;
            girisEkrani.SetActive(false);
            gold_money_buttons.SetActive(false);
        }
        else
        {
            maskot.SetActive(true);
        }
        // Keeps this object alive through SceneManager.LoadSceneAsync, so the Loading coroutine
        // and OnLevelWasLoaded still run in the map scene, where this object destroys itself.
        DontDestroyOnLoad(gameObject);

        // The GunBildirim badge stays visible until SilahSecimEkraninaGit stores 1 under that key;
        // a missing key reads as 0 and shows the badge.
        bool gunBildirimIlkismi = PlayerPrefs.GetInt("GunBildirim", 0) == 0 ? true : false;
        if (gunBildirimIlkismi)
        {
            gunBildirim.SetActive(true);
        }
        else
        {
            gunBildirim.SetActive(false);
        }
        silahSecimSahnesi.SetActive(false);
        currentWindow = CurrentWindow.Main;
        // Needs an OptionsSettings component on this same GameObject, otherwise GetComponent
        // returns null and the next line throws.
        os = GetComponent<OptionsSettings>();
        os.cm = this;

        // A non-empty error text means an earlier attempt left a message behind, so loadingMap
        // starts true.
        if (GameSettings.errorText != string.Empty)
            loadingMap = true;

        serverName.text = "Server : " + PhotonNetwork.CloudRegion;
      
        // Sets Photon's background timeout in seconds, which controls how long the connection is
        // kept while the app is paused.
        PhotonNetwork.BackgroundTimeout = 45;

        // Unlocks and shows the cursor so that menu widgets can be clicked.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        // Generate random room name
        roomName = "Gaming Room " + UnityEngine.Random.Range(11111, 99999);
        playerName = "Player " + UnityEngine.Random.Range(11111, 99999);

        if (PlayerPrefs.HasKey("PlayerName"))
        {
            playerName = PlayerPrefs.GetString("PlayerName");
        }

        // Load-then-clamp pattern: a stored value outside 0..7 falls back to 8 / 2 = 4. For
        // example, a stored 8 becomes index 4. The same pattern guards game mode against gameModes
        // and the map against availableMaps below.
        selectedPlayerLimit = PlayerPrefs.HasKey(playerLimitPrefsName) ? PlayerPrefs.GetInt(playerLimitPrefsName) : playerLimits.Length / 2;
        selectedPlayerLimit = selectedPlayerLimit > -1 && selectedPlayerLimit < playerLimits.Length ? selectedPlayerLimit : playerLimits.Length / 2;

        selectedGameMode = PlayerPrefs.HasKey(gameModePrefsName) ? PlayerPrefs.GetInt(gameModePrefsName) : 0;
        selectedGameMode = selectedGameMode > -1 && selectedGameMode < gameModes.Length ? selectedGameMode : 0;

        selectedMap = PlayerPrefs.HasKey(selectedMapPrefsName) ? PlayerPrefs.GetInt(selectedMapPrefsName) : 0;
        selectedMap = selectedMap > -1 && selectedMap < availableMaps.Length ? selectedMap : 0;

        // The button for the mode already selected is disabled. The kill-limit control is shown
        // only for mode 1 (FFA), matching TDM() and FFA().
        if (selectedGameMode == 0)
        {
            tdmButton.isEnabled = false;
            ffaButton.isEnabled = true;
            killLimitGO.SetActive(false);
        }
        else
        {
            tdmButton.isEnabled = true;
            ffaButton.isEnabled = false;
            killLimitGO.SetActive(true);
        }
        playerLimitLabel.text = playerLimits[selectedPlayerLimit] + "";
        killLimitText.text = killLimits[selectedKillLimit] + "";

        // Keeps the screen's aspect ratio and makes the longer side 1000 pixels. A 1920x1080
        // screen gives ratio 0.5625 and becomes 1000x562; a 1080x1920 screen becomes 562x1000; a
        // square screen becomes 1000x1000.
        int maxSide = 1000;
        if (Screen.width == Screen.height)
            Screen.SetResolution(maxSide, maxSide, true);
        else if (Screen.width > Screen.height)
        {
            float ratio = (float)Screen.height / Screen.width;
            Screen.SetResolution(maxSide, (int)(maxSide * ratio), true);
        }
        else
        {
            float ratio = (float)Screen.width / Screen.height;
            Screen.SetResolution((int)(maxSide * ratio), maxSide, true);
        }

        Application.targetFrameRate = 60;
        
        // Starts the half-second loop that keeps the gem price labels current.
        StartCoroutine(IAP_Reset());
    }

    public void SelectGameModeEkrani() {
        modeSelectEkrani.SetActive(true);
        girisEkrani.SetActive(false);
        SoundController.Static.PlayClickSound();
    }
    /// <summary>
    /// Every return to girisEkrani in this class resets its TweenScale and enables it again, so the
    /// main panel animates in each time it reappears.
    /// </summary>
    public void MenuFromSelectGameMode() {
        modeSelectEkrani.SetActive(false);
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
        SoundController.Static.PlayClickSound();
    }

    IEnumerator RatePopUpGoster(){
        yield return new WaitForSeconds(1f);
        RatePopUp();
    }
    /// <summary>
    /// Shows the prompt only while RatePopUp is still 0 and more than three matches are recorded.
    /// For example, 2 wins, 1 loss and 1 draw make 4, which shows it; 3 in total does not.
    /// </summary>
    void RatePopUp(){
        
        ratePopUp= PlayerPrefs.GetInt("RatePopUp", 0) == 1 ? true : false;

        totalMatch = PlayerPrefs.GetInt("Win_Stat", 0) + PlayerPrefs.GetInt("Lose_Stat", 0) + PlayerPrefs.GetInt("Draw_Stat", 0);

        if (!ratePopUp && totalMatch > 3)
        {
            SoundController.Static.PlayClickSound();
            rateEkraniPopUp.SetActive(true);
        }
    }
    /// <summary>
    /// Opens the store page in the browser and stores RatePopUp = 1, which stops RatePopUp from
    /// showing the prompt again.
    /// </summary>
    public void GoToRate(){
            SoundController.Static.PlayClickSound();
            rateEkraniPopUp.SetActive(false);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.evtenix.fps");
            PlayerPrefs.SetInt("RatePopUp",1);
    }
     /// <summary>
     /// Dismissing the prompt stores the same flag as GoToRate, so it is never offered again.
     /// </summary>
     public void CancelRate(){
            SoundController.Static.PlayClickSound();
            rateEkraniPopUp.SetActive(false);
            PlayerPrefs.SetInt("RatePopUp",1);
    }
    public void RateUs() {
        rateEkrani.SetActive(true);
        girisEkrani.SetActive(false);
        SoundController.Static.PlayClickSound();
    }

    /// <summary>
    /// Both rating handlers lead to the thank-you panel; only GiveRate4_5 also opens the store
    /// page.
    /// </summary>
    public void GiveRate() {
        tesekkurEkrani.SetActive(true);
        rateEkrani.SetActive(false);
        SoundController.Static.PlayClickSound();
    }
    public void GiveRate4_5()
    {
        tesekkurEkrani.SetActive(true);
        rateEkrani.SetActive(false);
        SoundController.Static.PlayClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.evtenix.fps");
    }
    public void RateBitir() {
        tesekkurEkrani.SetActive(false);
        SoundController.Static.PlayClickSound();
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
    }

    public void OurTeam() {
        SoundController.Static.PlayClickSound();
        girisEkrani.SetActive(false);
        ourTeamEkrani.SetActive(true);
        hangarPerde.SetActive(true);
    }
    public void OurTeam_Back() {
        SoundController.Static.PlayClickSound();
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
        ourTeamEkrani.SetActive(false);
        hangarPerde.SetActive(false);
    }

    /// <summary>
    /// These three handlers open external pages in the system browser.
    /// </summary>
    public void IxvitoFB() {
        SoundController.Static.PlayClickSound();
        Application.OpenURL("https://www.facebook.com/team.member.one");
    }
    public void CyvedorFB() {
        Application.OpenURL("https://www.facebook.com/team.member.two");
        SoundController.Static.PlayClickSound();
    }
    public void OurPage() {
        SoundController.Static.PlayClickSound();
        Application.OpenURL("https://www.facebook.com/onlineStrike/");
    }

    public void ShowLeaderboard() {
        SoundController.Static.PlayClickSound();
        GPS_AKI.Static.ShowLeaderboard();
    }


    /// <summary>
    /// A missing or zero "Tutor" key sends the player straight into the tutorial match and hides
    /// the main panel behind tutorPerdesi.
    /// </summary>
    public void TutorModeKontrol() {
        bool tutorIlkisim = PlayerPrefs.GetInt("Tutor", 0) == 0 ? true : false;
        if (tutorIlkisim) {
            Tutor();
            tutorPerdesi.SetActive(true);
            girisEkrani.SetActive(false);
        }
    }

    public void Tutor() {
        StartCoroutine(Tutor_Baslat());
    }

    /// <summary>
    /// Builds a local room in Photon offline mode. CreateRoom then completes without a server and
    /// OnJoinedRoom loads the scene named by MapName.
    /// </summary>
    IEnumerator Tutor_Baslat()
    {
        playTutorButton.SetActive(false);
        mapKontrol1v1 = false;
        LigSistemi.Static.Searching();
        quick1vs1.SetActive(false);
        loadingBarGO.SetActive(true);
        // Mode flags are written before the room is created, so they already hold these values
        // when OnJoinedRoom starts the scene load.
        PlayerPrefs.SetInt("SingleMode", 1);
        PlayerPrefs.SetInt("NationMatch", 0);
        yield return new WaitForSeconds(0.1f);
        PlayerPrefs.SetInt("ghostMode", 0);
        PlayerPrefs.SetInt("VS", 1);
        SoundController.Static.PlayClickSound();
        PhotonNetwork.offlineMode = true;
        ExitGames.Client.Photon.Hashtable customProperty = new ExitGames.Client.Photon.Hashtable();
        customProperty.Add("MapName", "Tutor");
        customProperty.Add("GameMode", "TDM");
        // RoundDuration is stored as a float to match the (float) casts used when room properties
        // are read back in this class.
        customProperty.Add("RoundDuration", (float)1200);

        RoomOptions ro = new RoomOptions();
        ro.CleanupCacheOnLeave = true;
        ro.IsOpen = true;
        ro.IsVisible = true;
        ro.CustomRoomProperties = customProperty;
        // Random.Range excludes its maximum, so the room name ends in a number from 0 to 999999.
        string odaAdi = "Oda" + UnityEngine.Random.Range(0, 1000000);
        yield return new WaitForSeconds(1f);
        PhotonNetwork.CreateRoom(odaAdi, ro, TypedLobby.Default);

    }

    public void VS_Mode() {
        StartCoroutine(VS_Baslat());
    }

    /// <summary>
    /// Offline match with a simulated search: it waits a random 2 to 5 seconds, ends the search
    /// display, waits another 2.5 seconds and only then creates the room, so the player waits
    /// between 4.5 and 7.5 seconds.
    /// </summary>
    IEnumerator VS_Baslat() {
        loadingSayacInt = 0;
        PlayerPrefs.SetInt("NationMatch",1);
        PlayerPrefs.SetInt("QuickPlayMode", 1);
        PlayerPrefs.SetInt("ghostMode", 1);
        PlayerPrefs.SetInt("SingleMode", 0);
        // With mapKontrol false, MapSecimKontrol's else branch keeps hiding the create and
        // quick-play buttons every 0.1 seconds while this runs.
        mapKontrol = false;
        LigSistemi.Static.Searching();
        quick1vs1.SetActive(false);
        loadingBarGO.SetActive(true);
        customButtonGO.SetActive(false);
        gameSelectBackButtonGO.SetActive(false);
        gameSelectPanelleri.SetActive(false);
        vsPaneli.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        PlayerPrefs.SetInt("VS", 1);
        SoundController.Static.PlayClickSound();
        PhotonNetwork.offlineMode = true;
        ExitGames.Client.Photon.Hashtable customProperty = new ExitGames.Client.Photon.Hashtable();
        customProperty.Add("MapName", "Ice Town");
        customProperty.Add("GameMode", "TDM");
        customProperty.Add("RoundDuration", (float)120);

        RoomOptions ro = new RoomOptions();
        ro.CleanupCacheOnLeave = true;
        ro.IsOpen = true;
        ro.IsVisible = true;
        ro.CustomRoomProperties = customProperty;
        string odaAdi = "Oda" + UnityEngine.Random.Range(0, 1000000);
        float bekleme = UnityEngine.Random.Range(2f, 5f);
        yield return new WaitForSeconds(bekleme);
        LigSistemi.Static.SearchingBitir();
        yield return new WaitForSeconds(2.5f);
        PhotonNetwork.CreateRoom(odaAdi, ro, TypedLobby.Default);
    }

    public void SinglePlayer() {
        StartCoroutine(SingleBaslat());
    }

    /// <summary>
    /// Single-player match on the Single0 map with a round duration of 600.
    /// </summary>
    IEnumerator SingleBaslat() {
        yield return new WaitForSeconds(0.1f);
        PlayerPrefs.SetInt("ghostMode",0);
        PlayerPrefs.SetInt("SingleMode", 1);
        SoundController.Static.PlayClickSound();
        ExitGames.Client.Photon.Hashtable customProperty = new ExitGames.Client.Photon.Hashtable();
        customProperty.Add("MapName", "Single0");
        customProperty.Add("GameMode", "TDM");
        customProperty.Add("RoundDuration", (float)600);

        RoomOptions ro = new RoomOptions();
        ro.CleanupCacheOnLeave = true;
        ro.IsOpen = true;
        ro.IsVisible = true;
        ro.CustomRoomProperties = customProperty;
        // Disconnects and lets the frame end before switching on offline mode, so the room that
        // follows is created locally and not on the server connection.
        PhotonNetwork.Disconnect();
        yield return new WaitForEndOfFrame();
        PhotonNetwork.offlineMode = true;
        string odaAdi = "Oda" + UnityEngine.Random.Range(0, 1000000);
        PhotonNetwork.CreateRoom(odaAdi, ro, TypedLobby.Default);
    }

    public void YoutubeVideoAc() {
        maskot.SetActive(false);
        videolarEkrani.SetActive(true);
        SoundController.Static.PlayClickSound();
        girisEkrani.SetActive(false);
        gold_money_buttons.SetActive(false);
        hangarPerde.SetActive(true);
    }
    public void YoutubeVideoKapa() {
        maskot.SetActive(true);
        SoundController.Static.PlayClickSound();
        videolarEkrani.SetActive(false);
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
        gold_money_buttons.SetActive(true);
        hangarPerde.SetActive(false);
    }
    /// <summary>
    /// Opens a video page in the system browser.
    /// </summary>
    public void Video0() {
        Application.OpenURL("https://www.youtube.com/watch?v=XsqSMEtDa0c");
        SoundController.Static.PlayClickSound();
    }
    #region Menu Acma Kapama
    /// <summary>
    /// Resets the mode flags to the team-fight default and picks new bot names and countries
    /// through DostRakipIsimBelirle. It then starts the MapSecimKontrol poll, which shows the
    /// quick-play buttons for the current mode.
    /// </summary>
    public void GameSelectEkraniAc() {
        PlayerPrefs.SetInt("SingleMode", 0);
        DostRakipIsimBelirle();
        maskot.SetActive(false);
        QuestController.instance.QuestVeriReset();
        mapKontrol = true;
        mapKontrolQuickDM = false;
        mapKontrolQuickTM = true;
        mapKontrolQuickNation = false;
        mapKontrol1v1 = false;
        mapKontrolCustom = false;
        SoundController.Static.PlayClickSound();
        gameSelectEkrani.SetActive(true);
        girisEkrani.SetActive(false);
        gold_money_buttons.SetActive(true);
        hangarPerde.SetActive(true);
        StartCoroutine(MapSecimKontrol());
    }
    /// <summary>
    /// With no room list yet, StopAllCoroutines also halts the polling loops; RefreshRooms restarts
    /// SeciliOdaKontrol at its start and MapSecimKontrol and LoadingSayac at its end.
    /// </summary>
    public void QuickPlayHazirlik() {
        if (availableRooms.Length == 0)
        {
            StopAllCoroutines();
            StartCoroutine(RefreshRooms());
        }
        else {
            StartCoroutine(MapSecimKontrol());
        }
    }
    public void SpinEkraniAc() {
        SoundController.Static.PlayClickSound();
        SoundController.Static.PlayCasino();
        spinEkrani.SetActive(true);
        girisEkrani.SetActive(false);
        gold_money_buttons.SetActive(true);
        hangarPerde.SetActive(true);
    }
    public void SpinEkraniKapa() {
        SoundController.Static.PlayClickSound();
        spinEkrani.SetActive(false);
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
        gold_money_buttons.SetActive(true);
        hangarPerde.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Every 0.5 seconds, once the purchaser is initialized, each label gets the localized price
    /// followed directly by the ISO currency code, for example "0.99USD". The loop ends only when
    /// coroutines on this object are stopped.
    /// </summary>
    IEnumerator IAP_Reset()
    {
        if (Purchaser.Instance.IsInitialized())
        {
            gem_100_text.text = "" + Purchaser.m_StoreController.products.WithID(Purchaser.product_100_gems).metadata.localizedPrice.ToString() + Purchaser.m_StoreController.products.WithID(Purchaser.product_100_gems).metadata.isoCurrencyCode.ToString();
            gem_250_text.text = "" + Purchaser.m_StoreController.products.WithID(Purchaser.product_250_gems).metadata.localizedPrice.ToString() + Purchaser.m_StoreController.products.WithID(Purchaser.product_250_gems).metadata.isoCurrencyCode.ToString();
            gem_500_text.text = "" + Purchaser.m_StoreController.products.WithID(Purchaser.product_500_gems).metadata.localizedPrice.ToString() + Purchaser.m_StoreController.products.WithID(Purchaser.product_500_gems).metadata.isoCurrencyCode.ToString();
            gem_1000_text.text = "" + Purchaser.m_StoreController.products.WithID(Purchaser.product_1000_gems).metadata.localizedPrice.ToString() + Purchaser.m_StoreController.products.WithID(Purchaser.product_1000_gems).metadata.isoCurrencyCode.ToString();
            gem_5000_text.text = "" + Purchaser.m_StoreController.products.WithID(Purchaser.product_5000_gems).metadata.localizedPrice.ToString() + Purchaser.m_StoreController.products.WithID(Purchaser.product_5000_gems).metadata.isoCurrencyCode.ToString();
        }
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(IAP_Reset());
    }

    /// <summary>
    /// Hides every other panel, so the coin shop can open from any screen.
    /// </summary>
    public void Coin_IAP_AC() {
        referEkrani.SetActive(false);
        prizeEkrani.SetActive(false);
        maskot.SetActive(false);
        SoundController.Static.PlayClickSound();
        coin_IAP_Ekrani.SetActive(true);
        freeMoneyPanel.SetActive(false);
        girisEkrani.SetActive(false);
        hangarPerde.SetActive(true);
        IAP_Ekrani.SetActive(false);
        silahSecimEkrani.SetActive(false);
        silahSecimSahnesi.SetActive(false);
        quest_Ekrani.SetActive(false);
        spinEkrani.SetActive(false);
        gameSelectEkrani.SetActive(false);
        ourTeamEkrani.SetActive(false);
        lobbyEkrani.SetActive(false);
        createEkrani.SetActive(false);
    }
    public void Coin_IAP_Back() {
        maskot.SetActive(true);
        SoundController.Static.PlayClickSound();
        coin_IAP_Ekrani.SetActive(false);
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
        hangarPerde.SetActive(false);
    }

    /// <summary>
    /// Trades gold for coins only when the TotalGold pref covers the price; otherwise nothing
    /// happens. Rates rise with pack size: 50 gold gives 2400 coins (48 each), 100 gives 6000 (60),
    /// 250 gives 18000 (72) and 1000 gives 90000 (90).
    /// </summary>
    public void Buy_50_Money() {
        SoundController.Static.PlayClickSound();
        int mevcutGold = PlayerPrefs.GetInt("TotalGold", 0);
        if (mevcutGold >= 50)
        {
            CoinController.Static.AddCoin(2400);
            CoinController.Static.DecreaseGold(50);
        }
    }
    public void Buy_100_Money() {
        SoundController.Static.PlayClickSound();
        int mevcutGold = PlayerPrefs.GetInt("TotalGold", 0);
        if (mevcutGold >= 100)
        {
            CoinController.Static.AddCoin(6000);
            CoinController.Static.DecreaseGold(100);
        }
    }
    public void Buy_250_Money() {
        SoundController.Static.PlayClickSound();
        int mevcutGold = PlayerPrefs.GetInt("TotalGold", 0);
        if (mevcutGold >= 250)
        {
            CoinController.Static.AddCoin(18000);
            CoinController.Static.DecreaseGold(250);
        }
    }
    public void Buy_1000_Money() {
        SoundController.Static.PlayClickSound();
        int mevcutGold = PlayerPrefs.GetInt("TotalGold", 0);
        if (mevcutGold >= 1000)
        {
            CoinController.Static.AddCoin(90000);
            CoinController.Static.DecreaseGold(1000);
        }
    }

    public void IAP_AC() {
        referEkrani.SetActive(false);
        prizeEkrani.SetActive(false);
        maskot.SetActive(false);
        SoundController.Static.PlayClickSound();
        girisEkrani.SetActive(false);
        hangarPerde.SetActive(true);
        coin_IAP_Ekrani.SetActive(false);
        silahSecimEkrani.SetActive(false);
        silahSecimSahnesi.SetActive(false);
        quest_Ekrani.SetActive(false);
        spinEkrani.SetActive(false);
        freeMoneyPanel.SetActive(false);
        ourTeamEkrani.SetActive(false);
        IAP_Ekrani.SetActive(true);
        gameSelectEkrani.SetActive(false);
        lobbyEkrani.SetActive(false);
        createEkrani.SetActive(false);
    }
    public void IAP_Back() {
        maskot.SetActive(true);
        SoundController.Static.PlayClickSound();
        IAP_Ekrani.SetActive(false);
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
        hangarPerde.SetActive(false);
    }


    /// <summary>
    /// The gem buttons only forward to the matching Purchaser purchase method.
    /// </summary>
    public void Buy_100_Gems() {
        SoundController.Static.PlayClickSound();
        Purchaser.Instance.BuyConsumable_Gem_100();
    }
    public void Buy_250_Gems() {
        SoundController.Static.PlayClickSound();
        Purchaser.Instance.BuyConsumable_Gem_250();
    }
    public void Buy_500_Gems() {
        SoundController.Static.PlayClickSound();
        Purchaser.Instance.BuyConsumable_Gem_500();
    }
    public void Buy_1000_Gems() {
        SoundController.Static.PlayClickSound();
        Purchaser.Instance.BuyConsumable_Gem_1000();
    }
    public void Buy_5000_Gems() {
        SoundController.Static.PlayClickSound();
        Purchaser.Instance.BuyConsumable_Gem_5000();
    }

    public void GameSelectBack() {
        maskot.SetActive(true);
        SoundController.Static.PlayClickSound();
        gameSelectEkrani.SetActive(false);
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
        gold_money_buttons.SetActive(true);
        hangarPerde.SetActive(false);
    }

    public void FreeMoneyBack() {
        maskot.SetActive(true);
        SoundController.Static.PlayClickSound();
        freeMoneyPanel.SetActive(false);
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
        gold_money_buttons.SetActive(true);
        hangarPerde.SetActive(false);
    }
    /// <summary>
    /// Also closes yetersizParaEkrani, so this panel can replace it when it is open.
    /// </summary>
    public void FreeMoneyAC() {
        maskot.SetActive(false);
        SoundController.Static.PlayClickSound();
        girisEkrani.SetActive(false);
        freeMoneyPanel.SetActive(true);
        yetersizParaEkrani.SetActive(false);
        hangarPerde.SetActive(true);
    }

    /// <summary>
    /// Each of these four mode handlers shows one panel and one highlight and sets exactly one map
    /// flag. MapSecimKontrol picks up the flag on its next pass and shows the matching quick-play
    /// button.
    /// </summary>
    public void QuickDeathMacth() {
        PlayerPrefs.SetInt("QuickPlayMode", 1);
        SoundController.Static.PlayClickSound();
        quickDeathMatchPanel.SetActive(true);
        quickTeamFightPanel.SetActive(false);
        quickNationPanel.SetActive(false);
        vsPanel.SetActive(false);
        quickDeathMatchSeciliEffect.SetActive(true);
        quickTeamFightSeciliEffect.SetActive(false);
        quickNationSeciliEffect.SetActive(false);
        vsSeciliEffect.SetActive(false);
        mapKontrolQuickDM = true;
        mapKontrolQuickTM = false;
        mapKontrolQuickNation = false;
        mapKontrol1v1 = false;
        mapKontrolCustom = false;
    }
    public void QuickTeamFight() {
        PlayerPrefs.SetInt("QuickPlayMode", 1);
        SoundController.Static.PlayClickSound();
        quickDeathMatchPanel.SetActive(false);
        quickTeamFightPanel.SetActive(true);
        quickNationPanel.SetActive(false);
        vsPanel.SetActive(false);
        quickDeathMatchSeciliEffect.SetActive(false);
        quickTeamFightSeciliEffect.SetActive(true);
        quickNationSeciliEffect.SetActive(false);
        vsSeciliEffect.SetActive(false);
        mapKontrolQuickDM = false;
        mapKontrolQuickTM = true;
        mapKontrolQuickNation = false;
        mapKontrol1v1 = false;
        mapKontrolCustom = false;
    }
    public void NationFight() {
        PlayerPrefs.SetInt("QuickPlayMode", 1);
        SoundController.Static.PlayClickSound();
        quickDeathMatchPanel.SetActive(false);
        quickTeamFightPanel.SetActive(false);
        quickNationPanel.SetActive(true);
        vsPanel.SetActive(false);
        quickDeathMatchSeciliEffect.SetActive(false);
        quickTeamFightSeciliEffect.SetActive(false);
        quickNationSeciliEffect.SetActive(true);
        vsSeciliEffect.SetActive(false);
        mapKontrolQuickDM = false;
        mapKontrolQuickTM = false;
        mapKontrolQuickNation = true;
        mapKontrol1v1 = false;
        mapKontrolCustom = false;
    }

    public void VS() {
        PlayerPrefs.SetInt("QuickPlayMode", 1);
        SoundController.Static.PlayClickSound();
        vsPanel.SetActive(true);
        quickDeathMatchPanel.SetActive(false);
        quickTeamFightPanel.SetActive(false);
        quickNationPanel.SetActive(false);
        quickDeathMatchSeciliEffect.SetActive(false);
        quickTeamFightSeciliEffect.SetActive(false);
        quickNationSeciliEffect.SetActive(false);
        vsSeciliEffect.SetActive(true);
        mapKontrolQuickDM = false;
        mapKontrolQuickTM = false;
        mapKontrolQuickNation = false;
        mapKontrol1v1 = true;
        mapKontrolCustom = false;
    }
    public void SelectServer() {
        SoundController.Static.PlayClickSound();
        selectServerEkrani.SetActive(true);
        selectServerEkrani.GetComponent<TweenScale>().ResetToBeginning();
        selectServerEkrani.GetComponent<TweenScale>().enabled = true;
        girisEkrani.SetActive(false);
        gold_money_buttons.SetActive(false);
        hangarPerde.SetActive(true);
    }

    /// <summary>
    /// Each server handler sets Photon's preferred region, updates the label and stores an index
    /// under "Server": 0 eu, 1 us, 2 asia, 3 au, 4 jp. ServerSettingLoad reads the same mapping
    /// back.
    /// </summary>
    public void EuServer() {
        SoundController.Static.PlayClickSound();

        PhotonNetwork.PhotonServerSettings.PreferredRegion = CloudRegionCode.eu;

        serverName.text = "Server : " + PhotonNetwork.PhotonServerSettings.PreferredRegion.ToString();
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
        selectServerEkrani.SetActive(false);
        PlayerPrefs.SetInt("Server", 0);
    }

    public void USServer() {
        PlayerPrefs.SetInt("Server", 1);
        SoundController.Static.PlayClickSound();
        PhotonNetwork.PhotonServerSettings.PreferredRegion = CloudRegionCode.us;
        serverName.text = "Server : " + PhotonNetwork.PhotonServerSettings.PreferredRegion.ToString();
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
        selectServerEkrani.SetActive(false);
    }

    public void AsiaServer() {
        PlayerPrefs.SetInt("Server", 2);
        SoundController.Static.PlayClickSound();
        PhotonNetwork.PhotonServerSettings.PreferredRegion = CloudRegionCode.asia;
        serverName.text = "Server : " + PhotonNetwork.PhotonServerSettings.PreferredRegion.ToString();
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
        selectServerEkrani.SetActive(false);
    }

    public void AuServer() {
        PlayerPrefs.SetInt("Server", 3);
        SoundController.Static.PlayClickSound();
        PhotonNetwork.PhotonServerSettings.PreferredRegion = CloudRegionCode.au;
        serverName.text = "Server : " + PhotonNetwork.PhotonServerSettings.PreferredRegion.ToString();
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
        selectServerEkrani.SetActive(false);
    }

    public void JpServer() {
        PlayerPrefs.SetInt("Server", 4);
        SoundController.Static.PlayClickSound();
        PhotonNetwork.PhotonServerSettings.PreferredRegion = CloudRegionCode.jp;
        serverName.text = "Server : " + PhotonNetwork.PhotonServerSettings.PreferredRegion.ToString();
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
        selectServerEkrani.SetActive(false);
    }

    /// <summary>
    /// The checks are independent ifs over the same 0 to 4 mapping; any other stored value leaves
    /// the preferred region as it was.
    /// </summary>
    void ServerSettingLoad() {
        int server = PlayerPrefs.GetInt("Server", 0);
        if (server == 0) {
            PhotonNetwork.PhotonServerSettings.PreferredRegion = CloudRegionCode.eu;
        }
        if (server == 1) {
            PhotonNetwork.PhotonServerSettings.PreferredRegion = CloudRegionCode.us;
        }
        if (server == 2) {
            PhotonNetwork.PhotonServerSettings.PreferredRegion = CloudRegionCode.asia;
        }
        if (server == 3) {
            PhotonNetwork.PhotonServerSettings.PreferredRegion = CloudRegionCode.au;
        }
        if (server == 4) {
            PhotonNetwork.PhotonServerSettings.PreferredRegion = CloudRegionCode.jp;
        }
        serverName.text = "Server : " + PhotonNetwork.PhotonServerSettings.PreferredRegion.ToString();
    }

    /// <summary>
    /// The L key raises the depth of the first room row and its labels to 20 and repositions the
    /// grid; it needs rooms to have at least one element.
    /// </summary>
    void Update () {
        if (Input.GetKeyDown(KeyCode.L)) {
            Debug.Log("roomObjeParent.GetComponent<UIGrid> ().Reposition();");
            rooms[0].transform.Find("RoomNameText").GetComponent<UILabel>().depth = 20;
            rooms[0].transform.Find("GameModeText").GetComponent<UILabel>().depth = 20;
            rooms[0].transform.Find("PlayersText").GetComponent<UILabel>().depth = 20;
            rooms[0].transform.Find("Map").GetComponent<UILabel>().depth = 20;

            roomObjeParent.GetComponent<UIGrid>().Reposition();
            rooms[0].GetComponent<UIWidget>().depth = 20;
        }

        os.enabled = currentWindow == CurrentWindow.Options;

        // Runs every frame; the odalariYaratti flag inside limits the row rebuild to once per
        // refresh.
        OdaAramaEkraniCalistir();
    }

    public void KontrolSetting() {
        SoundController.Static.PlayClickSound();
        kontrolSettingEkrani.SetActive(true);
        kontrolSettingEkrani.GetComponent<TweenScale>().ResetToBeginning();
        kontrolSettingEkrani.GetComponent<TweenScale>().enabled = true;
        anaSettingEkrani.SetActive(false);
    }

    public void GraphicSettingAc() {
        SoundController.Static.PlayClickSound();
        graphicSettingEkrani.SetActive(true);
        graphicSettingEkrani.GetComponent<TweenScale>().ResetToBeginning();
        graphicSettingEkrani.GetComponent<TweenScale>().enabled = true;
        anaSettingEkrani.SetActive(false);
    }
    public void GraphicSettingKapa() {
        SoundController.Static.PlayClickSound();
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
        graphicSettingEkrani.SetActive(false);
        gold_money_buttons.SetActive(true);
        hangarPerde.SetActive(false);
    }
    public void AnaSettingAc() {
        maskot.SetActive(false);
        SoundController.Static.PlayClickSound();
        anaSettingEkrani.SetActive(true);
        girisEkrani.SetActive(false);
        gold_money_buttons.SetActive(false);
        hangarPerde.SetActive(true);
    }
    public void AnaSettingsKapa() {
        maskot.SetActive(true);
        SoundController.Static.PlayClickSound();
        anaSettingEkrani.SetActive(false);
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
        gold_money_buttons.SetActive(true);
        hangarPerde.SetActive(false);
    }

    /// <summary>
    /// Acts only while the active scene has build index 0. StopAllCoroutines also stops the polling
    /// loops. LeaveRoom is called only when a room exists, and the error state is cleared.
    /// </summary>
    public void MainMenu() {
        int currentScene = SceneManager.GetActiveScene().buildIndex;
        if (currentScene == 0) {
            SoundController.Static.PlayClickSound();
            StopAllCoroutines();
            if (PhotonNetwork.room != null)
                PhotonNetwork.LeaveRoom(true);

            GameSettings.errorText = string.Empty;
            loadingMap = false;
        }
    }

    /// <summary>
    /// Stores GunBildirim = 1, so Start hides the badge on later launches. The _Inventory variant
    /// below also closes gameSelectEkrani, because it is opened from that screen.
    /// </summary>
    public void SilahSecimEkraninaGit() {
        PlayerPrefs.SetInt("GunBildirim", 1);
        gunBildirim.SetActive(false);
        SoundController.Static.PlayArmory();
        maskot.SetActive(false);
        QuestController.instance.QuestVeriReset();
        silahSecimSahnesi.SetActive(true);
        silahSecimEkrani.SetActive(true);
        girisEkrani.SetActive(false);
        gold_money_buttons.SetActive(true);
        hangarPerde.SetActive(true);
        silahSecimEkrani.GetComponent<TweenScale>().ResetToBeginning();
        silahSecimEkrani.GetComponent<TweenScale>().enabled = true;
        silahSecimSahnesi.GetComponent<TweenScale>().ResetToBeginning();
        silahSecimSahnesi.GetComponent<TweenScale>().enabled = true;
    }

    public void SilahSecimEkraninaGit_Inventory()
    {
        PlayerPrefs.SetInt("GunBildirim", 1);
        gunBildirim.SetActive(false);
        SoundController.Static.PlayArmory();
        maskot.SetActive(false);
        QuestController.instance.QuestVeriReset();
        silahSecimSahnesi.SetActive(true);
        silahSecimEkrani.SetActive(true);
        girisEkrani.SetActive(false);
        gold_money_buttons.SetActive(true);
        gameSelectEkrani.SetActive(false);
        hangarPerde.SetActive(true);
        silahSecimEkrani.GetComponent<TweenScale>().ResetToBeginning();
        silahSecimEkrani.GetComponent<TweenScale>().enabled = true;
        silahSecimSahnesi.GetComponent<TweenScale>().ResetToBeginning();
        silahSecimSahnesi.GetComponent<TweenScale>().enabled = true;
    }

    /// <summary>
    /// Switches to custom mode and opens the lobby. createRoom = false makes OdaAramaEkraniCalistir
    /// draw room rows, and a refresh starts only if no room list has been loaded yet.
    /// </summary>
    public void CustomPlay() {
        PlayerPrefs.SetInt("QuickPlayMode", 1);
        mapKontrolQuickDM = false;
        mapKontrolQuickTM = false;
        mapKontrolQuickNation = false;
        mapKontrol1v1 = false;
        mapKontrolCustom = true;
        SoundController.Static.PlayClickSound();
        gameSelectEkrani.SetActive(false);
        lobbyEkrani.SetActive(true);
        createRoom = false;

        if (availableRooms.Length == 0)
        {
            StopAllCoroutines();
            StartCoroutine(RefreshRooms());
        }
    }

    public void Option() {
        SoundController.Static.PlayClickSound();
    }

    public void ProfileEkraniAc() {
        maskot.SetActive(false);
        SoundController.Static.PlayClickSound();
        profileEkrani.SetActive(true);
        profileEkrani.GetComponent<TweenScale>().ResetToBeginning();
        profileEkrani.GetComponent<TweenScale>().enabled = true;
        girisEkrani.SetActive(false);
        gold_money_buttons.SetActive(false);
        hangarPerde.SetActive(true);
    }

    public void ProfileEkraniKapa() {
        maskot.SetActive(true);
        SoundController.Static.PlayClickSound();
        profileEkrani.SetActive(false);
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
        gold_money_buttons.SetActive(true);
        hangarPerde.SetActive(false);
    }

    public void IsilGirEkraniAc() {
        SoundController.Static.PlayClickSound();
        profileEkrani.SetActive(false);

        profileIsimGirGo.SetActive(true);
        profileIsimGirGo.GetComponent<TweenScale>().ResetToBeginning();
        profileIsimGirGo.GetComponent<TweenScale>().enabled = true;
        girisEkrani.SetActive(false);
        hangarPerde.SetActive(true);
        gold_money_buttons.SetActive(false);
    }
    /// <summary>
    /// The label text is saved first; when it is empty it is then overwritten with a random "Player
    /// N" name. A stored Kayitli of 0 routes to the control-settings panel instead of back to the
    /// main panel.
    /// </summary>
    public void EnterName() {
        SoundController.Static.PlayClickSound();
        PlayerPrefs.SetString("PlayerName", inputLabel.text);
        profileIsimGirGo.SetActive(false);
        bool kayitliIlkisim = PlayerPrefs.GetInt("Kayitli", 0) == 0 ? false : true;
        if (kayitliIlkisim)
        {
            girisEkrani.SetActive(true);
            girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
            girisEkrani.GetComponent<TweenScale>().enabled = true;
            gold_money_buttons.SetActive(true);
            hangarPerde.SetActive(false);
        }
        else
        {
            kontrolSettingEkrani.SetActive(true);
            kontrolSettingEkrani.GetComponent<TweenScale>().ResetToBeginning();
            kontrolSettingEkrani.GetComponent<TweenScale>().enabled = true;
        }
        if (inputLabel.text == string.Empty || inputLabel.text == null)
        {
            // Random.Range excludes 99999, so the name is "Player 11111" up to "Player 99998", as
            // in Start.
            string ad = "Player " + UnityEngine.Random.Range(11111, 99999).ToString();
            PlayerPrefs.SetString("PlayerName", ad);
            StatisticManager.Static.playerNameUI.text = ad;
            StatisticManager.Static.playerNameUIStats.text = ad;
            playerName = ad;
        }
        else {
            StatisticManager.Static.playerNameUI.text = inputLabel.text;
            StatisticManager.Static.playerNameUIStats.text = inputLabel.text;
            playerName = inputLabel.text;
        }
    }
    #endregion

    #region Gui Controllers
    /// <summary>
    /// Relies on joinButton being disabled while selectedRoom is -1, which SeciliOdaKontrol
    /// handles. KillLimit is read only when the room lists it; otherwise -1 is passed, and
    /// JoinCreateRoom treats that as no kill limit.
    /// </summary>
    public void Join() {
        loadingSayacInt = 0;
        PlayerPrefs.SetInt("QuickPlayMode", 1);
        PlayerPrefs.SetInt("NationMatch",0);
        PlayerPrefs.SetInt("ghostMode", 0);
        loobyButtonsGO.SetActive(false);
        SoundController.Static.PlayClickSound();
        if (availableRooms.Length > 0) {
            StartCoroutine(JoinCreateRoom(availableRooms[selectedRoom].Name, (string)availableRooms[selectedRoom].CustomProperties["MapName"], availableRooms[selectedRoom].MaxPlayers, (string)availableRooms[selectedRoom].CustomProperties["GameMode"], (float)availableRooms[selectedRoom].CustomProperties["RoundDuration"], availableRooms[selectedRoom].CustomProperties["KillLimit"] != null ? (int)availableRooms[selectedRoom].CustomProperties["KillLimit"] : -1));
        }
    }
    /// <summary>
    /// Sets the TDM flags and mode 0, then runs RefreshRoomsAndPlay. Turning mapKontrol off makes
    /// the running MapSecimKontrol loop keep the quick buttons hidden during the search.
    /// </summary>
    public void QuickJoinTDM() {
        SoundController.Static.PlayClickSound();
        PlayerPrefs.SetInt("SingleMode",0);
        PlayerPrefs.SetInt("NationMatch", 0);
        PlayerPrefs.SetInt("QuickPlayMode", 1);
        PlayerPrefs.SetInt("ghostMode", 0);
        
        
            selectedGameMode = 0;
            mapKontrol = false;
            StopCoroutine(MapSecimKontrol());
            quickBattleTDM.SetActive(false);
            customButtonGO.SetActive(false);
            gameSelectBackButtonGO.SetActive(false);
            StartCoroutine(RefreshRoomsAndPlay());
        
    }

    /// <summary>
    /// Formats the counter as mm:ss with the minutes wrapping at 60. For example, 75 shows "01:15"
    /// and 3600 shows "00:00". The counter increases by one after each one-second wait.
    /// </summary>
    IEnumerator LoadingSayac() {
        loadingSec = Mathf.FloorToInt(Mathf.CeilToInt(loadingSayacInt) % 60);
        loadingMin = Mathf.FloorToInt(Mathf.CeilToInt(loadingSayacInt) / 60 % 60);
        loadingSayacText.text = "" + string.Format("{0:00}:{1:00}", loadingMin, loadingSec);
        yield return new WaitForSeconds(1f);
        loadingSayacInt += 1;
        StartCoroutine(LoadingSayac());
    }

    /// <summary>
    /// Quick-play search: it records whether the map was random (Ranked 1) or picked (Ranked 0),
    /// forces a fresh Photon connection, reads the room list and then joins the first fitting TDM
    /// room or creates one.
    /// </summary>
    IEnumerator RefreshRoomsAndPlay() {
        if (randomMapInt == 0)
        {
            PlayerPrefs.SetInt("Ranked",0);
            randomMapShowCase.SetActive(false);
            secilenMapShowCase.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("Ranked",1);
            randomMapShowCase.SetActive(true);
            secilenMapShowCase.SetActive(false);
        }
        loadingSayacInt = 0;
        refreshingCustomTextGO.SetActive(true);
        loadingBarGO.SetActive(true);
        loadingText.text = "Refreshing...";
        gameSelectPanelleri.SetActive(false);
        vsPaneli.SetActive(false);
        quickBattleDM.SetActive(false);
        quickBattleTDM.SetActive(false);
        customButtonGO.SetActive(false);
        gameSelectBackButtonGO.SetActive(false);
        quickBattleNation.SetActive(false);
        quick1vs1.SetActive(false);
        loobyButtonsGO.SetActive(false);
        StartCoroutine(SeciliOdaKontrol());
        refreshingRooms = true;
        selectedRoom = -1;
        // Waits frame by frame until the old connection is gone; Disconnect is not called again
        // while the state is already Disconnecting.
        while (PhotonNetwork.connected) {
            if (PhotonNetwork.connectionState != ConnectionState.Disconnecting)
                PhotonNetwork.Disconnect();

            yield return null;
        }

        // ConnectUsingSettings is issued only when the state is none of the four listed, so no
        // second attempt starts while one is in progress.
        while (!PhotonNetwork.connected) {
            // Connect to photon
            if (PhotonNetwork.connectionState != ConnectionState.InitializingApplication
                && PhotonNetwork.connectionState != ConnectionState.Connecting
                && PhotonNetwork.connectionState != ConnectionState.Disconnecting
                && PhotonNetwork.connectionState != ConnectionState.Connected)
                PhotonNetwork.ConnectUsingSettings(networkVersion);
            yield return null;
        }

        // The room list is the one held by the Photon client, so there is a short wait after
        // connecting before it is read.
        yield return new WaitForSeconds(1f);
        
        currentPing = PhotonNetwork.GetPing();
        availableRooms = PhotonNetwork.GetRoomList();
       
        totalPlayers = PhotonNetwork.countOfPlayers;
        totalRooms = availableRooms.Length;
        

        refreshingRooms = false;
        
        yield return new WaitForSeconds(1f);
        // Restarts the MapSecimKontrol poll; mapKontrol is still false, so it keeps hiding the
        // quick buttons while the join runs.
        StartCoroutine(MapSecimKontrol());

   
        quickBattleDM.SetActive(false);
        quickBattleTDM.SetActive(false);
        quickBattleNation.SetActive(false);
        quick1vs1.SetActive(false);
        loobyButtonsGO.SetActive(false);
        refreshingTextGO.SetActive(false);
        refreshingCustomTextGO.SetActive(false);
        odalariYaratti = false;
        quickPlayOdaBuldu = false;
        OdaAramaEkraniCalistir();
        SoundController.Static.PlayClickSound();
        // Each branch ends with yield break, so the outer loop makes at most one pass. With
        // randomMapInt 0, only a non-full TDM room on mapsNames[selectedMap - 1] qualifies;
        // otherwise any non-full TDM room does. If none fits, a new TDM room is created.
        if (availableRooms.Length > 0) {
            for (int a = 0; a < availableRooms.Length; a++) {
                if (randomMapInt == 0)
                {
                    foreach (var item in availableRooms)
                    {
                       
                        if (mapsNames[selectedMap + randomMapInt - 1] == item.CustomProperties["MapName"].ToString() && item.CustomProperties["GameMode"].ToString() == "TDM" && item.MaxPlayers != item.PlayerCount && !quickPlayOdaBuldu)
                        {
                            quickPlayOdaBuldu = true;
                            StartCoroutine(JoinCreateRoom(item.Name, (string)item.CustomProperties["MapName"], item.MaxPlayers, (string)item.CustomProperties["GameMode"], (float)item.CustomProperties["RoundDuration"], item.CustomProperties["KillLimit"] != null ? (int)item.CustomProperties["KillLimit"] : -1));
                          
                            yield break;
                     
                        }
                    }
                    // selectedGameMode is 0 on this path, so gameModes gives "TDM" and the
                    // kill-limit argument is -1.
                    StartCoroutine(JoinCreateRoom(null, mapsNames[selectedMap + randomMapInt - 1], playerLimits[selectedPlayerLimit], "TDM", roundDurations[0], gameModes[selectedGameMode] == "FFA" ? 50 : -1));
                    yield break;
                    
                }else
                {
                    foreach (var item in availableRooms)
                    {
                        if (item.CustomProperties["GameMode"].ToString() == "TDM" && item.MaxPlayers != item.PlayerCount && !quickPlayOdaBuldu)
                        {
                            quickPlayOdaBuldu = true;
                            StartCoroutine(JoinCreateRoom(item.Name, (string)item.CustomProperties["MapName"], item.MaxPlayers, (string)item.CustomProperties["GameMode"], (float)item.CustomProperties["RoundDuration"], item.CustomProperties["KillLimit"] != null ? (int)item.CustomProperties["KillLimit"] : -1));

                            yield break;

                        }
                    }
                    StartCoroutine(JoinCreateRoom(null, mapsNames[selectedMap + randomMapInt - 1], playerLimits[selectedPlayerLimit], "TDM", roundDurations[0], gameModes[selectedGameMode] == "FFA" ? 50 : -1));
                    yield break;
                    
                }
              
            }
        }
        else {
            StartCoroutine(JoinCreateRoom(null, mapsNames[selectedMap + randomMapInt - 1], playerLimits[selectedPlayerLimit], "TDM", roundDurations[0], gameModes[selectedGameMode] == "FFA" ? 50 : -1));
            
        }
        
    }


    /// <summary>
    /// StopAllCoroutines ends the search and every polling loop. SeciliOdaKontrol, MapSecimKontrol
    /// and LoadingSayac are then restarted, and mapKontrol = true lets MapSecimKontrol show the
    /// quick-play buttons again.
    /// </summary>
    public void CancelPlay() {
        SoundController.Static.PlayClickSound();
        StopAllCoroutines();
        StartCoroutine(SeciliOdaKontrol());
        StartCoroutine(MapSecimKontrol());
        StartCoroutine(LoadingSayac());
        loadingBarGO.SetActive(false);
        randomMapShowCase.SetActive(false);
        secilenMapShowCase.SetActive(false);
        gameSelectPanelleri.SetActive(true);
        customButtonGO.SetActive(true);
        gameSelectBackButtonGO.SetActive(true);
        loobyButtonsGO.SetActive(true);
        mapKontrol = true;
        quickPlayOdaBuldu = false;
        LigSistemi.Static.Reset();
    }
    // Fast Join (Join first available room from others)
    public void QuickJoinNation() {
        // GelenUlke is saved before DostRakipIsimBelirle runs, because that call overwrites
        // randomUlke with its own picks.
        PlayerPrefs.SetInt("NationMatch",1);
        PlayerPrefs.SetInt("QuickPlayMode", 1);
        PlayerPrefs.SetInt("ghostMode", 0);
        PlayerPrefs.SetInt("GelenUlke", randomUlke);
        DostRakipIsimBelirle();
        selectedGameMode = 0;
        mapKontrol = false;
        StopCoroutine(MapSecimKontrol());
        quickBattleTDM.SetActive(false);
        customButtonGO.SetActive(false);
        gameSelectBackButtonGO.SetActive(false);
        PlayerPrefs.SetInt("ghostMode", 0);
        SoundController.Static.PlayClickSound();
        StartCoroutine(RefreshRoomsAndPlay());
    }
    /// <summary>
    /// Uses the room list already loaded, without a refresh. It joins the first non-full FFA room
    /// on mapsNames[selectedMap]. A new room is created only when the last room does not fit and
    /// none fitted earlier; with rooms [A fits, B does not], A is joined at a = 0 and nothing more
    /// happens at a = 1.
    /// </summary>
    public void QuickJoinDM() {
        PlayerPrefs.SetInt("NationMatch", 0);
        PlayerPrefs.SetInt("QuickPlayMode", 1);
        PlayerPrefs.SetInt("ghostMode", 0);
        Debug.Log("availableRooms.Length =" + availableRooms.Length);
        
        
            // Mode 1 is FFA, so the create calls below pass a kill limit of 50.
            selectedGameMode = 1;
            quickPlayOdaBuldu = false;
            mapKontrol = false;
            StopCoroutine(MapSecimKontrol());
            quickBattleDM.SetActive(false);
            SoundController.Static.PlayClickSound();
            if (availableRooms.Length > 0)
            {
                Debug.Log("availableRooms. MapName =" + availableRooms[0].CustomProperties["MapName"]);
                Debug.Log("secili MapName =" + mapsNames[selectedMap]);
                Debug.Log("availableRooms. GameMode =" + availableRooms[0].CustomProperties["GameMode"]);
                for (int a = 0; a < availableRooms.Length; a++)
                {
                    Debug.Log("Girdi");
                    Debug.Log("availableRooms. MapName =" + availableRooms[0].CustomProperties["MapName"]);
                    Debug.Log("availableRooms. GameMode =" + availableRooms[0].CustomProperties["GameMode"]);
                    Debug.Log("Max Oyuncu" + availableRooms[0].MaxPlayers);
                    Debug.Log("Oyuncu Sayisi" + availableRooms[0].PlayerCount);
                    if (mapsNames[selectedMap] == availableRooms[a].CustomProperties["MapName"].ToString() && availableRooms[a].CustomProperties["GameMode"].ToString() == "FFA" && availableRooms[a].MaxPlayers != availableRooms[a].PlayerCount)
                    {
                        if (!quickPlayOdaBuldu)
                        {
                            quickPlayOdaBuldu = true;
                            Debug.Log("room name" + availableRooms[a].Name);
                            StartCoroutine(JoinCreateRoom(availableRooms[a].Name, (string)availableRooms[a].CustomProperties["MapName"], availableRooms[a].MaxPlayers, (string)availableRooms[a].CustomProperties["GameMode"], (float)availableRooms[a].CustomProperties["RoundDuration"], availableRooms[a].CustomProperties["KillLimit"] != null ? (int)availableRooms[a].CustomProperties["KillLimit"] : -1));
                        }
                    }
                    else if (a == availableRooms.Length - 1 && !quickPlayOdaBuldu)
                    {
                        StartCoroutine(JoinCreateRoom(null, mapsNames[selectedMap], playerLimits[selectedPlayerLimit], "FFA", roundDurations[0], gameModes[selectedGameMode] == "FFA" ? 50 : -1));
                    }
                }
               
            }
            else
            {
                StartCoroutine(JoinCreateRoom(null, mapsNames[selectedMap], playerLimits[selectedPlayerLimit], "FFA", roundDurations[0], gameModes[selectedGameMode] == "FFA" ? 50 : -1));
            }
        
    }
    /// <summary>
    /// StopAllCoroutines also halts the polling loops; RefreshRooms restarts them.
    /// </summary>
    public void RefreshRoom() {
        SoundController.Static.PlayClickSound();
        StopAllCoroutines();
        StartCoroutine(RefreshRooms());
    }

    /// <summary>
    /// createRoom = true makes OdaAramaEkraniCalistir copy roomNameLabel into roomName every frame.
    /// </summary>
    public void CreatePanelAc() {
        SoundController.Static.PlayClickSound();
        StartCoroutine(MapSecimKontrol());
        killLimitText.text = killLimits[selectedKillLimit] + "";
        playerLimitLabel.text = playerLimits[selectedPlayerLimit] + "";
        createRoom = true;
        createEkrani.SetActive(true);
        lobbyEkrani.SetActive(false);
    }

    /// <summary>
    /// Creates an FFA room straight away without searching; mode 1 gives a kill limit of 50.
    /// </summary>
    public void QuickJoinCreateRoomDM() {
        PlayerPrefs.SetInt("NationMatch",0);
        selectedGameMode = 1;
        mapKontrol = false;
        StopCoroutine(MapSecimKontrol());
        quickBattleDM.SetActive(false);
        PlayerPrefs.SetInt("ghostMode", 0);
        SoundController.Static.PlayClickSound();
        StartCoroutine(JoinCreateRoom(null, mapsNames[selectedMap], playerLimits[selectedPlayerLimit], "FFA", roundDurations[0], gameModes[selectedGameMode] == "FFA" ? 50 : -1));
        PlayerPrefs.SetInt(playerLimitPrefsName, playerLimits[selectedPlayerLimit]);
        PlayerPrefs.SetInt(gameModePrefsName, 0);
        PlayerPrefs.SetInt(selectedMapPrefsName, selectedMap);
    }

    
    /// <summary>
    /// Uses the same shifted map index as RefreshRoomsAndPlay: selectedMap + randomMapInt - 1.
    /// </summary>
    public void QuickJoinCreateRoomTDM() {
        PlayerPrefs.SetInt("NationMatch",0);
        selectedGameMode = 0;
        mapKontrol = false;
        StopCoroutine(MapSecimKontrol());
        quickBattleDM.SetActive(false);
        PlayerPrefs.SetInt("ghostMode", 0);
        SoundController.Static.PlayClickSound();
        StartCoroutine(JoinCreateRoom(null, mapsNames[selectedMap + randomMapInt - 1], playerLimits[selectedPlayerLimit], "TDM", roundDurations[0], gameModes[selectedGameMode] == "FFA" ? 50 : -1));
        PlayerPrefs.SetInt(playerLimitPrefsName, playerLimits[selectedPlayerLimit]);
        PlayerPrefs.SetInt(gameModePrefsName, 0);
        PlayerPrefs.SetInt(selectedMapPrefsName, selectedMap + randomMapInt - 1);
    }
    
    /// <summary>
    /// The nation variant saves GelenUlke before DostRakipIsimBelirle picks new bot countries, then
    /// creates a TDM room.
    /// </summary>
    public void QuickJoinCreateRoomNation() {
        PlayerPrefs.SetInt("NationMatch",1);
        selectedGameMode = 0;
        mapKontrol = false;
        StopCoroutine(MapSecimKontrol());
        PlayerPrefs.SetInt("GelenUlke",randomUlke);
        DostRakipIsimBelirle();
        quickBattleDM.SetActive(false);
        PlayerPrefs.SetInt("ghostMode", 0);
        SoundController.Static.PlayClickSound();
        StartCoroutine(JoinCreateRoom(null, mapsNames[selectedMap + randomMapInt - 1], playerLimits[selectedPlayerLimit], "TDM", roundDurations[0], gameModes[selectedGameMode] == "FFA" ? 50 : -1));
        PlayerPrefs.SetInt(playerLimitPrefsName, 8);
        PlayerPrefs.SetInt(gameModePrefsName, 0);
        PlayerPrefs.SetInt(selectedMapPrefsName, selectedMap + randomMapInt - 1);
    }

    // Create room action
    public void CreateRoom() {
        PlayerPrefs.SetInt("NationMatch",0);
        PlayerPrefs.SetInt("ghostMode", 0);
        mapKontrol = false;
        StopCoroutine(MapSecimKontrol());
        createButton.SetActive(false);
        quickBattleDM.SetActive(false);
        quickBattleTDM.SetActive(false);
        customButtonGO.SetActive(false);
        gameSelectBackButtonGO.SetActive(false);
        quickBattleNation.SetActive(false);
        SoundController.Static.PlayClickSound();
        StartCoroutine(JoinCreateRoom(roomName, mapsNames[selectedMap], playerLimits[selectedPlayerLimit], gameModes[selectedGameMode], roundDurations[selectedGameMode], gameModes[selectedGameMode] == "FFA" ? killLimits[selectedKillLimit] : -1));
        PlayerPrefs.SetInt(playerLimitPrefsName, selectedPlayerLimit);
        PlayerPrefs.SetInt(gameModePrefsName, selectedGameMode);
        PlayerPrefs.SetInt(selectedMapPrefsName, selectedMap);
    }

    /// <summary>
    /// Always uses the first map in availableMaps, playerLimits[1] (4 players) and TDM, so the
    /// kill-limit argument is -1.
    /// </summary>
    public void CreateRoomQuick() {
        PlayerPrefs.SetInt("ghostMode", 1);
        SoundController.Static.PlayClickSound();
        StartCoroutine(JoinCreateRoom(roomName, availableMaps[0].mapName, playerLimits[1], gameModes[0], roundDurations[selectedGameMode], gameModes[0] == "FFA" ? killLimits[selectedKillLimit] : -1));

        PlayerPrefs.SetInt(playerLimitPrefsName, 1);
        PlayerPrefs.SetInt(gameModePrefsName, 0);
        PlayerPrefs.SetInt(selectedMapPrefsName, 1);
    }

    // Exit action from browse rooms or create room to start window
    public void BackGunSelection() {
        maskot.SetActive(true);
        SoundController.Static.PlayClickSound();
        silahSecimSahnesi.SetActive(false);
        silahSecimEkrani.SetActive(false);
        lobbyEkrani.SetActive(false);
        createEkrani.SetActive(false);
        createRoom = false;
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
        gold_money_buttons.SetActive(true);
        hangarPerde.SetActive(false);

    }
    /// <summary>
    /// Calls QuickTeamFight first, which resets the mode flags to the team-fight default and stores
    /// QuickPlayMode.
    /// </summary>
    public void BackLobby() {
        QuickTeamFight();
        SoundController.Static.PlayClickSound();
        gameSelectEkrani.SetActive(true);
        girisEkrani.SetActive(false);
        hangarPerde.SetActive(true);
        lobbyEkrani.SetActive(false);
        createEkrani.SetActive(false);
        createRoom = false;
        
        silahSecimEkrani.GetComponent<TweenScale>().ResetToBeginning();
        silahSecimEkrani.GetComponent<TweenScale>().enabled = true;
        gold_money_buttons.SetActive(false);
    }

    public void BackOuickLooby()
    {
        SoundController.Static.PlayClickSound();
        silahSecimSahnesi.SetActive(true);
        silahSecimSahnesi.GetComponent<TweenScale>().ResetToBeginning();
        silahSecimSahnesi.GetComponent<TweenScale>().enabled = true;

        silahSecimEkrani.SetActive(true);
        girisEkrani.SetActive(false);
        hangarPerde.SetActive(true);
        lobbyEkrani.SetActive(false);
        createEkrani.SetActive(false);
        gold_money_buttons.SetActive(false);
        createRoom = false;

        silahSecimEkrani.GetComponent<TweenScale>().ResetToBeginning();
        silahSecimEkrani.GetComponent<TweenScale>().enabled = true;
    }

    public void BackCreate() {
        SoundController.Static.PlayClickSound();
        silahSecimEkrani.SetActive(false);
        girisEkrani.SetActive(false);
        hangarPerde.SetActive(true);
        lobbyEkrani.SetActive(true);
        createEkrani.SetActive(false);
        gold_money_buttons.SetActive(false);
        createRoom = false;
    }

    /// <summary>
    /// The caps 7 and 0 keep the index inside playerLimits, which has eight entries.
    /// </summary>
    public void PlayerLimitArttir() {
        SoundController.Static.PlayClickSound();
        if (selectedPlayerLimit < 7) {
            selectedPlayerLimit += 1;
        }
        playerLimitLabel.text = playerLimits[selectedPlayerLimit] + "";
    }
    public void PlayerLimitAzalt() {
        SoundController.Static.PlayClickSound();
        if (selectedPlayerLimit > 0) {
            selectedPlayerLimit -= 1;
        }
        playerLimitLabel.text = playerLimits[selectedPlayerLimit] + "";
    }
    public void TDM() {
        SoundController.Static.PlayClickSound();
        selectedGameMode = 0;
        tdmButton.isEnabled = false;
        ffaButton.isEnabled = true;
        killLimitGO.SetActive(false);
    }
    public void FFA() {
        SoundController.Static.PlayClickSound();
        selectedGameMode = 1;
        tdmButton.isEnabled = true;
        ffaButton.isEnabled = false;
        killLimitGO.SetActive(true);
    }
    /// <summary>
    /// The cap of 3 matches killLimits.Length - 1.
    /// </summary>
    public void KillLimitArttir() {
        SoundController.Static.PlayClickSound();
        if (selectedKillLimit < 3) {
            selectedKillLimit += 1;
        }
        killLimitText.text = killLimits[selectedKillLimit] + "";
    }

    public void KillLimitAzalt() {
        SoundController.Static.PlayClickSound();
        if (selectedKillLimit > 0) {
            selectedKillLimit -= 1;
        }
        killLimitText.text = killLimits[selectedKillLimit] + "";
    }
    /// <summary>
    /// Sets selectedMap directly; any MapSecimKontrol pass that reads map toggles overwrites it.
    /// </summary>
    public void Map1() {
        selectedMap = 1;
    }
    public void Map2() {
        selectedMap = 2;
    }
    /// <summary>
    /// Polls the selection UI. While mapKontrol is true it shows the quick-play button for the
    /// active mode and reads that mode's toggles about every 0.15 to 0.2 seconds. While false, it
    /// hides the create and quick buttons every 0.1 seconds. Each pass starts the next one.
    /// </summary>
    IEnumerator MapSecimKontrol() {
        if (mapKontrol)
        {
            yield return new WaitForSeconds(0.05f);
            if (mapKontrolQuickDM)
            {
                randomMapInt = 0;
                quickBattleDM.SetActive(true);
                quickBattleTDM.SetActive(false);
                quickBattleNation.SetActive(false);
                quick1vs1.SetActive(false);
                // The loop does not break, so if several toggles are on, the last one wins.
                for (int a = 0; a < quickMapsDM.Length; a++)
                {
                    if (quickMapsDM[a].value)
                    {
                        selectedMap = a;
                    }

                }
                yield return new WaitForSeconds(0.1f);
            }
            else if (mapKontrolQuickTM)
            {
                quickBattleDM.SetActive(false);
                quickBattleTDM.SetActive(true);
                quickBattleNation.SetActive(false);
                quick1vs1.SetActive(false);
                for (int a = 0; a < quickMapsTM.Length; a++)
                {
                    if (quickMapsTM[a].value)
                    {
                        selectedMap = a;
                        // Shows only SecilenMap[selectedMap - 1]; with selectedMap 0, the random
                        // choice, every entry is hidden.
                        for (int i = 0; i < quickMapsTM.Length - 1; i++)
                        {
                            if (i == selectedMap - 1)
                            {
                                SecilenMap[i].SetActive(true);
                            }
                            else
                            {
                                SecilenMap[i].SetActive(false);
                            }
                        }
                    }
                }
                if (selectedMap == 0)
                {
                    // The int overload excludes the maximum, so with 5 toggles this rolls 1 to 4,
                    // which gives mapsNames[0] to mapsNames[3]. It rolls again on every pass while
                    // random stays selected, until a search sets mapKontrol to false.
                    randomMapInt = UnityEngine.Random.Range(1, quickMapsTM.Length);
                    PlayerPrefs.SetInt("RandomMode", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("RandomMode", 0);
                    randomMapInt = 0;
                }
                yield return new WaitForSeconds(0.1f);
            }
            else if (mapKontrol1v1)
            {
                PlayerPrefs.SetInt("RandomMode", 1);
                randomMapInt = 0;
                quickBattleDM.SetActive(false);
                quickBattleTDM.SetActive(false);
                quickBattleNation.SetActive(false);
                quick1vs1.SetActive(true);
                yield return new WaitForSeconds(0.1f);
            }
            else if (mapKontrolQuickNation)
            {
                PlayerPrefs.SetInt("RandomMode", 1);
                // Setting randomMapInt to 1 cancels the -1 in selectedMap + randomMapInt - 1, so
                // nation matches use mapsNames[selectedMap] directly.
                randomMapInt = 1;
                quickBattleDM.SetActive(false);
                quickBattleTDM.SetActive(false);
                quickBattleNation.SetActive(true);
                quick1vs1.SetActive(false);
                for (int a = 0; a < quickMapsNation.Length; a++)
                {
                    if (quickMapsNation[a].value)
                    {
                        selectedRakipUlke = a;
                    }
                }
                // Toggle 0 rolls a random value from 1 to quickMapsNation.Length - 1. Toggles 1 to
                // 10 map to fixed values; for example, toggle 3 gives randomUlke 4 and toggle 8
                // gives 10.
                if (selectedRakipUlke == 0)
                {
                    randomUlke = UnityEngine.Random.Range(1, quickMapsNation.Length);
                }
                else if (selectedRakipUlke == 1)
                {
                    randomUlke = 0;
                }
                else if (selectedRakipUlke == 2)
                {
                    randomUlke = 2;
                }
                else if (selectedRakipUlke == 3)
                {
                    randomUlke = 4;
                }
                else if (selectedRakipUlke == 4)
                {
                    randomUlke = 5;
                }
                else if (selectedRakipUlke == 5)
                {
                    randomUlke = 6;
                }
                else if (selectedRakipUlke == 6)
                {
                    randomUlke = 7;
                }
                else if (selectedRakipUlke == 7)
                {
                    randomUlke = 8;
                }
                else if (selectedRakipUlke == 8)
                {
                    randomUlke = 10;
                }
                else if (selectedRakipUlke == 9)
                {
                    randomUlke = 11;
                }
                else if (selectedRakipUlke == 10)
                {
                    randomUlke = 13;
                }
                yield return new WaitForSeconds(0.1f);
            }
            else if (mapKontrolCustom)
            {
                PlayerPrefs.SetInt("RandomMode", 0);
                quickBattleDM.SetActive(false);
                quickBattleTDM.SetActive(false);
                quickBattleNation.SetActive(false);
                quick1vs1.SetActive(false);
                for (int a = 0; a < customMaps.Length; a++)
                {
                    if (customMaps[a].value)
                    {
                        // Custom mode takes the toggled index as the map and clears the random
                        // offset.
                        randomMapInt = 0;
                        selectedMap = a;
                    }
                }
                yield return new WaitForSeconds(0.1f);
            }
        }
        else {
            yield return new WaitForSeconds(0.1f);
            createButton.SetActive(false);
            quickBattleDM.SetActive(false);
            quickBattleTDM.SetActive(false);
            quickBattleNation.SetActive(false);
            quick1vs1.SetActive(false);
        }
        // Starts the next pass; the loop ends only when coroutines are stopped.
        StartCoroutine(MapSecimKontrol());
    }

    /// <summary>
    /// Fills four bot slots (0 to 3). Each slot stores a random country index from 0 to
    /// dostRakipUlkeIsimleri.Length - 1 and one of the first 20 names for that country. With a
    /// 1-in-4 chance (Random.Range(0, 4) == 0), a generic "Player N" name is used instead, and the
    /// country is still saved. randomUlke is left holding the last slot's pick.
    /// </summary>
    void DostRakipIsimBelirle()
    {
        randomUlke = UnityEngine.Random.Range(0, dostRakipUlkeIsimleri.Length);
        string gelenIsim = dostRakipUlkeIsimleri[randomUlke].names[UnityEngine.Random.Range(0, 20)];
        PlayerPrefs.SetInt("rakipUlke0", randomUlke);
        string gelenIsimPlayer;
        if (UnityEngine.Random.Range(0, 4) == 0)
        {
            gelenIsimPlayer = "Player " + UnityEngine.Random.Range(11111, 99999).ToString();
            PlayerPrefs.SetString("rakipName0", gelenIsimPlayer);
        }
        else
        {
            PlayerPrefs.SetString("rakipName0", gelenIsim);
        }


        randomUlke = UnityEngine.Random.Range(0, dostRakipUlkeIsimleri.Length);
        string gelenIsim2 = dostRakipUlkeIsimleri[randomUlke].names[UnityEngine.Random.Range(0, 20)];
        PlayerPrefs.SetInt("rakipUlke1", randomUlke);
        if (UnityEngine.Random.Range(0, 4) == 0)
        {
            gelenIsimPlayer = "Player " + UnityEngine.Random.Range(11111, 99999).ToString();
            PlayerPrefs.SetString("rakipName1", gelenIsimPlayer);
        }
        else
        {
            PlayerPrefs.SetString("rakipName1", gelenIsim2);
        }

        randomUlke = UnityEngine.Random.Range(0, dostRakipUlkeIsimleri.Length);
        string gelenIsim3 = dostRakipUlkeIsimleri[randomUlke].names[UnityEngine.Random.Range(0, 20)];
        PlayerPrefs.SetInt("rakipUlke2", randomUlke);
        if (UnityEngine.Random.Range(0, 4) == 0)
        {
            gelenIsimPlayer = "Player " + UnityEngine.Random.Range(11111, 99999).ToString();
            PlayerPrefs.SetString("rakipName2", gelenIsimPlayer);
        }
        else
        {
            PlayerPrefs.SetString("rakipName2", gelenIsim3);
        }

        randomUlke = UnityEngine.Random.Range(0, dostRakipUlkeIsimleri.Length);
        string gelenIsim4 = dostRakipUlkeIsimleri[randomUlke].names[UnityEngine.Random.Range(0, 20)];
        PlayerPrefs.SetInt("rakipUlke3", randomUlke);
        if (UnityEngine.Random.Range(0, 4) == 0)
        {
            gelenIsimPlayer = "Player " + UnityEngine.Random.Range(11111, 99999).ToString();
            PlayerPrefs.SetString("rakipName3", gelenIsimPlayer);
        }
        else
        {
            PlayerPrefs.SetString("rakipName3", gelenIsim4);
        }
    }
    /// <summary>
    /// Immediate-mode window callback. The Close button writes playerName only if no name is stored
    /// yet. Save is enabled only when the text holds a character other than a space, because spaces
    /// are stripped before the length check, and the field accepts at most 19 characters.
    /// </summary>
    void ProfileWindow(int windowID) {
        GUI.Label(new Rect(15, 0, 300, 35), "User Profile");
        if (GUI.Button(new Rect(270, 5, 25, 25), "", GameSettings.closeButtonStyle))
        {
            currentWindow = CurrentWindow.Main;
            if (!PlayerPrefs.HasKey(playerNamePrefsName))
                PlayerPrefs.SetString(playerNamePrefsName, playerName);
        }

        GUI.Label(new Rect(15, 40, 300, 30), "Player Name");
        tmpPlayerName = GUI.TextField(new Rect(15, 70, 270, 25), tmpPlayerName, 19);
        string tmpString = tmpPlayerName.ToLower().Replace(" ", string.Empty);
        GUI.enabled = tmpString.Length > 0;
        if (GUI.Button(new Rect(160, 160, 125, 25), "Save"))
        {
            playerName = tmpPlayerName;
            PlayerPrefs.SetString(playerNamePrefsName, playerName);
            currentWindow = CurrentWindow.Main;
        }

        GUI.enabled = true;
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// The join button's state is set from the previous pass's selection before the toggles are
    /// scanned, so it can lag by up to 0.1 seconds. The first toggled row wins. An empty rooms
    /// array leaves selectedRoom unchanged.
    /// </summary>
    IEnumerator SeciliOdaKontrol() {
        if (selectedRoom < 0)
        {
            joinButton.isEnabled = false;
        }
        else
        {
            joinButton.isEnabled = true;
        }

        for (int i = 0; i < rooms.Length; i++)
        {
            if (rooms[i].GetComponent<UIToggle>().value)
            {
                selectedRoom = i;
                break;
            }
            else
            {
                selectedRoom = -1;
            }
        }
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(SeciliOdaKontrol());
    }

    /// <summary>
    /// In create mode, roomName follows the label every frame and is replaced by a random name
    /// whenever the label still shows its placeholder text. Otherwise, once per refresh, it
    /// destroys the old rows and creates one roomObje per room; each needs children named
    /// RoomNameText, GameModeText, PlayersText and Map with UILabel components.
    /// </summary>
    void OdaAramaEkraniCalistir() {
        if (createRoom) {
            roomName = roomNameLabel.text;
            if (roomName == "Press here to type") {
                roomName = "Gaming Room " + UnityEngine.Random.Range(11111, 99999);
            }

            if (refreshingRooms)
            {
                refreshingText.text = "Refreshing..";
            }
            else {
                refreshingText.text = "Refreshing..";
            }
        }

        if (!createRoom) {
            if (!refreshingRooms) {
                if (availableRooms.Length > 0) {
                    if (!odalariYaratti) {
                        rooms = new GameObject[availableRooms.Length];
                        NGUITools.DestroyChildren(roomObjeParent.transform);
                        for (int a = 0; a < availableRooms.Length; a++) {
                            Debug.Log("availableRooms.Length: " + availableRooms.Length);
                            rooms[a] = Instantiate(roomObje, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0), roomObjeParent.transform);
                            rooms[a].transform.Find("RoomNameText").GetComponent<UILabel>().text = availableRooms[a].Name;
                            rooms[a].transform.Find("GameModeText").GetComponent<UILabel>().text = (string)availableRooms[a].CustomProperties["GameMode"];
                            rooms[a].transform.Find("PlayersText").GetComponent<UILabel>().text = (availableRooms[a].PlayerCount + 4) + "/8";
                            rooms[a].transform.Find("Map").GetComponent<UILabel>().text = (string)availableRooms[a].CustomProperties["MapName"];
                            roomObjeParent.GetComponent<UIGrid>().Reposition();
                        }

                        odalariYaratti = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Immediate-mode browser and create form that works alongside the NGUI lobby. GUI.enabled is
    /// set around each control, so the Connect button works only when not refreshing and a row is
    /// selected, and the arrow buttons turn off at the ends of their arrays so the indices stay in
    /// range.
    /// </summary>
    void BrowseRoomsWindow(int windowID) {
        if (createRoom) {
            GUI.Label(new Rect(15, 0, 300, 35), "Create Room");
        }
        else {
            GUI.Label(new Rect(15, 0, 450, 35), "Browse Rooms - " + totalPlayers + " players - " + totalRooms + " rooms - " + PhotonNetwork.PhotonServerSettings.PreferredRegion);
        }

        if (GUI.Button(new Rect(browseWindowSize.x - 30, 5, 25, 25), "", GameSettings.closeButtonStyle)) {
            currentWindow = CurrentWindow.Main;
        }

        if (!createRoom){
            GUI.enabled = refreshingRooms == true ? false : true;

            if (GUI.Button(new Rect(browseWindowSize.x - 360, browseWindowSize.y - 40, 165, 25), "Create New Room")) {
                createRoom = true;
            }

            if (GUI.Button(new Rect(browseWindowSize.x - 180, browseWindowSize.y - 40, 75, 25), "Refresh")) {
                StopAllCoroutines();
                StartCoroutine(RefreshRooms());
            }

            GUI.enabled = refreshingRooms == false && selectedRoom != -1 ? true : false;

            if (GUI.Button(new Rect(browseWindowSize.x - 90, browseWindowSize.y - 40, 75, 25), "Connect")) {
                StartCoroutine(JoinCreateRoom(availableRooms[selectedRoom].Name, (string)availableRooms[selectedRoom].CustomProperties["MapName"], availableRooms[selectedRoom].MaxPlayers, (string)availableRooms[selectedRoom].CustomProperties["GameMode"], (float)availableRooms[selectedRoom].CustomProperties["RoundDuration"], availableRooms[selectedRoom].CustomProperties["KillLimit"] != null ? (int)availableRooms[selectedRoom].CustomProperties["KillLimit"] : -1));
            }

            GUI.enabled = true;

            GUI.Label(new Rect(10, 39, 270, 21), "Room name", GameSettings.roomBrowserHeadersStyle);
            GUI.Label(new Rect(288, 39, 100, 21), "Game mode", GameSettings.roomBrowserHeadersStyle);
            GUI.Label(new Rect(396, 39, 100, 21), "Players", GameSettings.roomBrowserHeadersStyle);
            GUI.Label(new Rect(504, 39, 100, 21), "Map", GameSettings.roomBrowserHeadersStyle);
            GUI.Label(new Rect(612, 39, 100, 21), "Ping", GameSettings.roomBrowserHeadersStyle);

            GUILayout.Space(50);

            roomBrowserScroll = GUILayout.BeginScrollView(roomBrowserScroll, true, true, GUILayout.Height(browseWindowSize.y - 115));

            if (!refreshingRooms) {
                
                if (availableRooms.Length == 0) {
                    Debug.Log("sadasd");
                    Instantiate(roomObje, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0), roomObjeParent.transform);
                    GUILayout.Space(15);
                    GUILayout.BeginHorizontal();
                    GUILayout.Space(15);
                    GUILayout.Label("No rooms created at the moment, be first one to create", GUILayout.Width(browseWindowSize.x - 50));
                    GUILayout.EndHorizontal();
                }
                else {
                    for (int i = 0; i < availableRooms.Length; i++) {
                        if (roomFieldCurrentlyHovering != i) {
                            
                            GUI.color = new Color(1, 1, 1, 0.35f);
                        }
                        else {
                            GUI.color = new Color(1, 1, 1, 1f);
                           
                        }

                        GUILayout.BeginHorizontal("box");
                       
                        GUI.color = selectedRoom == i ? Color.yellow : Color.white;

                        GUILayout.Label(availableRooms[i].Name, GUILayout.Width(260), GUILayout.Height(20));
                        GUILayout.Space(18);
                        GUILayout.Label((string)availableRooms[i].CustomProperties["GameMode"], GUILayout.Width(90), GUILayout.Height(20));
                        GUILayout.Space(18);
                        GUILayout.Label(availableRooms[i].PlayerCount + " / " + availableRooms[i].MaxPlayers, GUILayout.Width(90), GUILayout.Height(20));
                        GUILayout.Space(18);
                        GUILayout.Label((string)availableRooms[i].CustomProperties["MapName"], GUILayout.Width(90), GUILayout.Height(20));
                        GUILayout.Space(18);
                        GUILayout.Label(currentPing + "", GUILayout.Width(90), GUILayout.Height(20));

                        GUILayout.EndHorizontal();
                        
                        // GetLastRect gives the row just laid out, so hover and click are tested
                        // against that row. A mouse press on a hovered row selects it.
                        if (GUILayoutUtility.GetLastRect().Contains(Event.current.mousePosition)) {
                            roomFieldCurrentlyHovering = i;
                            if (Input.GetMouseButtonDown(0)) {
                                selectedRoom = i;
                            }
                        }
                    }
                   
                    
                  


                    GUILayout.BeginVertical();
                    GUILayout.FlexibleSpace();
                    GUILayout.EndVertical();

                    // The empty flexible area below the last row clears the hover when the mouse
                    // rests there.
                    if (GUILayoutUtility.GetLastRect().Contains(Event.current.mousePosition)) {
                        roomFieldCurrentlyHovering = -1;
                    }
                }
            }
            GUILayout.EndScrollView();

            // Clears the hover outside the scroll area's vertical span; with the default size,
            // that span is y from 60 to 60 + 500 - 115 = 445.
            if (Event.current.mousePosition.y < 60 || Event.current.mousePosition.y > 60 + browseWindowSize.y - 115) {
                roomFieldCurrentlyHovering = -1;
            }
        }
        else {
            GUI.Label(new Rect(15, 40, 300, 30), "Room Name");
            roomName = GUI.TextField(new Rect(15, 70, (int)(browseWindowSize.x * 0.75f), 25), roomName, 55);

            GUI.Label(new Rect(15, 100, 300, 30), "Player Limit");
            GUI.enabled = selectedPlayerLimit > 0;
            if (GUI.Button(new Rect(15, 130, 25, 25), "<")) {
                selectedPlayerLimit--;
            }
            GUI.enabled = true;
            GUI.Label(new Rect(45, 130, 75, 25), playerLimits[selectedPlayerLimit].ToString(), GameSettings.createRoomOptionsStyle);
            GUI.enabled = selectedPlayerLimit < playerLimits.Length - 1;
            if (GUI.Button(new Rect(125, 130, 25, 25), ">")) {
                selectedPlayerLimit++;
            }

            GUI.enabled = true;
            GUI.Label(new Rect(15, 160, 300, 30), "Game Mode");
            GUI.enabled = selectedGameMode > 0;
            if (GUI.Button(new Rect(15, 190, 25, 25), "<")) {
                selectedGameMode--;
            }
            GUI.enabled = true;
            GUI.Label(new Rect(45, 190, 75, 25), gameModes[selectedGameMode], GameSettings.createRoomOptionsStyle);
            GUI.enabled = selectedGameMode < gameModes.Length - 1;
            if (GUI.Button(new Rect(125, 190, 25, 25), ">")) {
                selectedGameMode++;
            }

            if (gameModes[selectedGameMode] == "FFA") {
                GUI.enabled = true;
                GUI.Label(new Rect(185, 160, 300, 30), "Kill Limit");
                GUI.enabled = selectedKillLimit > 0;
                if (GUI.Button(new Rect(185, 190, 25, 25), "<")) {
                    selectedKillLimit--;
                }
                GUI.enabled = true;
                GUI.Label(new Rect(210, 190, 75, 25), killLimits[selectedKillLimit].ToString(), GameSettings.createRoomOptionsStyle);
                GUI.enabled = selectedKillLimit < killLimits.Length - 1;
                if (GUI.Button(new Rect(290, 190, 25, 25), ">")) {
                    selectedKillLimit++;
                }
            }

            GUI.enabled = true;
            GUI.Label(new Rect(15, 220, 300, 30), "Game Map");
            GUI.enabled = selectedMap > 0;
            if (GUI.Button(new Rect(15, 250, 25, 25), "<")) {
                selectedMap--;
            }
            GUI.enabled = true;
            GUI.Label(new Rect(45, 250, 240, 30), availableMaps[selectedMap].mapName, GameSettings.createRoomOptionsStyle);
            GUI.enabled = selectedMap < availableMaps.Length - 1;
            if (GUI.Button(new Rect(290, 250, 25, 25), ">")) {
                selectedMap++;
            }
            GUI.enabled = true;

            // A map without a preview texture falls back to defaultMapPreview; a Unity object
            // converts to false when it is unassigned.
            GUI.DrawTexture(new Rect(15, 285, 300, 150), availableMaps[selectedMap].mapPreview ? availableMaps[selectedMap].mapPreview : defaultMapPreview);

            if (GUI.Button(new Rect(browseWindowSize.x - 90, browseWindowSize.y - 40, 75, 25), "Create")) {
                // Saves the chosen indices, just like CreateRoom, so Start restores them next
                // time.
                StartCoroutine(JoinCreateRoom(roomName, availableMaps[selectedMap].mapName, playerLimits[selectedPlayerLimit], gameModes[selectedGameMode], roundDurations[selectedGameMode], gameModes[selectedGameMode] == "FFA" ? killLimits[selectedKillLimit] : -1));
                PlayerPrefs.SetInt(playerLimitPrefsName, selectedPlayerLimit);
                PlayerPrefs.SetInt(gameModePrefsName, selectedGameMode);
                PlayerPrefs.SetInt(selectedMapPrefsName, selectedMap);
            }

            if (GUI.Button(new Rect(15, browseWindowSize.y - 40, 75, 25), "Back")) {
                createRoom = false;
            }
        }

        if (refreshingRooms) {
            GUI.Box(new Rect(browseWindowSize.x / 2 - 75, browseWindowSize.y / 2 - 30, 150, 30), "Refreshing...");
        }
    }

    // Refresh list of rooms after delay of minimum 1 second
    IEnumerator RefreshRooms() {
        refreshingCustomTextGO.SetActive(true);
        quickBattleNation.SetActive(false);
        loobyButtonsGO.SetActive(false);
        // Callers run StopAllCoroutines first, so this starts the row-selection poll again.
        StartCoroutine(SeciliOdaKontrol());
        refreshingRooms = true;
        selectedRoom = -1;
        while (PhotonNetwork.connected) {
            // Disconnect from photon
            if (PhotonNetwork.connectionState != ConnectionState.Disconnecting)
                PhotonNetwork.Disconnect();

            yield return null;
        }

        while (!PhotonNetwork.connected) {
            // Connect to photon
            if (PhotonNetwork.connectionState != ConnectionState.InitializingApplication
                && PhotonNetwork.connectionState != ConnectionState.Connecting
                && PhotonNetwork.connectionState != ConnectionState.Disconnecting
                && PhotonNetwork.connectionState != ConnectionState.Connected)
                PhotonNetwork.ConnectUsingSettings(networkVersion);
            yield return null;
        }

        yield return new WaitForSeconds(1.5f);
        
        currentPing = PhotonNetwork.GetPing();
        availableRooms = PhotonNetwork.GetRoomList();
        print(availableRooms.Length + " available rooms");
        totalPlayers = PhotonNetwork.countOfPlayers;
        totalRooms = availableRooms.Length;
        refreshingRooms = false;
        StartCoroutine(MapSecimKontrol());
        StartCoroutine(LoadingSayac());
        
        quickBattleDM.SetActive(true);
        quickBattleTDM.SetActive(true);
        quickBattleNation.SetActive(true);
        quick1vs1.SetActive(true);
        loobyButtonsGO.SetActive(true);
        refreshingTextGO.SetActive(false);
        refreshingCustomTextGO.SetActive(false);
        odalariYaratti = false;
        OdaAramaEkraniCalistir();
        Debug.Log("REFRESH BITTI !");
    }

    // Create or Join a room.
    IEnumerator JoinCreateRoom(string newRoomName, string newMapName, int newMaxPlayers, string newGameMode, float roundDuration, int newKillLimit) {
        loadingMap = true;
        loadingBarGO.SetActive(true);
        loadingText.text = "Searching...";
        gameSelectInfo.text = "";
        createDurumText .text = "";
        print("Begin joining/creating new room");
        createButton.SetActive(false);
        quickBattleDM.SetActive(false);
        quickBattleTDM.SetActive(false);
        customButtonGO.SetActive(false);
        gameSelectBackButtonGO.SetActive(false);
        quickBattleNation.SetActive(false);
        quick1vs1.SetActive(false);
        loobyButtonsGO.SetActive(false);
        refreshingTextGO.SetActive(false);
        refreshingCustomTextGO.SetActive(false);
        createDurumText.text = "Creating a Room...";
        while (!PhotonNetwork.connected) {
            // Connect to photon
            if (PhotonNetwork.connectionState != ConnectionState.InitializingApplication
                && PhotonNetwork.connectionState != ConnectionState.Connecting
                && PhotonNetwork.connectionState != ConnectionState.Disconnecting
                && PhotonNetwork.connectionState != ConnectionState.Connected)
                PhotonNetwork.ConnectUsingSettings(networkVersion);
            yield return null;
        }
        yield return new WaitForSeconds(2f);
        // Set before joining, so the room sees this player's chosen name.
        PhotonNetwork.playerName = playerName;
        if (PhotonNetwork.connected) {
            ExitGames.Client.Photon.Hashtable customProperty = new ExitGames.Client.Photon.Hashtable();
            customProperty.Add("MapName", newMapName);
            customProperty.Add("GameMode", newGameMode);
            customProperty.Add("RoundDuration", roundDuration);
            // KillLimit is stored only when positive, and the lobby key list has the same size: 4
            // keys for a limit of 50 and 3 for -1. That is why readers check KillLimit for null
            // before casting it.
            if (newKillLimit > 0) {
                customProperty.Add("KillLimit", newKillLimit);
            }
            string[] tmp = new string[newKillLimit > 0 ? 4 : 3];
            tmp[0] = "MapName";
            tmp[1] = "GameMode";
            tmp[2] = "RoundDuration";
            if (newKillLimit > 0) {
                tmp[3] = "KillLimit";
            }

            RoomOptions ro = new RoomOptions();
            ro.CleanupCacheOnLeave = true;
            ro.IsOpen = true;
            ro.IsVisible = true;
            // Values above 255 would not fit the byte; every value in playerLimits is 4.
            ro.MaxPlayers = (byte)newMaxPlayers;
            ro.CustomRoomProperties = customProperty;
            ro.CustomRoomPropertiesForLobby = tmp;
            // A null or empty name gets "Room " plus a number from 0 to 99999. JoinOrCreateRoom
            // joins an existing room with that name and applies these options only when it creates
            // a new one.
            if (string.IsNullOrEmpty(newRoomName))
                newRoomName = "Room " + UnityEngine.Random.Range(0, 100000);

            PhotonNetwork.JoinOrCreateRoom(newRoomName, ro, TypedLobby.Default);
        }
        else {
            // Reached only if the connection drops during the two-second wait above. It puts the
            // buttons and panels back and restarts MapSecimKontrol with mapKontrol true.
            mapKontrol = true;
            GameSettings.errorText = "Unable to connect to Photon Server, please try again";
            createButton.SetActive(false);
            quickBattleDM.SetActive(true);
            quickBattleTDM.SetActive(true);
            customButtonGO.SetActive(true);
            gameSelectBackButtonGO.SetActive(true);
            quickBattleNation.SetActive(true);
            loobyButtonsGO.SetActive(true);
            loadingBarGO.SetActive(false);
            randomMapShowCase.SetActive(false);
            secilenMapShowCase.SetActive(false);
            gameSelectPanelleri.SetActive(true);
            createDurumText.text = "Unable to Connect to Server, Please Try Again...";
            StartCoroutine(MapSecimKontrol());

            yield return null;
        }
    }
    #endregion

    #region Photon Callbacks
    /// <summary>
    /// Publishes the player's country, opponent country and armor level as player properties.
    /// Missing prefs read as 0.
    /// </summary>
    void OnJoinedRoom() {
        var h = new ExitGames.Client.Photon.Hashtable();
       
        h.Add("UlkeInt", PlayerPrefs.GetInt("UlkeInt", 0));
        h.Add("RakipUlkeInt", PlayerPrefs.GetInt("GelenUlke", 0));
        h.Add("ArmorLv", PlayerPrefs.GetInt("ArmorSeviye", 0));
        PhotonNetwork.player.SetCustomProperties(h, null, false);
        
        print("Done joining/creating new room");
        // Stops Photon from handing on incoming messages while the next scene loads.
        PhotonNetwork.isMessageQueueRunning = false;
       
        StartCoroutine(Loading());
    }

    /// <summary>
    /// Loads the scene named by the room's MapName and updates the bar each frame. The label reads
    /// "%" followed by the percentage, for example "%45" at progress 0.45.
    /// </summary>
    IEnumerator Loading() {
        string gelenLevel = (string)PhotonNetwork.room.CustomProperties["MapName"];
        ao = SceneManager.LoadSceneAsync(gelenLevel);
        loadingText.text = "" + ao.progress;
        while (!ao.isDone)
        {
            loadingBarUISlider.value = ao.progress;
            loadingText.text = "%" + (int)(100.0f * ao.progress);
            yield return null;
        }
    }
    /// <summary>
    /// Restores the game-select UI and error texts, then stops every coroutine and starts only
    /// MapSecimKontrol, with mapKontrol true so the quick buttons come back.
    /// </summary>
    void OnPhotonCreateGameFailed() {
        mapKontrol = true;
        createButton.SetActive(true);
        gameSelectPanelleri.SetActive(true);
        quickBattleDM.SetActive(true);
        quickBattleTDM.SetActive(true);
        customButtonGO.SetActive(true);
        gameSelectBackButtonGO.SetActive(true);
        quickBattleNation.SetActive(true);
        loobyButtonsGO.SetActive(true);
        loadingBarGO.SetActive(false);
        randomMapShowCase.SetActive(false);
        secilenMapShowCase.SetActive(false);
        refreshingTextGO.SetActive(false);
        refreshingCustomTextGO.SetActive(false);
        createDurumText.text = "Unable to Connect to Server, Please Try Again...";
        gameSelectInfo.text = "Unable to Connect to Server, Please Try Again...";
        Debug.Log("OnPhotonCreateGameFailed");
        GameSettings.errorText = "Unable to create / join new room, please try again";
        StopAllCoroutines();
        StartCoroutine(MapSecimKontrol());
    }

    /// <summary>
    /// The MapSecimKontrol started before StopAllCoroutines is stopped with the rest; only the one
    /// started on the last line keeps running.
    /// </summary>
    void OnPhotonJoinRoomFailed() {
        mapKontrol = true;
        gameSelectPanelleri.SetActive(true);
        createButton.SetActive(true);
        quickBattleDM.SetActive(true);
        quickBattleTDM.SetActive(true);
        customButtonGO.SetActive(true);
        gameSelectBackButtonGO.SetActive(true);
        quickBattleNation.SetActive(true);
        loobyButtonsGO.SetActive(true);
        loadingBarGO.SetActive(false);
        randomMapShowCase.SetActive(false);
        secilenMapShowCase.SetActive(false);
        refreshingTextGO.SetActive(false);
        refreshingCustomTextGO.SetActive(false);
        StartCoroutine(MapSecimKontrol());
        Debug.Log("OnPhotonJoinRoomFailed");
        gameSelectInfo.text = "Unable to Connect to Server, Please Try Again...";
        createDurumText.text = "Unable to Connect to Server, Please Try Again...";
        GameSettings.errorText = "Unable to create / join new room, please try again";
        StopAllCoroutines();
        StartCoroutine(MapSecimKontrol());
    }

    /// <summary>
    /// Same recovery as the join failure above, with the connection-problem wording for the texts.
    /// </summary>
    void OnFailedToConnectToPhoton() {
        mapKontrol = true;
        gameSelectPanelleri.SetActive(true);
        createButton.SetActive(true);
        quickBattleDM.SetActive(true);
        quickBattleTDM.SetActive(true);
        customButtonGO.SetActive(true);
        gameSelectBackButtonGO.SetActive(true);
        quickBattleNation.SetActive(true);
        loobyButtonsGO.SetActive(true);
        loadingBarGO.SetActive(false);
        randomMapShowCase.SetActive(false);
        secilenMapShowCase.SetActive(false);
        refreshingTextGO.SetActive(false);
        refreshingCustomTextGO.SetActive(false);
        StartCoroutine(MapSecimKontrol());
        Debug.Log("OnFailedToConnectToPhoton");
        gameSelectInfo.text = "Unable to Connect to Server, Please Try Again...";
        createDurumText.text = "Connection problem, pelase try again...";
        GameSettings.errorText = "Connection problem, pelase try again";
        StopAllCoroutines();
        StartCoroutine(MapSecimKontrol());
    }

    /// <summary>
    /// Unity calls this after each scene load. For build indices above 1, it places a room
    /// controller at SpawnManager's welcome camera and copies both teams' spawn points into it; the
    /// controller's arrays must be at least as long as SpawnManager's. It then destroys this menu
    /// object.
    /// </summary>
    void OnLevelWasLoaded(int index) {
        if (index > 1) {

            Transform camera = SpawnManager.Static.WelcomeCamera;
            GameObject go = Instantiate(roomControllerPrefab, camera.position, camera.rotation);

            // Get access to spawn points inside of room controller
            RoomController roomController = go.GetComponent<RoomController>();

            // Lets go though all spawn points and place them inside of room controller
            for (int i = 0; i < SpawnManager.Static.SpawnPointsA.Length; i++)
                roomController.teamASpawnPoints[i] = SpawnManager.Static.SpawnPointsA[i];
            for (int i = 0; i < SpawnManager.Static.SpawnPointsB.Length; i++)
                roomController.teamBSpawnPoints[i] = SpawnManager.Static.SpawnPointsB[i];

            // Destroy ourself
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Main is the default value. Update enables the options component only while the value is
    /// Options, and ProfileWindow and BrowseRoomsWindow set Main when closed.
    /// </summary>
    public enum CurrentWindow {
        Main,
        PlayNow,
        Options,
        Profile,
        None
    }
    #endregion
}
