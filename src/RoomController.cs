using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One line of the kill feed: the killer (left), the gun he used (middle, a weapon id; 21 is a
/// headshot) and the one killed (right). The colours are NGUI colour codes.
/// </summary>
public class ActionReport
{
    public string leftText;
    public string leftTextColor;
    public int middleText;
    public string rightText;
    public string rightTextColor;
}

/// <summary>
/// The match of a room, on the "_RoomController" prefab that ConnectMenu makes when a map is loaded
/// (found as "_RoomController(Clone)"). It keeps the teams, spawns our player, runs the round
/// (timer, team scores, the kill limit, the result) and keeps the bots' names and scores in the
/// room's properties so that every client reads the same. The master client decides the round; the
/// others follow the room's properties.
/// Room properties: "RoundDuration", "KillLimit", "GameMode" (ConnectMenu), "RoundStart",
/// "GameStatus", "TeamAScore", "TeamBScore", "AIName"/"AICountry"/"AITeam"/"AIKills"/"AIDeaths" + id.
/// Player properties: "Team", "Kills", "Deaths", "PlayerHP", "PlayerArmor".
/// </summary>
public class RoomController : Photon.MonoBehaviour
{
    public static RoomController Static = null;

    public Transform[] teamASpawnPoints;
    public Transform[] teamBSpawnPoints;

    //Takimlar
    public List<PhotonPlayer> teamAPlayers = new List<PhotonPlayer>();
    public List<PhotonPlayer> teamBPlayers = new List<PhotonPlayer>();
    public List<GameObject> teamAPlayersAll = new List<GameObject>();
    public List<GameObject> teamBPlayersAll = new List<GameObject>();
    public List<GameObject> playersAI = new List<GameObject>();
    public string spectatorNames = string.Empty;
    public int ourTeam;
    public bool nationFight;

    //Oyuncu
    public PlayerNetwork ourPlayer;
    public float waitBeforeRespawn = 2;
    public float currentRespawnTime = -1;
    public int currentHP;
    public int currentArmor;
    public int totalCash;

    //Round
    public string currentGameMode = "TDM";
    public int currentGameStatus;
    public float currentRoundTime;
    public string roundTimeString = "0:00";
    public int teamAScore;
    public int teamBScore;
    public float roundDuration = 240;
    public int killLimit = -1;
    //round bitince yeni rounda kadar gecen sure: NGUI_Control's result flow arms its announcer again
    //about 12.9 s after the scoreboard is skipped, so the next round starts before that and a round is counted once
    public float yeniRoundBekleme = 10;
    public bool resetledi; //round bittikten sonra yeni round baslatildi mi
    public bool leavingRoom;

    public List<ActionReport> actionReports = new List<ActionReport>();

    public bool showScoreBoard;
    public bool showOptions;
    public bool showBuyMenu;

    public MultiplayerChat mc;
    public BuyMenu bm;
    public Networked_Spawner networkedSpawner;
    public Scoreboard scoreboard;

    bool singleMode;
    bool ghostMode;
    int respawnTeam;
    int sonGameStatus;
    OptionsSettings os;

    void Awake()
    {
        Static = this;
        GameSettings.rc = this;
        GameSettings.ourTeam = 0;
        GameSettings.updateActionReports = true;
        GameSettings.updateChatMessages = true;
        GameSettings.mobileFiring = false;
        GameSettings.mobileAiming = false;
        GameSettings.mobileJumping = false;
        GameSettings.mobileReloading = false;
        mc = GetComponent<MultiplayerChat>();
        bm = GetComponent<BuyMenu>();
        os = GetComponent<OptionsSettings>();
        //WindowScoreboard bu objenin altinda
        scoreboard = GetComponentInChildren<Scoreboard>(true);
        scoreboard.rc = this;
        //ConnectMenu spawn pointleri tek tek buraya koyar
        teamASpawnPoints = new Transform[SpawnManager.Static.SpawnPointsA.Length];
        teamBSpawnPoints = new Transform[SpawnManager.Static.SpawnPointsB.Length];
    }

    void Start()
    {
        PhotonNetwork.isMessageQueueRunning = true;
        networkedSpawner = Networked_Spawner.Static;
        singleMode = PlayerPrefs.GetInt("SingleMode", 0) == 1;
        ghostMode = PlayerPrefs.GetInt("ghostMode", 0) == 1;
        nationFight = PlayerPrefs.GetInt("NationMatch", 0) == 1;

        currentGameMode = (string)PhotonNetwork.room.CustomProperties["GameMode"];
        roundDuration = System.Convert.ToSingle(PhotonNetwork.room.CustomProperties["RoundDuration"]);
        if (PhotonNetwork.room.CustomProperties["KillLimit"] != null)
        {
            killLimit = (int)PhotonNetwork.room.CustomProperties["KillLimit"];
        }

        ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable();
        setPlayerProperties.Add("Team", 0);
        setPlayerProperties.Add("Kills", 0);
        setPlayerProperties.Add("Deaths", 0);
        setPlayerProperties.Add("PlayerHP", 0);
        setPlayerProperties.Add("PlayerArmor", 0);
        PhotonNetwork.player.SetCustomProperties(setPlayerProperties);

        if (PhotonNetwork.isMasterClient && PhotonNetwork.room.CustomProperties["RoundStart"] == null)
        {
            ExitGames.Client.Photon.Hashtable roomProperties = new ExitGames.Client.Photon.Hashtable();
            roomProperties.Add("RoundStart", PhotonNetwork.time);
            roomProperties.Add("GameStatus", 0);
            roomProperties.Add("TeamAScore", 0);
            roomProperties.Add("TeamBScore", 0);
            PhotonNetwork.room.SetCustomProperties(roomProperties);
        }
        RoundOku();
        sonGameStatus = currentGameStatus;
    }

    void Update()
    {
        if (leavingRoom || PhotonNetwork.room == null)
        {
            return;
        }
        RefreshPlayerList_AI();
        os.enabled = showOptions;

        currentHP = PropInt(PhotonNetwork.player.CustomProperties, "PlayerHP");
        currentArmor = PropInt(PhotonNetwork.player.CustomProperties, "PlayerArmor");
        totalCash = GameSettings.cnst - PlayerPrefs.GetInt("TotalCoin", 0);

        if (currentRespawnTime >= 0)
        {
            currentRespawnTime -= Time.deltaTime;
            if (currentRespawnTime <= 0)
            {
                SpawnPlayer(respawnTeam);
            }
        }

        RoundOku();
        if (PhotonNetwork.isMasterClient && !singleMode)
        {
            RoundKontrol();
        }

        if (sonGameStatus == 0 && currentGameStatus != 0)
        {
            RoundBitti();
        }
        else if (sonGameStatus != 0 && currentGameStatus == 0)
        {
            RoundBasladi();
        }
        sonGameStatus = currentGameStatus;
    }

    void OnLeftRoom()
    {
        SceneManager.LoadScene(1);
    }

    #region Round

    /// <summary>
    /// The round's state from the room: while playing currentRoundTime counts down the round, once
    /// it is over it counts down the wait before the next round.
    /// </summary>
    void RoundOku()
    {
        ExitGames.Client.Photon.Hashtable props = PhotonNetwork.room.CustomProperties;
        currentGameStatus = PropInt(props, "GameStatus");
        teamAScore = PropInt(props, "TeamAScore");
        teamBScore = PropInt(props, "TeamBScore");
        double gecen = props["RoundStart"] != null ? PhotonNetwork.time - System.Convert.ToDouble(props["RoundStart"]) : 0;
        currentRoundTime = Mathf.Max(0, (currentGameStatus == 0 ? roundDuration : yeniRoundBekleme) - (float)gecen);
        roundTimeString = (int)currentRoundTime / 60 + ":" + ((int)currentRoundTime % 60).ToString("00");
    }

    /// <summary>
    /// Master client: the round ends at time out or when the kill limit is reached; the higher
    /// score wins (1 team A, 2 team B, 3 draw; FFA always ends with 3). After the wait the next
    /// round starts.
    /// </summary>
    void RoundKontrol()
    {
        if (currentGameStatus == 0)
        {
            int skorA = teamAScore, skorB = teamBScore;
            if (ghostMode)
            {
                skorA = Spawner.Static.ghostTeamID == 0 ? Spawner.Static.ghostKill : Spawner.Static.ghostDeath;
                skorB = Spawner.Static.ghostTeamID == 0 ? Spawner.Static.ghostDeath : Spawner.Static.ghostKill;
            }
            bool limitDoldu = false;
            if (killLimit > 0)
            {
                if (currentGameMode == "FFA")
                {
                    foreach (PhotonPlayer p in PhotonNetwork.playerList)
                    {
                        if (PropInt(p.CustomProperties, "Kills") >= killLimit)
                            limitDoldu = true;
                    }
                    foreach (GameObject go in playersAI)
                    {
                        if (go.GetComponent<PlayerNetwork>() == null && GetAIKillCount(go.GetComponent<PlayerNetworkInfo>().playerID) >= killLimit)
                            limitDoldu = true;
                    }
                }
                else
                {
                    limitDoldu = skorA >= killLimit || skorB >= killLimit;
                }
            }
            if (currentRoundTime <= 0 || limitDoldu)
            {
                int sonuc = 3;
                if (currentGameMode != "FFA" && skorA > skorB)
                    sonuc = 1;
                else if (currentGameMode != "FFA" && skorB > skorA)
                    sonuc = 2;
                ExitGames.Client.Photon.Hashtable roomProperties = new ExitGames.Client.Photon.Hashtable();
                roomProperties.Add("GameStatus", sonuc);
                roomProperties.Add("RoundStart", PhotonNetwork.time);
                PhotonNetwork.room.SetCustomProperties(roomProperties);
                RoundOku();
            }
        }
        else if (currentRoundTime <= 0)
        {
            YeniRound();
        }
    }

    /// <summary>
    /// Master client: scores, the bots' kills and deaths and the timer start again.
    /// </summary>
    void YeniRound()
    {
        if (!PhotonNetwork.isMasterClient)
        {
            return;
        }
        ExitGames.Client.Photon.Hashtable roomProperties = new ExitGames.Client.Photon.Hashtable();
        roomProperties.Add("GameStatus", 0);
        roomProperties.Add("RoundStart", PhotonNetwork.time);
        roomProperties.Add("TeamAScore", 0);
        roomProperties.Add("TeamBScore", 0);
        foreach (object key in PhotonNetwork.room.CustomProperties.Keys)
        {
            if (key is string isim && (isim.StartsWith("AIKills") || isim.StartsWith("AIDeaths")))
                roomProperties.Add(isim, 0);
        }
        PhotonNetwork.room.SetCustomProperties(roomProperties);
        foreach (GameObject go in playersAI)
        {
            go.GetComponent<PlayerNetworkInfo>().killCount = 0;
            go.GetComponent<PlayerNetworkInfo>().deathCount = 0;
        }
        if (ghostMode)
        {
            Spawner.Static.Resetle();
        }
        resetledi = true;
        RoundOku();
    }

    /// <summary>
    /// The round is over: the MVP's team is shown and our player leaves the field until he is
    /// spawned again.
    /// </summary>
    void RoundBitti()
    {
        NGUI_Control.Static.MVP(MvpTakimi());
        resetledi = false;
        GameSettings.mobileFiring = false;
        currentRespawnTime = -1;
        if (ourPlayer)
        {
            PhotonNetwork.Destroy(ourPlayer.gameObject);
        }
    }

    /// <summary>
    /// The team of the player or bot with the most kills this round (0 when nobody killed).
    /// </summary>
    int MvpTakimi()
    {
        int enCok = 0, takim = 0;
        foreach (PhotonPlayer p in PhotonNetwork.playerList)
        {
            int kills = PropInt(p.CustomProperties, "Kills");
            if (kills > enCok)
            {
                enCok = kills;
                takim = PropInt(p.CustomProperties, "Team");
            }
        }
        foreach (GameObject go in playersAI)
        {
            PlayerNetworkInfo info = go.GetComponent<PlayerNetworkInfo>();
            int kills = go.GetComponent<PlayerNetwork>() == null ? GetAIKillCount(info.playerID) : 0;
            if (kills > enCok)
            {
                enCok = kills;
                takim = info.teamID;
            }
        }
        return takim;
    }

    void RoundBasladi()
    {
        ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable();
        setPlayerProperties.Add("Kills", 0);
        setPlayerProperties.Add("Deaths", 0);
        PhotonNetwork.player.SetCustomProperties(setPlayerProperties);
        actionReports.Clear();
        GameSettings.updateActionReports = true;
    }

    #endregion

    #region Spawn

    /// <summary>
    /// Joins team (0 spectator, 1 team A, 2 team B) and spawns our player after waitBeforeRespawn.
    /// takimSecildi: the team is chosen now, so it goes into our "Team" property and a player of
    /// the old team leaves the field.
    /// </summary>
    public void PrepareRespawn(int team, bool takimSecildi)
    {
        ourTeam = team;
        GameSettings.ourTeam = team;
        if (takimSecildi)
        {
            ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable();
            setPlayerProperties.Add("Team", team);
            PhotonNetwork.player.SetCustomProperties(setPlayerProperties);
            if (ourPlayer)
            {
                PhotonNetwork.Destroy(ourPlayer.gameObject);
            }
        }
        if (team == 0)
        {
            currentRespawnTime = -1;
            return;
        }
        respawnTeam = team;
        currentRespawnTime = waitBeforeRespawn;
        if (currentRespawnTime <= 0)
        {
            SpawnPlayer(team);
        }
    }

    /// <summary>
    /// Our player ("Player" prefab) at a random spawn point of the team; in single player at the
    /// last checkpoint, whose spawners then start. Spawning after the round is over starts the
    /// next round.
    /// </summary>
    public void SpawnPlayer(int team)
    {
        currentRespawnTime = -1;
        if (ourPlayer)
        {
            PhotonNetwork.Destroy(ourPlayer.gameObject);
        }
        if (team == 0)
        {
            return;
        }
        if (currentGameStatus != 0 && !resetledi)
        {
            YeniRound();
        }
        ourTeam = team;
        GameSettings.ourTeam = team;
        GameSettings.mobileFiring = false;
        Transform spawnPoint;
        if (singleMode)
        {
            spawnPoint = CheckpointManager.Instance.lastCheckPoint;
        }
        else if (team == 2)
        {
            spawnPoint = teamBSpawnPoints[Random.Range(0, teamBSpawnPoints.Length)];
        }
        else
        {
            spawnPoint = teamASpawnPoints[Random.Range(0, teamASpawnPoints.Length)];
        }
        GameObject go = PhotonNetwork.Instantiate("Player", spawnPoint.position, spawnPoint.rotation, 0);
        go.name = "Player";
        ourPlayer = go.GetComponent<PlayerNetwork>();
        if (singleMode)
        {
            CheckpointManager.Instance.StartCheckpoints();
        }
    }

    #endregion

    #region Players

    /// <summary>
    /// The players and bots of the room (everything with a PlayerNetworkInfo) by team, players
    /// first, and the Photon players by their "Team" property.
    /// </summary>
    public void RefreshPlayerList_AI()
    {
        playersAI.Clear();
        teamAPlayersAll.Clear();
        teamBPlayersAll.Clear();
        PlayerNetworkInfo[] infos = FindObjectsOfType<PlayerNetworkInfo>();
        System.Array.Sort(infos, (x, y) => x.playerID.CompareTo(y.playerID));
        foreach (PlayerNetworkInfo info in infos)
        {
            playersAI.Add(info.gameObject);
            if (info.teamID == 1)
                teamAPlayersAll.Add(info.gameObject);
            else if (info.teamID == 2)
                teamBPlayersAll.Add(info.gameObject);
        }

        teamAPlayers.Clear();
        teamBPlayers.Clear();
        spectatorNames = string.Empty;
        foreach (PhotonPlayer p in PhotonNetwork.playerList)
        {
            int takim = PropInt(p.CustomProperties, "Team");
            if (takim == 1)
                teamAPlayers.Add(p);
            else if (takim == 2)
                teamBPlayers.Add(p);
            else
                spectatorNames += (spectatorNames == string.Empty ? "Spectators: " : ", ") + p.NickName;
        }
    }

    public void ShowScoreboard()
    {
        showScoreBoard = true;
        RefreshPlayerList_AI();
        //Scoreboard her acilista (OnEnable) tablolari yeniler
        scoreboard.enabled = false;
        scoreboard.enabled = true;
    }

    #endregion

    #region Kill feed and scores

    /// <summary>
    /// Called on the master client for every kill; the feed line goes to every client.
    /// </summary>
    public void GhostReportKill(string killerName, string killedName, int weaponID, int killedTeamID, int killerTeamID)
    {
        photonView.RPC("ReportKillRemote", PhotonTargets.All, "" + killerName, "" + killedName, weaponID, killedTeamID, killerTeamID);
    }

    [PunRPC]
    void ReportKillRemote(string killerName, string killedName, int weaponID, int killedTeamID, int killerTeamID)
    {
        ActionReport report = new ActionReport();
        report.leftText = killerName;
        report.leftTextColor = ReportColor(killerName, killerTeamID);
        report.middleText = weaponID;
        report.rightText = killedName;
        report.rightTextColor = ReportColor(killedName, killedTeamID);
        actionReports.Insert(0, report);
        while (actionReports.Count > GameSettings.actionReportsLimit)
        {
            actionReports.RemoveAt(actionReports.Count - 1);
        }
        GameSettings.updateActionReports = true;
    }

    //Dost yesil, rakip kirmizi (FFA da sadece biz dostuz)
    string ReportColor(string isim, int takim)
    {
        bool dost = currentGameMode == "FFA" ? isim == PhotonNetwork.player.NickName : takim == GameSettings.ourTeam;
        return dost ? "[00FF00]" : "[FF0000]";
    }

    public void AddTeamScoreAI(int teamID)
    {
        if ((teamID != 1 && teamID != 2) || currentGameStatus != 0)
        {
            return;
        }
        string key = teamID == 1 ? "TeamAScore" : "TeamBScore";
        ExitGames.Client.Photon.Hashtable roomProperties = new ExitGames.Client.Photon.Hashtable();
        roomProperties.Add(key, PropInt(PhotonNetwork.room.CustomProperties, key) + 1);
        PhotonNetwork.room.SetCustomProperties(roomProperties);
        RoundOku();
    }

    #endregion

    #region AI

    /// <summary>
    /// A bot's name, country and team go into the room so that every client can show them.
    /// </summary>
    public void AddBotsInfoToRoom(int playerID, string playerName, int countryID, int teamID)
    {
        ExitGames.Client.Photon.Hashtable roomProperties = new ExitGames.Client.Photon.Hashtable();
        roomProperties.Add("AIName" + playerID, playerName);
        roomProperties.Add("AICountry" + playerID, countryID);
        roomProperties.Add("AITeam" + playerID, teamID);
        roomProperties.Add("AIKills" + playerID, 0);
        roomProperties.Add("AIDeaths" + playerID, 0);
        PhotonNetwork.room.SetCustomProperties(roomProperties);
    }

    public string GetAIName(int playerID)
    {
        return PhotonNetwork.room.CustomProperties["AIName" + playerID] as string;
    }

    public int GetAICountryID(int playerID)
    {
        return PropInt(PhotonNetwork.room.CustomProperties, "AICountry" + playerID);
    }

    public int GetAIKillCount(int playerID)
    {
        return PropInt(PhotonNetwork.room.CustomProperties, "AIKills" + playerID);
    }

    public int GetAIDeathCount(int playerID)
    {
        return PropInt(PhotonNetwork.room.CustomProperties, "AIDeaths" + playerID);
    }

    /// <summary>
    /// The bot had killCount kills before this one.
    /// </summary>
    public void AddAIKill(int playerID, int killCount)
    {
        int kills = killCount + 1;
        foreach (GameObject go in playersAI)
        {
            if (go.GetComponent<PlayerNetwork>() == null && go.GetComponent<PlayerNetworkInfo>().playerID == playerID)
            {
                go.GetComponent<PlayerNetworkInfo>().killCount = kills;
            }
        }
        ExitGames.Client.Photon.Hashtable roomProperties = new ExitGames.Client.Photon.Hashtable();
        roomProperties.Add("AIKills" + playerID, kills);
        PhotonNetwork.room.SetCustomProperties(roomProperties);
    }

    /// <summary>
    /// deathCount already counts this death.
    /// </summary>
    public void AddAIDeath(int playerID, int deathCount)
    {
        ExitGames.Client.Photon.Hashtable roomProperties = new ExitGames.Client.Photon.Hashtable();
        roomProperties.Add("AIDeaths" + playerID, deathCount);
        PhotonNetwork.room.SetCustomProperties(roomProperties);
    }

    #endregion

    internal static int PropInt(ExitGames.Client.Photon.Hashtable props, string key)
    {
        object value = props[key];
        return value != null ? System.Convert.ToInt32(value) : 0;
    }
}
