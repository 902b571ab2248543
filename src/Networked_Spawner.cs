/*
 * Scene-wide bot spawner, reachable through Static, which Awake sets. On the master client it
 * spawns four bots at random delays: team 1 gets slots 0 and 1, and team 2 gets slots 2 and 3.
 * Each bot is registered with RoomController and announced under slot + 500. Other clients instead
 * gather the Mob objects already present and refresh the scoreboard. OleniYarat and ReSpawn bring
 * inactive bots back at their team's spawn points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DranoVel;

public class Networked_Spawner : Photon.MonoBehaviour
{
    public static Networked_Spawner Static = null;
    public bool ghostModeTest;


    public string[] names;
    public string[] olusanNames;
    public string[] olusanNamesA;
    public string[] olusanNamesB;
    public GameObject[] playersCurrent = new GameObject[4];
    public GameObject[] teamAplayersCurrent;
    public GameObject[] teamBplayersCurrent;
    Mob[] mobs;
    public int[] killSayisiTeamA;
    public int[] deathSayisiTeamA;
    public int[] killSayisiTeamB;
    public int[] deathSayisiTeamB;
    int gelenPos = 0;
    public string olenAdi;
    public bool ghostMode;
    public bool singleMode;

    public int teamAsayisi;
    public int teamBsayisi;
    public int ghostKill, ghostDeath, ghostTeamID;

    PhotonView pv;

    void Awake()
    {
        Static = this;
    }

    void Start()
    {
        pv = this.GetComponent<PhotonView>();
        // Any nonzero stored value turns the mode on.
        ghostMode = (PlayerPrefs.GetInt("ghostMode", 0) == 0) ? false : true;
        singleMode = (PlayerPrefs.GetInt("SingleMode", 0) == 0) ? false : true;
    }

    public void SpawnMobs(int masterTeamID)
    {
        StartCoroutine(SpawnMobsIEnumerator(masterTeamID));
        Debug.Log("---s1---");
    }

    IEnumerator SpawnMobsIEnumerator(int masterTeamID)
    {
        if(PhotonNetwork.isMasterClient)
        {
	    teamAplayersCurrent = new GameObject[2];
            teamBplayersCurrent = new GameObject[2];
            // If the master is on team 2, a team 1 bot spawns first, after 8–13 s; then the others
            // follow 3–8 s apart, a total of 17–37 s. Otherwise all four gaps are 3–8 s, a total
            // of 12–32 s.
            if (masterTeamID == 2)
            {
                spawnSayac = Random.Range(8.0f, 13.0f);
                yield return new WaitForSeconds(spawnSayac);
                CreateMod(1, 0);

                spawnSayac = Random.Range(3.0f, 8.0f);
                yield return new WaitForSeconds(spawnSayac);
                CreateMod(2, 2);

                spawnSayac = Random.Range(3.0f, 8.0f);
                yield return new WaitForSeconds(spawnSayac);
                CreateMod(1, 1);

                spawnSayac = Random.Range(3.0f, 8.0f);
                yield return new WaitForSeconds(spawnSayac);
                CreateMod(2, 3);
            }
            else
            {
                spawnSayac = Random.Range(3.0f, 8.0f);
                yield return new WaitForSeconds(spawnSayac);
                CreateMod(2, 2);

                spawnSayac = Random.Range(3.0f, 8.0f);
                yield return new WaitForSeconds(spawnSayac);
                CreateMod(1, 0);


                spawnSayac = Random.Range(3.0f, 8.0f);
                yield return new WaitForSeconds(spawnSayac);
                CreateMod(2, 3);

                spawnSayac = Random.Range(3.0f, 8.0f);
                yield return new WaitForSeconds(spawnSayac);
                CreateMod(1, 1);

            }
        }
        else
        {
            // Waits one frame, then copies every Mob found into playersCurrent. This assumes no
            // more than its four slots.
            yield return null;
            mobs = FindObjectsOfType<Mob>();
            for (int i = 0; i < mobs.Length; i++)
            {
                playersCurrent[i] = mobs[i].transform.gameObject;
            }
            StartCoroutine(ScoreboardUpdate());
        }
    }

    /// <summary>
    /// Refreshes the scoreboard five times, 0.2 s apart, over about the first second.
    /// </summary>
    IEnumerator ScoreboardUpdate()
    {
        yield return new WaitForSeconds(0.2f);
        RoomController.Static.ShowScoreboard();
        yield return new WaitForSeconds(0.2f);
        RoomController.Static.ShowScoreboard();
        yield return new WaitForSeconds(0.2f);
        RoomController.Static.ShowScoreboard();
        yield return new WaitForSeconds(0.2f);
        RoomController.Static.ShowScoreboard();
        yield return new WaitForSeconds(0.2f);
        RoomController.Static.ShowScoreboard();
    }

    public void Resetle() {
        
    }

    int[] countryID;
    float spawnSayac;
    private void CreateMod(int teamID, int playerID)
    {
        // Both arrays are recreated on each call, so only the current slot is filled. The values
        // are handed to the new object right away.
        olusanNames = new string[4];
        countryID = new int[4];
        IsimVer(playerID, teamID);
        
        if (teamID == 1)
        {
            gelenPos = Random.Range(0, RoomController.Static.teamASpawnPoints.Length);
            // Creates a room-owned scene object on all clients at a random team A spawn point.
            playersCurrent[playerID] = PhotonNetwork.InstantiateSceneObject("SoldierA", RoomController.Static.teamASpawnPoints[gelenPos].position, Quaternion.identity, 0, null);
            playersCurrent[playerID].GetComponent<PlayerNetworkInfo>().playerName = olusanNames[playerID];
            // The network ID is slot + 500, and Mob.SetNameFlag subtracts 500 to find the flag
            // material.
            playersCurrent[playerID].GetComponent<Mob>().SendInfoToOthers(playerID + 500);
            playersCurrent[playerID].GetComponent<PlayerNetworkInfo>().countryID = countryID[playerID];
            playersCurrent[playerID].GetComponent<Enemy_Reset>().SetColliderTags();
            playersCurrent[playerID].GetComponent<Mob>().SetNameFlag();
            teamAsayisi = 2;
            RakipStats();
        }
        else
        {
            gelenPos = Random.Range(0, RoomController.Static.teamBSpawnPoints.Length);
            playersCurrent[playerID] = PhotonNetwork.InstantiateSceneObject("SoldierB", RoomController.Static.teamBSpawnPoints[gelenPos].position, Quaternion.identity, 0, null);
            playersCurrent[playerID].GetComponent<PlayerNetworkInfo>().playerName = olusanNames[playerID];
            playersCurrent[playerID].GetComponent<Mob>().SendInfoToOthers(playerID + 500);
            playersCurrent[playerID].GetComponent<PlayerNetworkInfo>().countryID = countryID[playerID];
            playersCurrent[playerID].GetComponent<Enemy_Reset>().SetColliderTags();
            playersCurrent[playerID].GetComponent<Mob>().SetNameFlag();
            teamBsayisi = 1;
            RakipStats();
        }

    }



    public void IsimVer(int playerID, int teamID)
    {
        // Keys are per slot, for example rakipName2. Without a saved name the default is "Player "
        // plus a random integer from 0 to 99999, and the country defaults to 0.
        olusanNames[playerID] = "" + PlayerPrefs.GetString("rakipName"+ playerID, "Player " + Random.Range(0, 100000));
        countryID[playerID] = PlayerPrefs.GetInt("rakipUlke" + playerID, 0);
        // The bot is registered under the same +500 ID that Mob uses for its lookups.
        RoomController.Static.AddBotsInfoToRoom(playerID + 500, olusanNames[playerID], countryID[playerID], teamID);
    }

    /// <summary>
    /// Each call reallocates all four tallies as two zeroed slots, clearing kills and deaths.
    /// </summary>
    void RakipStats()
    {
        killSayisiTeamA = new int[2];
        killSayisiTeamB = new int[2];
        deathSayisiTeamA = new int[2];
        deathSayisiTeamB = new int[2];
    }

    
    /// <summary>
    /// Loops forever by restarting itself after each pass. A pass waits 1 s, plus 1 s for each
    /// inactive bot, before the master respawns that bot.
    /// </summary>
    IEnumerator OleniYarat()
    {
        Debug.Log("OleniYarat()");
        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < playersCurrent.Length; i++)
        {
            if (!playersCurrent[i].activeInHierarchy)
            {
                Debug.Log("Gebermis B");
                yield return new WaitForSeconds(1f);
                if (PhotonNetwork.isMasterClient)
                {
                    ReSpawn(playersCurrent[i].GetComponent<PlayerNetworkInfo>().teamID, playersCurrent[i].GetComponent<PlayerNetworkInfo>().playerID);

                }
            }

        }
        StartCoroutine(OleniYarat());
    }



    /// <summary>
    /// ID indexes playersCurrent directly. Any teamID other than 1 uses team B's spawn points.
    /// </summary>
    public void ReSpawn(int teamID, int ID)
    {
        if (teamID == 1)
        {
            gelenPos = Random.Range(0, RoomController.Static.teamASpawnPoints.Length);
            playersCurrent[ID].SetActive(true);
            playersCurrent[ID].GetComponent<Enemy_Reset>().EnemyReset(RoomController.Static.teamASpawnPoints[gelenPos].position);
        }
        else
        {
             gelenPos = Random.Range(0, RoomController.Static.teamBSpawnPoints.Length);
            playersCurrent[ID].SetActive(true);
            playersCurrent[ID].GetComponent<Enemy_Reset>().EnemyReset(RoomController.Static.teamBSpawnPoints[gelenPos].position);
        }
    }
    public void MasterDegisti()
    {
    }
}
