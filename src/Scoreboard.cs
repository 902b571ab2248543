/*
 * Runs the in-room scoreboard made of NGUI labels. Start looks up the panels and score labels by
 * scene path. After short delays it enables the UI controllers and starts an automatic team pick,
 * which writes "Team" to the local Photon player's custom properties and asks rc to respawn. Each
 * refresh fills fixed rows under policeTablo and rebelTablo, row i for the i-th player, either
 * from rc's team lists or, in ghost mode, from arrays copied out of the Spawner. The
 * scoreboardTemizle flags let each table be wiped once per refresh. An IMGUI window and its helper
 * draw a separate layout from rc's PhotonPlayer lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;

/// <summary>
/// Start finds its references by fixed paths under GameManager, and the Spawner and score-label
/// lookups call GetComponent on the result, so those objects must exist under exactly those names
/// when Start runs.
/// </summary>
public class Scoreboard : MonoBehaviour {
    [HideInInspector]
    public RoomController rc;
    public GameObject TDMpanel;
    public GameObject FFApanel;
    /// <summary>
    /// policeScore and rebelScore get their labels in Start, which replaces any Inspector value;
    /// refreshes write the two team totals into them.
    /// </summary>
    public UILabel roomInfoLabel, policeScore, rebelScore;
    /// <summary>
    /// Each child of these table objects carries a PlayerInfo with name, kill, deaths and flag
    /// labels, and child i is the row for the i-th player in the list being shown.
    /// </summary>
    public GameObject policeTablo,rebelTablo,FFAtablo;
    /// <summary>
    /// Assigned in NguiGecAc about 0.4 s after Start, so anything that reads these two fields
    /// earlier sees them unset.
    /// </summary>
    public NGUI_Control ngui_controlScript;
    public RewardSystem rewardSystem_script;
    /// <summary>
    /// Scratch value holding the last country ID written into a flag sprite name; it only keeps
    /// state between statements, not between rows.
    /// </summary>
    int ulkeInt;

    /// <summary>
    /// Overwritten in Start by the GameManager/BotSystem/Spawner lookup; ScoreboardYenile reads its
    /// team counts and player arrays in ghost mode.
    /// </summary>
    public Spawner spawnerScript;
    /// <summary>
    /// Both flags are loaded from PlayerPrefs in Start; ghostMode is read again on every refresh,
    /// so a changed preference takes effect at the next ScoreboardYenile.
    /// </summary>
    public bool ghostMode;
    public bool singleMode;
    /// <summary>
    /// Snapshots copied from the Spawner by ScoreboardYenile; OtoSpawn compares their lengths to
    /// pick a team in ghost mode, and the ghost table fills use one row per entry.
    /// </summary>
    public GameObject[] playersGhostTeamA, playersGhostTeamB;

    /// <summary>
    /// BeginScrollView returns the new scroll position, so the value is kept here between IMGUI
    /// frames; without the field the view would snap back every frame.
    /// </summary>
    Vector2 scoreBoardScroll = Vector2.zero;
    /// <summary>
    /// While a flag is true, the next fill of its table first blanks every row and then sets the
    /// flag false. ScoreboardYenile sets all three back to true, so each table is wiped once per
    /// refresh.
    /// </summary>
    bool scoreboardTemizleA = true, scoreboardTemizleB = true, scoreboardTemizleFFA = true;

    /// <summary>
    /// Team the non-ghost auto pick put the local player on, passed to SpawnMobs on the master
    /// client.
    /// </summary>
    int masterTeamID;

	/// <summary>
	/// The lookups come first because the coroutines started here read the fields they fill once
	/// their delays end.
	/// </summary>
	void Start () {
        // Only a stored 1 turns single mode on; in the next line, any nonzero value turns ghost
        // mode on.
        singleMode = PlayerPrefs.GetInt("SingleMode", 0) == 1 ? true : false;
        ghostMode = PlayerPrefs.GetInt("ghostMode", 0) == 0 ? false : true;

        spawnerScript = GameObject.Find("GameManager/BotSystem/Spawner").GetComponent<Spawner>();
        policeTablo = GameObject.Find("GameManager/UI Root/TDM/Scoreboard/PolicePanel/Tablo");
        rebelTablo = GameObject.Find("GameManager/UI Root/TDM/Scoreboard/RebelPanel/Tablo");
        FFAtablo = GameObject.Find("GameManager/UI Root/FFA/FFAPanel/Tablo");
        TDMpanel = GameObject.Find("GameManager/UI Root/TDM");
        FFApanel = GameObject.Find("GameManager/UI Root/FFA");
        policeScore = GameObject.Find("GameManager/UI Root/TDM/Scoreboard/TeamA/PoliceScore").GetComponent<UILabel>();
        rebelScore = GameObject.Find("GameManager/UI Root/TDM/Scoreboard/TeamB/RebelScore").GetComponent<UILabel>();
        // NguiGecAc enables the UI controllers after 0.4 s and only then starts OtoSpawn, so the
        // auto pick never runs before NGUI_Control is enabled.
        StartCoroutine(NguiGecAc());
        // Disabling the component does not stop the coroutines just started; enabling it again
        // later fires OnEnable, which starts a refresh.
        enabled = false;
        ScoreboardYenile();
        // GhostModeControl waits 0.5 s, longer than NguiGecAc's 0.4 s, so ngui_controlScript is
        // already assigned when it calls TeamA or TeamB.
        StartCoroutine(GhostModeControl());

    }

    /// <summary>
    /// Puts the local player on the smaller team and respawns them. On a tie the team is random. If
    /// there is no room yet, it retries every 0.1 s. Each branch sets the "Team" property, waits
    /// 0.1 s, calls UlkeIsimUpdate, waits 1 s, then calls PrepareRespawn with the same team number.
    /// </summary>
    IEnumerator OtoSpawn() //eger WindowScoreboard gameobjesi aktifse bu scoreboard calistigi icin otospawn mekanigide bunun icinde yapiyor.
    {
        // The default of 1 means a missing key counts as quick play; with the preference at 0 the
        // coroutine ends at once and nothing retries.
        bool quickPlayMode = PlayerPrefs.GetInt("QuickPlayMode", 1) == 1 ? true : false;
        if (quickPlayMode)
        {
            // With no room the whole block is skipped and execution reaches the retry at the
            // bottom.
            if (PhotonNetwork.room != null)
            {
                if (!ghostMode)
                {
                    // Balances on rc's full team lists, for example 2 on team A against 3 on team
                    // B picks team 1; equal counts fall to the random branch.
                    if (rc.teamAPlayersAll.Count < rc.teamBPlayersAll.Count)
                    {
                        ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable() { { "Team", 1 } };
                        PhotonNetwork.player.SetCustomProperties(setPlayerProperties);

                        yield return new WaitForSeconds(0.1f);

                        NGUI_Control.Static.UlkeIsimUpdate();

                        yield return new WaitForSeconds(1);

                        rc.PrepareRespawn(1,true);

                        masterTeamID = 1;

                    }
                    else if (rc.teamAPlayersAll.Count > rc.teamBPlayersAll.Count)
                    {

                        ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable() { { "Team", 2 } };
                        PhotonNetwork.player.SetCustomProperties(setPlayerProperties);

                        yield return new WaitForSeconds(0.1f);

                        NGUI_Control.Static.UlkeIsimUpdate();

                        yield return new WaitForSeconds(1);

                        rc.PrepareRespawn(2,true);

                        masterTeamID = 2;
                    }
                    else
                    {
                        // Unity's integer Random.Range excludes the upper bound, so (1, 3) yields
                        // 1 or 2 with even odds.
                        int rastgeleTakim = Random.Range(1, 3); //1 veya 2 dondurur

                        if (rastgeleTakim == 1)
                        {
                            ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable() { { "Team", 1 } };
                            PhotonNetwork.player.SetCustomProperties(setPlayerProperties);

                            yield return new WaitForSeconds(0.1f);

                            NGUI_Control.Static.UlkeIsimUpdate();

                            yield return new WaitForSeconds(1);

                            rc.PrepareRespawn(1,true);

                            masterTeamID = 1;
                            
                        }
                        else
                        {
                            ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable() { { "Team", 2 } };
                            PhotonNetwork.player.SetCustomProperties(setPlayerProperties);

                            yield return new WaitForSeconds(0.1f);

                            NGUI_Control.Static.UlkeIsimUpdate();

                            yield return new WaitForSeconds(1);

                            rc.PrepareRespawn(2,true);

                            masterTeamID = 2;
                        }
                    }

				// Runs only after the pick and respawn above, because it follows their yields;
				// only the master client outside single mode spawns mobs, using the team just
				// chosen.
				if (PhotonNetwork.isMasterClient && !singleMode)
				{
					rc.networkedSpawner.SpawnMobs(masterTeamID); // scoreboarddaki basilan takim secenegi aslinda bot climeidzzz
				}
                }
                else if (playersGhostTeamA.Length < playersGhostTeamB.Length)
                {
                    ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable() { { "Team", 1 } };
                    PhotonNetwork.player.SetCustomProperties(setPlayerProperties);

                    yield return new WaitForSeconds(0.1f);

                    NGUI_Control.Static.UlkeIsimUpdate();

                    yield return new WaitForSeconds(1);

                    rc.PrepareRespawn(1, true);
                }
                else if (playersGhostTeamA.Length > playersGhostTeamB.Length)
                {
                    ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable() { { "Team", 2 } };
                    PhotonNetwork.player.SetCustomProperties(setPlayerProperties);

                    yield return new WaitForSeconds(0.1f);

                    NGUI_Control.Static.UlkeIsimUpdate();

                    yield return new WaitForSeconds(1);

                    rc.PrepareRespawn(2, true);
                }
                else
                {
                    // Same 1-or-2 coin flip as the non-ghost tie.
                    int rastgeleTakim = Random.Range(1, 3); //1 veya 2 dondurur

                    if (rastgeleTakim == 1)
                    {
                        ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable() { { "Team", 1 } };
                        PhotonNetwork.player.SetCustomProperties(setPlayerProperties);

                        yield return new WaitForSeconds(0.1f);

                        NGUI_Control.Static.UlkeIsimUpdate();

                        yield return new WaitForSeconds(1);

                        rc.PrepareRespawn(1, true);
                    }
                    else
                    {
                        ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable() { { "Team", 2 } };
                        PhotonNetwork.player.SetCustomProperties(setPlayerProperties);

                        yield return new WaitForSeconds(0.1f);

                        NGUI_Control.Static.UlkeIsimUpdate();

                        yield return new WaitForSeconds(1);

                        rc.PrepareRespawn(2, true);
                    }
                }

                // The yield break ends this run so a completed pick never falls through into the
                // retry below.
                yield return new WaitForSeconds(0.3f);
                yield break;
            }

            // Reached only while no room exists; each retry starts a fresh OtoSpawn and this
            // instance ends, so only one instance is polling at a time.
            Debug.Log("tekrar");
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(OtoSpawn());
        }
    }

    /// <summary>
    /// Delayed setup that hands control to OtoSpawn once the UI controllers are ready.
    /// </summary>
    IEnumerator NguiGecAc()
    {
        yield return new WaitForSeconds(0.4f);
        // Both controllers come from the first object named "UI Root", and GetComponent on them
        // must succeed or the coroutine stops before OtoSpawn starts.
        ngui_controlScript = GameObject.Find("UI Root").GetComponent<NGUI_Control>();
        ngui_controlScript.enabled = true;

        rewardSystem_script = GameObject.Find("UI Root").GetComponent<RewardSystem>();
        rewardSystem_script.enabled = true;

        StartCoroutine(OtoSpawn());
    }

    /// <summary>
    /// In ghost mode, picks a team at random for the local player through NGUI_Control after 0.5 s;
    /// outside ghost mode it does nothing.
    /// </summary>
    IEnumerator GhostModeControl()
    { //ghostmode icin kendiliginden takim secer
        yield return new WaitForSeconds(0.5f);
        if (ghostMode)
        {
            // Unlike OtoSpawn, this draw uses (0, 2), giving 0 for TeamA and 1 for TeamB.
            int rastgeleTakim = Random.Range(0, 2);
            if (rastgeleTakim == 0)
            {
                ngui_controlScript.TeamA();
            }
            else
            {
                ngui_controlScript.TeamB();
            }
        }
    }

    /// <summary>
    /// Fires every time the component becomes enabled, including once when the object first becomes
    /// active, before Start. ScoreboardYenile's 0.5 s wait lets Start's lookups finish before the
    /// fill.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(ScoreboardYenile());
    }

    // Update is called once per frame

    void Update()
    {
        
    }

    /// <summary>
    /// Refresh sequence: fill the tables if in a room, copy the Spawner's ghost arrays when ghost
    /// mode is on, then after 0.1 s re-arm the wipe flags.
    /// </summary>
    IEnumerator ScoreboardYenile() //room a girildiginde ve scoreboard ekrana geldiginde cagrilir isimleri ekler
    {
        yield return new WaitForSeconds(0.5f); //scoreboardon enable oldugunda oyuncular listeme eklenebilmesi icin bekleme suresi
        if (PhotonNetwork.room != null)
        {
            ScoreboardWindowNGUI();
        }
        // Reread here so a refresh follows the current preference rather than the value loaded in
        // Start.
        ghostMode = PlayerPrefs.GetInt("ghostMode",0)==0?false:true;
        if (ghostMode)
        {
            yield return new WaitForSeconds(0.5f);
            // The array length comes from the Spawner's count, and the copy reads that many
            // entries from teamAplayers, so the count must not exceed that array's length.
            playersGhostTeamA = new GameObject[spawnerScript.teamAsayisi];
            for (int i = 0; i < playersGhostTeamA.Length; i++)
            {
                playersGhostTeamA[i] = spawnerScript.teamAplayers[i];
            }

            playersGhostTeamB = new GameObject[spawnerScript.teamBsayisi];
            for (int i = 0; i < playersGhostTeamB.Length; i++)
            {
                playersGhostTeamB[i] = spawnerScript.teamBplayers[i];
            }
        }
		yield return new WaitForSeconds(0.1f);
		// Re-arming after the fill means the next fill blanks every row before writing, so rows
		// left from a larger team do not linger.
		scoreboardTemizleA = true;
        scoreboardTemizleB = true;
        scoreboardTemizleFFA = true;
    }


    /// <summary>
    /// Only clears the flag on rc; whatever reacts to showScoreBoard handles hiding.
    /// </summary>
    public void ScoreboardClose()
    {
        
        rc.showScoreBoard = false;
    }

    public void TeamA()
    {
        // Team A is team number 1 in PrepareRespawn; TeamB below uses 2.
        rc.PrepareRespawn(1, true);
    }

    public void TeamB()
    {
        rc.PrepareRespawn(2, true);
    }

    public void FFF_Join()
    {
        // The free-for-all join uses team number 1 as well.
        rc.PrepareRespawn(1, true);
    }

    public void Options()
    {
        // Turning the other two menus off keeps only the options screen flagged as shown.
        rc.showOptions = true;
        rc.showScoreBoard = false;
        rc.showBuyMenu = false;
    }

    public void LeaveRoom()
    {
        // The flag is set before LeaveRoom so it is already true when the leave begins.
        rc.leavingRoom = true;
        PhotonNetwork.LeaveRoom(true);
    }

    /// <summary>
    /// Writes both team totals and then the player rows; it always shows the TDM panel and hides
    /// the FFA one, whatever the game mode.
    /// </summary>
    void ScoreboardWindowNGUI() //scoreboard tusuna basinca cagrilir. window gibi degil ama isimler oraya ekliyor islevini gormek icin bu fonks olusturuldu
    {
        TDMpanel.SetActive(true);
        FFApanel.SetActive(false);

        if (ghostMode)
        {
            // The local ghost player's kills go on their own team's label. For example, with
            // ghostTeamID 1, ghostKill 5 and ghostDeath 3, police shows 3 and rebel shows 5.
            if (Spawner.Static.ghostTeamID == 0)
            {
                policeScore.text = "" + Spawner.Static.ghostKill;
                rebelScore.text = "" + Spawner.Static.ghostDeath;
            }
            else
            {
                policeScore.text = "" + Spawner.Static.ghostDeath;
                rebelScore.text = "" + Spawner.Static.ghostKill;
            }
            
        }
        else
        {
            policeScore.text = "" + rc.teamAScore;
            rebelScore.text = "" + rc.teamBScore;
        }

        // Outside ghost mode rows come from rc's object lists; in ghost mode they come from the
        // Spawner snapshots.
        if (!ghostMode) //botmode ta calisir
        {
            DisplayTeamPlayersNGUI(rc.teamAPlayersAll, 400);
            DisplayTeamPlayersNGUI_B(rc.teamBPlayersAll, 400);
        }
        else //ghostmode da calisir
        {
            DisplayTeamPlayersNGUI_Ghost_A(playersGhostTeamA);
            DisplayTeamPlayersNGUI_Ghost_B(playersGhostTeamB);
        }
        
        
    }



	//SCOREBOARDUN ESKISI   
	void ScoreboardWindow(int windowID)
    {

        // Reads PhotonNetwork.room without a null check, so the window must only be drawn while in
        // a room.
        GUI.Label(new Rect(15, 0, 750, 35), PhotonNetwork.room.Name + " - " + PhotonNetwork.room.PlayerCount + "/" + PhotonNetwork.room.MaxPlayers + " - " + rc.currentGameMode);

        if (GUI.Button(new Rect(820, 5, 25, 25), string.Empty, GameSettings.closeButtonStyle))
        {
            rc.showScoreBoard = false;
        }

        // Team A can be joined when the player is not on it and team B has more players, or when a
        // spectator (team 0) faces even teams, and only when currentRespawnTime is -1. For
        // example, ourTeam 2 with A at 1 and B at 3 enables it.
        GUI.enabled = ((rc.ourTeam != 1 && rc.teamBPlayers.Count > rc.teamAPlayers.Count) || (rc.ourTeam == 0 && rc.teamBPlayers.Count == rc.teamAPlayers.Count)) && rc.currentRespawnTime == -1;
        if (GUI.Button(new Rect(15, 50, 150, 30), GameSettings.teamAName))
        {
            rc.PrepareRespawn(1,true);
        }

        // Mirror of the team A rule with the teams swapped.
        GUI.enabled = ((rc.ourTeam != 2 && rc.teamAPlayers.Count > rc.teamBPlayers.Count) || (rc.ourTeam == 0 && rc.teamBPlayers.Count == rc.teamAPlayers.Count)) && rc.currentRespawnTime == -1;
        if (GUI.Button(new Rect(175, 50, 150, 30), GameSettings.teamBName))
        {
            rc.PrepareRespawn(2,true);
        }

        // Spectator is offered only to a player already on a team, again only when
        // currentRespawnTime is -1.
        GUI.enabled = rc.ourTeam != 0 && rc.currentRespawnTime == -1;
        if (GUI.Button(new Rect(335, 50, 150, 30), "Spectator"))
        {
            rc.PrepareRespawn(0, true);
        }

        // Resets the enabled state left by the team buttons so Options and Leave Room are always
        // clickable.
        GUI.enabled = true;
        if (GUI.Button(new Rect(495, 50, 150, 30), "Options"))
        {
            rc.showOptions = true;
            rc.showScoreBoard = false;
            rc.showBuyMenu = false;
        }

        if (GUI.Button(new Rect(655, 50, 150, 30), "Leave Room"))
        {
            rc.leavingRoom = true;
            PhotonNetwork.LeaveRoom(true);
        }
        
        GUI.color = Color.white;

        GUILayout.Space(100);
        // Both scrollbars are forced on, and the player columns are clipped to 325 pixels in
        // height.
        scoreBoardScroll = GUILayout.BeginScrollView(scoreBoardScroll, true, true, GUILayout.Height(325));
        GUILayout.BeginHorizontal();

        // TDM draws two 400-pixel columns side by side; FFA draws only teamAPlayers in one
        // 808-pixel column.
        if (rc.currentGameMode == "TDM") //TDM MODU otomatik halloluyor.
        {
            DisplayTeamPlayers(rc.teamAPlayers, 400);
            DisplayTeamPlayers(rc.teamBPlayers, 400);
        }

        if (rc.currentGameMode == "FFA") //FFA MODU TDM MODU cagiriyor, aynis
        {
            DisplayTeamPlayers(rc.teamAPlayers, 808);
        }

        GUILayout.EndHorizontal();
        GUILayout.EndScrollView();

        GUILayout.Space(15);
        GUI.color = Color.white;


        GUILayout.Label(rc.spectatorNames);
    }

    /// <summary>
    /// Fills the police table in ghost mode. Rows 0 to players.Length-1 get Spawner names with the
    /// shared ghost kill and death values. The local player goes in the row right after them.
    /// </summary>
    void DisplayTeamPlayersNGUI_Ghost_A(GameObject[] players) //team_A nin burada isleri var
    {

        // An empty array blanks every row and hides its flag; playerFlags_A is indexed by row, so
        // it needs at least as many entries as policeTablo has children.
        if (players.Length == 0)
        {
            for (int i = 0; i < policeTablo.transform.childCount; i++)
            {
                policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.text = string.Empty;
                policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.text = string.Empty;
                policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.text = string.Empty;
                NGUI_Control.Static.playerFlags_A[i].SetActive(false);
            }
        }

        else
        {
            // Four passes, and only the first one can wipe; later passes rewrite the same bot
            // rows, and the pass whose i equals players.Length writes the local row.
            for (int i = 0; i < 4; i++)
            {
                if (scoreboardTemizleA)
                {
                    for (int b = 0; b < policeTablo.transform.childCount; b++)
                    {
                        policeTablo.transform.GetChild(b).GetComponent<PlayerInfo>().name.text = string.Empty;
                        policeTablo.transform.GetChild(b).GetComponent<PlayerInfo>().kill.text = string.Empty;
                        policeTablo.transform.GetChild(b).GetComponent<PlayerInfo>().deaths.text = string.Empty;
                        NGUI_Control.Static.playerFlags_A[b].SetActive(false);
                    }
                    scoreboardTemizleA = false;
                }
                Debug.Log("players.Length :" + players.Length);
                for (int b = 0; b < players.Length; b++)
                {
                    // Reads olusanNamesA by row index, so the Spawner needs at least
                    // players.Length names, and the table at least that many children.
                    policeTablo.transform.GetChild(b).GetComponent<PlayerInfo>().name.text = string.Empty + spawnerScript.olusanNamesA[b] + string.Empty;
                    policeTablo.transform.GetChild(b).GetComponent<PlayerInfo>().kill.text = string.Empty + Spawner.Static.ghostKill;
                    policeTablo.transform.GetChild(b).GetComponent<PlayerInfo>().deaths.text = string.Empty + Spawner.Static.ghostDeath;

                    policeTablo.transform.GetChild(b).GetComponent<PlayerInfo>().flag.spriteName = string.Empty + PlayerPrefs.GetInt("GelenUlke", 0); 
                    NGUI_Control.Static.playerFlags_A[b].SetActive(true);
                }

                // The local row needs players.Length to be 0 to 3 for some pass to match. With two
                // entries, for example, rows 0 and 1 hold them and row 2 the local player, in
                // cyan. It is also skipped when rc.teamAPlayers is empty.
                if (rc.teamAPlayers.Count != 0 && i == players.Length)
                {
					Debug.Log("Team A de");
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.text = string.Empty + PlayerPrefs.GetString("PlayerName") + string.Empty;
					policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.color = Color.cyan;
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.text = string.Empty + Spawner.Static.ghostDeath;
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.color = Color.cyan;
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.text = string.Empty + Spawner.Static.ghostKill;
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.color = Color.cyan;

                    ulkeInt = PlayerPrefs.GetInt("UlkeInt",0);
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().flag.spriteName = string.Empty + ulkeInt;
                    NGUI_Control.Static.playerFlags_A[i].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Team B copy of the ghost fill, writing rebelTablo and playerFlags_B with olusanNamesB; the
    /// same four-pass and row-index rules apply.
    /// </summary>
    void DisplayTeamPlayersNGUI_Ghost_B(GameObject[] players) //TEAM _B ninn burada isleri var.
    {

        if (players.Length == 0)
        {
            for (int i = 0; i < rebelTablo.transform.childCount; i++)
            {
                rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.text = string.Empty;
                rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.text = string.Empty;
                rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.text = string.Empty;
                NGUI_Control.Static.playerFlags_B[i].SetActive(false);
            }
        }

        else
        {
            // Only the first pass can wipe; the pass whose i equals players.Length writes the
            // local row.
            for (int i = 0; i < 4; i++)
            {
                if (scoreboardTemizleB)
                {
                    for (int b = 0; b < rebelTablo.transform.childCount; b++)
                    {
                        rebelTablo.transform.GetChild(b).GetComponent<PlayerInfo>().name.text = string.Empty;
                        rebelTablo.transform.GetChild(b).GetComponent<PlayerInfo>().kill.text = string.Empty;
                        rebelTablo.transform.GetChild(b).GetComponent<PlayerInfo>().deaths.text = string.Empty;
                        NGUI_Control.Static.playerFlags_B[b].SetActive(false);
                    }
                    scoreboardTemizleB = false;
                }
                Debug.Log("players.Length B :" + players.Length);
                for (int b = 0; b < players.Length; b++)
                {
                    rebelTablo.transform.GetChild(b).GetComponent<PlayerInfo>().name.text = string.Empty + spawnerScript.olusanNamesB[b] + string.Empty;
                    rebelTablo.transform.GetChild(b).GetComponent<PlayerInfo>().kill.text = string.Empty + Spawner.Static.ghostKill;
                    rebelTablo.transform.GetChild(b).GetComponent<PlayerInfo>().deaths.text = string.Empty + Spawner.Static.ghostDeath;

                    rebelTablo.transform.GetChild(b).GetComponent<PlayerInfo>().flag.spriteName = string.Empty + PlayerPrefs.GetInt("GelenUlke", 0);
                    NGUI_Control.Static.playerFlags_B[b].SetActive(true);
                }

                // Written only when rc.teamBPlayers is non-empty and some pass index equals
                // players.Length, so four or more entries leave no local row.
                if (rc.teamBPlayers.Count != 0 && i == players.Length)
                {
					Debug.Log("Team B de");
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.text = string.Empty + PlayerPrefs.GetString("PlayerName") + string.Empty;
					rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.color = Color.cyan;
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.text = string.Empty + Spawner.Static.ghostDeath;
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.color = Color.cyan;
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.text = string.Empty + Spawner.Static.ghostKill;
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.color = Color.cyan;

                    ulkeInt = PlayerPrefs.GetInt("UlkeInt", 0);
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().flag.spriteName = string.Empty +  ulkeInt;
                    NGUI_Control.Static.playerFlags_B[i].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Maps a country ID to the sprite number used for bot flags. IDs 0 and 5 and any ID outside 0
    /// to 15 all give 105.
    /// </summary>
    int FindSpriteID(int gelenID)
    {
        int sonuc;
        switch (gelenID)
        {
            case 0:
                sonuc = 105;
                break;
            case 1:
                sonuc = 99;
                break;
            case 2:
                sonuc = 81;
                break;
            case 3:
                sonuc = 89;
                break;
            case 4:
                sonuc = 21;
                break;
            case 5:
                sonuc = 105;
                break;
            case 6:
                sonuc = 103;
                break;
            case 7:
                sonuc = 33;
                break;
            case 8:
                sonuc = 35;
                break;
            case 9:
                sonuc = 53;
                break;
            case 10:
                sonuc = 48;
                break;
            case 11:
                sonuc = 45;
                break;
            case 12:
                sonuc = 29;
                break;
            case 13:
                sonuc = 16;
                break;
            case 14:
                sonuc = 73;
                break;
            case 15:
                sonuc = 19;
                break;
            default:
                sonuc = 105;
                break;
        }
        return sonuc;
    }

    /// <summary>
    /// Fills the police table from rc's team A objects in list order. Each object needs a
    /// PhotonView and a PlayerNetworkInfo. fieldWidth is not read here.
    /// </summary>
    void DisplayTeamPlayersNGUI(List<GameObject> teamTmp, int fieldWidth) //TeamA nin burada isleri var
    {

        if (teamTmp.Count == 0)
        {
            // An empty list blanks every row's text and hides its flag, but leaves label colors as
            // they are.
            for (int i = 0; i < policeTablo.transform.childCount; i++)
            {
                policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.text = string.Empty;
                policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.text = string.Empty;
                policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.text = string.Empty;
                NGUI_Control.Static.playerFlags_A[i].SetActive(false);
            }
        }

        else
        {
            // More objects than policeTablo children would make GetChild fail at the first extra
            // index.
            for (int i = 0; i < teamTmp.Count; i++)
            {
                // The wipe also resets colors to white, so green from a former local row does not
                // stay on a row that now shows someone else.
                if (scoreboardTemizleA)
                {
                    for (int b = 0; b < policeTablo.transform.childCount; b++)
                    {
                        policeTablo.transform.GetChild(b).GetComponent<PlayerInfo>().name.text = string.Empty;
                        policeTablo.transform.GetChild(b).GetComponent<PlayerInfo>().name.color = Color.white;
                        policeTablo.transform.GetChild(b).GetComponent<PlayerInfo>().kill.text = string.Empty;
                        policeTablo.transform.GetChild(b).GetComponent<PlayerInfo>().kill.color = Color.white;
                        policeTablo.transform.GetChild(b).GetComponent<PlayerInfo>().deaths.text = string.Empty;
                        policeTablo.transform.GetChild(b).GetComponent<PlayerInfo>().deaths.color = Color.white;
                        NGUI_Control.Static.playerFlags_A[b].SetActive(false);
                    }
                    scoreboardTemizleA = false;
                }
                // The PhotonView owner is compared first, so even bot objects must carry a
                // PhotonView. The local player's own object, with a PlayerNetwork, is drawn green
                // from its owner's Kills and Deaths.
                if (teamTmp[i].GetComponent<PhotonView>().owner == PhotonNetwork.player && (teamTmp[i].GetComponent<PlayerNetwork>() != null))
                {
                    //gerçek oyuncular
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.text = string.Empty + teamTmp[i].GetComponent<PhotonView>().owner.NickName;
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.color = Color.green;
                    // ToString is called straight on the property value, so a missing "Kills" or
                    // "Deaths" key stops the fill here.
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.text = string.Empty + teamTmp[i].GetComponent<PhotonView>().owner.CustomProperties["Kills"].ToString();
					policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.color = Color.green;
					policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.text = string.Empty + teamTmp[i].GetComponent<PhotonView>().owner.CustomProperties["Deaths"].ToString();
					policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.color = Color.green;
					
                    ulkeInt = (teamTmp[i].GetComponent<PlayerNetworkInfo>().countryID);
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().flag.spriteName = string.Empty + ulkeInt;
                    NGUI_Control.Static.playerFlags_A[i].SetActive(true);
                }
                else if(teamTmp[i].GetComponent<PlayerNetwork>() == null)
                {
                    //bot oyuncular//sahte oyuncular
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.text = teamTmp[i].GetComponent<PlayerNetworkInfo>().playerName + string.Empty;
                    // The count goes first in the concatenation, so string.Empty only forces the
                    // string result.
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.text = rc.GetAIKillCount(teamTmp[i].GetComponent<PlayerNetworkInfo>().playerID) + string.Empty;
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.text = rc.GetAIDeathCount(teamTmp[i].GetComponent<PlayerNetworkInfo>().playerID) + string.Empty;
                    ulkeInt = (teamTmp[i].GetComponent<PlayerNetworkInfo>().countryID);
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().flag.spriteName = string.Empty + FindSpriteID(ulkeInt);
                    NGUI_Control.Static.playerFlags_A[i].SetActive(true);  
                }
                
                else
                {
                    //diger oyuncular
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.text = string.Empty + teamTmp[i].GetComponent<PhotonView>().owner.NickName + string.Empty;
                    // Other players' counts are unboxed with (int), which needs the property to
                    // hold a boxed int; any other type or a missing key throws.
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.text = string.Empty + ((int) teamTmp[i].GetComponent<PhotonView>().owner.CustomProperties["Kills"]).ToString() + string.Empty;
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.text = string.Empty + ((int) teamTmp[i].GetComponent<PhotonView>().owner.CustomProperties["Deaths"]).ToString() + string.Empty;
                    ulkeInt = (teamTmp[i].GetComponent<PlayerNetworkInfo>().countryID);
                    // Real players' flags use countryID directly as the sprite name; only bots go
                    // through FindSpriteID.
                    policeTablo.transform.GetChild(i).GetComponent<PlayerInfo>().flag.spriteName = string.Empty + ulkeInt;
                    NGUI_Control.Static.playerFlags_A[i].SetActive(true);
                }

               
            }
        }
    }

    /// <summary>
    /// Team B counterpart of the fill above, writing rebelTablo and playerFlags_B with the same
    /// three row kinds and the same wipe rule.
    /// </summary>
    void DisplayTeamPlayersNGUI_B(List<GameObject> teamTmp, int fieldWidth) //TeamB nin burada isleri var
    {

        if (teamTmp.Count == 0)
        {
            for (int i = 0; i < rebelTablo.transform.childCount; i++)
            {
                rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.text = string.Empty;
                rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.text = string.Empty;
                rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.text = string.Empty;
                NGUI_Control.Static.playerFlags_B[i].SetActive(false);
            }
        }

        else
        {
            for (int i = 0; i < teamTmp.Count; i++)
            {
                if (scoreboardTemizleB)
                 {
                     // Resets text and color on every row so the green local-player style is
                     // cleared.
                     for (int b = 0; b < rebelTablo.transform.childCount; b++)
                     {
                         rebelTablo.transform.GetChild(b).GetComponent<PlayerInfo>().name.text = string.Empty;
                         rebelTablo.transform.GetChild(b).GetComponent<PlayerInfo>().name.color = Color.white;
                        rebelTablo.transform.GetChild(b).GetComponent<PlayerInfo>().kill.text = string.Empty;
                         rebelTablo.transform.GetChild(b).GetComponent<PlayerInfo>().kill.color = Color.white;
                         rebelTablo.transform.GetChild(b).GetComponent<PlayerInfo>().deaths.text = string.Empty;
                         rebelTablo.transform.GetChild(b).GetComponent<PlayerInfo>().deaths.color = Color.white;
                        NGUI_Control.Static.playerFlags_B[b].SetActive(false);
                    }
                    scoreboardTemizleB = false;
                }
                // For the local player this side takes the name from PlayerNetworkInfo.playerName,
                // with counts from the owner's properties.
                if (teamTmp[i].GetComponent<PhotonView>().owner == PhotonNetwork.player && (teamTmp[i].GetComponent<PlayerNetwork>() != null))
                {
                    //gerçek oyuncular
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.text = string.Empty + teamTmp[i].GetComponent<PlayerNetworkInfo>().playerName;
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.color = Color.green;
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.text = (teamTmp[i].GetComponent<PhotonView>().owner.CustomProperties["Kills"]).ToString();
					rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.color = Color.green;
					rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.text = (teamTmp[i].GetComponent<PhotonView>().owner.CustomProperties["Deaths"]).ToString();
					rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.color = Color.green;

                    ulkeInt = (teamTmp[i].GetComponent<PlayerNetworkInfo>().countryID);
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().flag.spriteName = string.Empty +  ulkeInt;
                    NGUI_Control.Static.playerFlags_B[i].SetActive(true);
                }
                else if (teamTmp[i].GetComponent<PlayerNetwork>() == null)
                {
                    //bot oyuncular//sahte oyuncular
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.text = string.Empty + teamTmp[i].GetComponent<PlayerNetworkInfo>().playerName;
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.text = rc.GetAIKillCount(teamTmp[i].GetComponent<PlayerNetworkInfo>().playerID) + string.Empty;
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.text = rc.GetAIDeathCount(teamTmp[i].GetComponent<PlayerNetworkInfo>().playerID) + string.Empty;
                    ulkeInt = (teamTmp[i].GetComponent<PlayerNetworkInfo>().countryID);
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().flag.spriteName = string.Empty + FindSpriteID(ulkeInt);
                    NGUI_Control.Static.playerFlags_B[i].SetActive(true);
                    
                }
                else
                {
                    //diger oyuncular
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.text = string.Empty + teamTmp[i].GetComponent<PhotonView>().owner.NickName + string.Empty;
                    // The (int) unbox needs "Kills" and "Deaths" to be boxed ints on every remote
                    // owner.
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.text = string.Empty + ((int)teamTmp[i].GetComponent<PhotonView>().owner.CustomProperties["Kills"]).ToString() + string.Empty;
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.text = string.Empty + ((int)teamTmp[i].GetComponent<PhotonView>().owner.CustomProperties["Deaths"]).ToString() + string.Empty;

                    ulkeInt = (teamTmp[i].GetComponent<PlayerNetworkInfo>().countryID);
                    rebelTablo.transform.GetChild(i).GetComponent<PlayerInfo>().flag.spriteName = string.Empty + ulkeInt;
                    NGUI_Control.Static.playerFlags_B[i].SetActive(true);
                }


            }
        }
    }

    /// <summary>
    /// Fills the FFA table straight from PhotonPlayer entries. The local player is shown in cyan.
    /// No flags are set here.
    /// </summary>
    void DisplayTeamPlayersNGUI_FFA(List<PhotonPlayer> teamTmp, int fieldWidth) //functionalitysine guvendim
    {

        if (teamTmp.Count == 0)
        {
            // The empty case only blanks text; colors and flags are left as they were.
            for (int i = 0; i < FFAtablo.transform.childCount; i++)
            {
                FFAtablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.text = string.Empty;
                FFAtablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.text = string.Empty;
                FFAtablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.text = string.Empty;
            }
        }

        else
        {
            for (int i = 0; i < teamTmp.Count; i++)
            {
                if (scoreboardTemizleFFA)
                {
                    for (int b = 0; b < FFAtablo.transform.childCount; b++)
                    {
                        FFAtablo.transform.GetChild(b).GetComponent<PlayerInfo>().name.text = string.Empty;
                        FFAtablo.transform.GetChild(b).GetComponent<PlayerInfo>().kill.text = string.Empty;
                        FFAtablo.transform.GetChild(b).GetComponent<PlayerInfo>().deaths.text = string.Empty;
                    }
                    scoreboardTemizleFFA = false;
                }

                // Matched by PhotonPlayer identity, so only the local player's row gets the cyan
                // style.
                if (teamTmp[i] == PhotonNetwork.player)
                {
                    FFAtablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.text = string.Empty + teamTmp[i].NickName + string.Empty;
                    FFAtablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.color = Color.cyan;
                    FFAtablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.text = string.Empty + ((int)teamTmp[i].CustomProperties["Kills"]).ToString() + string.Empty;
                    FFAtablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.color = Color.cyan;
                    FFAtablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.text = string.Empty + ((int)teamTmp[i].CustomProperties["Deaths"]).ToString() + string.Empty;
                    FFAtablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.color = Color.cyan;
                }
                else
                {
                    FFAtablo.transform.GetChild(i).GetComponent<PlayerInfo>().name.text = string.Empty + teamTmp[i].NickName + string.Empty;
                    // Every player here needs "Kills" and "Deaths" stored as ints, or the unbox
                    // throws.
                    FFAtablo.transform.GetChild(i).GetComponent<PlayerInfo>().kill.text = string.Empty + ((int)teamTmp[i].CustomProperties["Kills"]).ToString() + string.Empty;
                    FFAtablo.transform.GetChild(i).GetComponent<PlayerInfo>().deaths.text = string.Empty + ((int)teamTmp[i].CustomProperties["Deaths"]).ToString() + string.Empty;
                }
            }
        }
    }


    /// <summary>
    /// Draws one IMGUI column for a list of PhotonPlayers. An empty list shows a translucent
    /// "Empty" box. Otherwise each player gets a box with name, ping, kills and deaths.
    /// </summary>
    void DisplayTeamPlayers(List<PhotonPlayer> teamTmp, int fieldWidth) //SCOREBOARDA ESKISI //bunda bir nickname bir killCount kismi var unutma!!
    {
        GUILayout.BeginVertical();

        if (teamTmp.Count == 0)
        {
            // Alpha 0.5 dims the placeholder box so it stands apart from real entries.
            GUI.color = new Color(1f, 1f, 1f, 0.5f);
            GUILayout.BeginVertical("box", GUILayout.Width(fieldWidth));
            GUILayout.Label("Empty");
            GUILayout.Space(5);
            GUILayout.Label("...");
            GUILayout.EndVertical();
        }

        else
        {
            GUI.color = Color.white;
            for (int i = 0; i < teamTmp.Count; i++)
            {
                // The local player's box is drawn white; every other player uses
                // otherPlayerGUIBoxColor.
                GUI.color = teamTmp[i] == PhotonNetwork.player ? Color.white : GameSettings.otherPlayerGUIBoxColor;
                GUILayout.BeginVertical("box", GUILayout.Width(fieldWidth));
                GUILayout.BeginHorizontal();
                // The null test runs first, so a player without "PlayerHP" gets the red marker
                // instead of a failed unbox; an HP of 0 or less is marked the same way.
                if (teamTmp[i].CustomProperties["PlayerHP"] == null || ((int)teamTmp[i].CustomProperties["PlayerHP"]) < 1)
                {
                    GUI.color = GameSettings.customRedColor;
                    GUILayout.Label("*");
                    GUILayout.Space(5);
                }
                GUILayout.Label(teamTmp[i].NickName);
                GUILayout.EndHorizontal();
                GUILayout.Space(5);
                // Color is reset after the name so the red marker color does not spill onto the
                // stats row.
                GUI.color = Color.white;
                GUILayout.BeginHorizontal();
                // Ping, Kills and Deaths have no null check, so each player must have all three
                // properties stored as ints.
                GUILayout.Label("Ping: " + ((int)teamTmp[i].CustomProperties["Ping"]).ToString(), GUILayout.Width(125));
                GUILayout.FlexibleSpace();
                GUILayout.Label(((int)teamTmp[i].CustomProperties["Kills"]).ToString(), GUILayout.Width(75));
                GUILayout.Label(((int)teamTmp[i].CustomProperties["Deaths"]).ToString(), GUILayout.Width(75));
                GUILayout.EndHorizontal();
                GUILayout.EndVertical();
            }
        }

        GUILayout.EndVertical();
    }
}
