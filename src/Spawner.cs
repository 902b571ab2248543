/*
 * Spawns bot opponents for two teams and keeps respawning them. RakipOlustur acts only when ghost
 * mode is on and single mode is off. It draws names through IsimVer, instantiates each team's
 * prefabs at random spawn points of that team and labels them. In every case it then starts
 * OleniYarat, a loop that refills any empty slot with the same prefab and name. Slot i of
 * teamAplayersCurrent or teamBplayersCurrent holds the live instance of prefab i, and a null slot
 * is due for respawn. The team picked by teamID gets every prefab; the other gets all but its
 * last, a slot TeamNewUpdate can fill with bosOyuncu.
 */
using System.Collections;
using UnityEngine;

public class Spawner : MonoBehaviour {

    public Material teamAmaterial;
    public Material teamBmaterial;

    public bool ghostModeTest;
    /// <summary>
    /// Set in Awake so other scripts reach the spawner; if a scene holds several Spawners, the last
    /// one to wake is the one kept.
    /// </summary>
    public static Spawner Static = null;

    #region names
    public string[] names;
    /// <summary>
    /// Rebuilt on each ghost-mode RakipOlustur call, then read again by OleniYarat so a respawned
    /// bot keeps its name.
    /// </summary>
    public string[] olusanNamesA;
    public string[] olusanNamesB;
    #endregion names

    /// <summary>
    /// Placed in a team's last slot by TeamNewUpdate; because that slot is then non-null,
    /// OleniYarat spawns no bot there.
    /// </summary>
    public GameObject bosOyuncu;

    public GameObject[] teamAplayers;
    public GameObject[] teamBplayers;
    /// <summary>
    /// Indexed in step with the prefab arrays. A destroyed instance compares equal to null under
    /// Unity's equality, which is how OleniYarat finds the dead.
    /// </summary>
    public GameObject[] teamAplayersCurrent;
    public GameObject[] teamBplayersCurrent;
    /// <summary>
    /// Replaced with new zero-filled arrays, sized to the prefab counts, by every RakipStats call.
    /// </summary>
    public int[] killSayisiTeamA;
    public int[] deathSayisiTeamA;
    public int[] killSayisiTeamB;
    public int[] deathSayisiTeamB;
    public Transform[] teamApos;
    public Transform[] teamBpos;
    /// <summary>
    /// Scratch spawn-point index shared by every spawn and respawn.
    /// </summary>
    private int gelenPos;
    public string olenAdi;


    //GHOST STUFFS
    public bool ghostMode;
    public bool singleMode;
    public int teamAsayisi;
    public int teamBsayisi;
    public int ghostKill;
    public int ghostDeath;
    /// <summary>
    /// Set to 0 or 1 by the branch RakipOlustur takes.
    /// </summary>
    public int ghostTeamID;

    void Awake()
    {
        Static = this;
    }

    // Use this for initialization
    void Start ()
    {
        // Any stored value other than 0 turns the flag on; a missing key reads as 0, so off.
        ghostMode = PlayerPrefs.GetInt("ghostMode", 0) == 0 ? false : true;
        singleMode = PlayerPrefs.GetInt("SingleMode", 0) == 0 ? false : true;
        
	}

    public void Resetle()
    {
        ghostKill = 0;
        ghostDeath = 0;
    }

    /// <summary>
    /// teamID 0 gives team A the full roster; any other value, negative ones included, gives team B
    /// the full roster.
    /// </summary>
    public void RakipOlustur(int teamID)
    {
            // With ghost mode off or single mode on, nothing is spawned here, but the respawn loop
            // below still starts.
            if (ghostMode && !singleMode)
            {
                // The name arrays are sized to the prefab count, so index i lines up with prefab i
                // and with the current-player slot i. Drawn once, so a respawn shows the same name.
                olusanNamesA = new string[teamAplayers.Length];
                olusanNamesB = new string[teamBplayers.Length];
                // Has to follow the two allocations above, because IsimVer loops over their
                // lengths.
                IsimVer();
                if (teamID == 0)
                {
                    ghostTeamID = 0;
                    
                    for (int i = 0; i < teamAplayers.Length; i++)
                    {
                        Debug.Log("Team A Bot");
                        // The int overload of Random.Range excludes its maximum, so the index
                        // always falls inside teamApos; two bots may draw the same point.
                        gelenPos = Random.Range(0, teamApos.Length);
                        teamAplayersCurrent[i] = Instantiate(teamAplayers[i], teamApos[gelenPos].position, teamApos[gelenPos].rotation);
                        teamAplayersCurrent[i].GetComponent<RakipIsimB>().nameText.text = olusanNamesA[i];
                        teamAsayisi = 2;
                        // Each call replaces all four stat arrays with zeroed ones, so after these
                        // loops every kill and death count is 0.
                        RakipStats();
                        // Changes the material asset itself, so every renderer sharing
                        // teamAmaterial shows it: red for the full team, green for the short one.
                        teamAmaterial.SetColor("_OutlineColor", new Color(0.8f, 0, 0));
                    }

                    // Stops one short. With 4 B prefabs, slots 0 to 2 spawn now and slot 3 stays
                    // null, so OleniYarat spawns it later unless TeamNewUpdate has put bosOyuncu
                    // there.
                    for (int i = 0; i < teamBplayers.Length - 1; i++)
                    {

                        Debug.Log("Team B Bot");
                        gelenPos = Random.Range(0, teamBpos.Length);
                        teamBplayersCurrent[i] = Instantiate(teamBplayers[i], teamBpos[gelenPos].position, teamBpos[gelenPos].rotation);
                        teamBplayersCurrent[i].GetComponent<RakipIsimB>().nameText.text = olusanNamesB[i];
                        teamBsayisi = 1;
                        RakipStats();
                        teamBmaterial.SetColor("_OutlineColor", new Color(0, 0.58f, 0));
                    }

                }
                else
                {
                    // Mirror of the teamID 0 branch, with the roles of A and B swapped.
                    ghostTeamID = 1;

                    for (int i = 0; i < teamBplayers.Length; i++)
                    {

                        Debug.Log("Team B Bot");
                        gelenPos = Random.Range(0, teamBpos.Length);
                        teamBplayersCurrent[i] = Instantiate(teamBplayers[i], teamBpos[gelenPos].position, teamBpos[gelenPos].rotation);
                        teamBplayersCurrent[i].GetComponent<RakipIsimB>().nameText.text = olusanNamesB[i];
                        teamBsayisi = 2;
                        RakipStats();
                        teamBmaterial.SetColor("_OutlineColor", new Color(0.8f, 0, 0));
                    }
                    for (int i = 0; i < teamAplayers.Length - 1; i++)
                    {
                        Debug.Log("Team A Bot");
                        gelenPos = Random.Range(0, teamApos.Length);
                        teamAplayersCurrent[i] = Instantiate(teamAplayers[i], teamApos[gelenPos].position, teamApos[gelenPos].rotation);

                        teamAplayersCurrent[i].GetComponent<RakipIsimB>().nameText.text = olusanNamesA[i];

                        teamAsayisi = 1;
                        RakipStats();
                        teamAmaterial.SetColor("_OutlineColor", new Color(0, 0.58f, 0));
                    }

                }
            }

        // Started on every call, so calling RakipOlustur twice runs two respawn loops side by
        // side.
        StartCoroutine(OleniYarat());
    }


     /// <summary>
     /// Acts only when ghostModeTest is set. If GameSettings.rc.teamAPlayers is non-empty, A's last
     /// slot is taken; otherwise B's last slot is.
     /// </summary>
     public void TeamNewUpdate()
     {
        if (ghostModeTest)
        {
            if (GameSettings.rc.teamAPlayers.Count != 0)
            {
                teamAplayersCurrent[teamAplayers.Length - 1] = bosOyuncu;
            }
            else
            {
                teamBplayersCurrent[teamBplayers.Length - 1] = bosOyuncu;

            }
        }
     }

    /// <summary>
    /// Calls IsimColor on every live bot of both teams in ghost mode, skipping empty slots.
    /// </summary>
    public void RakipNameColorUpdate()
    {
        if (ghostMode)
        {
            for (int i= 0; i< teamAplayers.Length; i++)
            {

                if (teamAplayersCurrent[i] != null)
                {
                    teamAplayersCurrent[i].GetComponent<RakipIsimB>().IsimColor();
                }
            }
            for (int i = 0; i < teamBplayers.Length; i++)
            {
                if (teamBplayersCurrent[i] != null)
                {
                    teamBplayersCurrent[i].GetComponent<RakipIsimB>().IsimColor();
                }
            }
        }
        
        
    }
    void RakipStats()
    {
        killSayisiTeamA = new int[teamAplayers.Length];
        deathSayisiTeamA = new int[teamAplayers.Length];
        killSayisiTeamB = new int[teamBplayers.Length];
        deathSayisiTeamB = new int[teamBplayers.Length];
    }

    /// <summary>
    /// Both teams read the same "rakipName" + i keys ConnectMenu saves, so slot i on A and B get
    /// the same stored name when that key exists. The fallback is "Player " plus 0 to 99999, because the int Range
    /// excludes its maximum.
    /// </summary>
    void IsimVer()
    {
        for (int i = 0; i < olusanNamesA.Length; i++)
        {
            olusanNamesA[i] = string.Empty + PlayerPrefs.GetString("rakipName" + i, "Player " + Random.Range(0, 100000));
        }
        for (int i = 0; i < olusanNamesB.Length; i++)
        {
            olusanNamesB[i] = string.Empty + PlayerPrefs.GetString("rakipName" + i, "Player " + Random.Range(0, 100000));
        }
    }

    /// <summary>
    /// Waits 1 s, then walks the A slots and then the B slots, waiting 2 s more before each
    /// respawn. For two dead A bots and one dead B bot, a pass takes 1 + 2 + 2 + 2 = 7 s.
    /// </summary>
    IEnumerator OleniYarat()
    {
        Debug.Log("OleniYarat()");
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < teamAplayersCurrent.Length; i++)
        {
            if (teamAplayersCurrent[i] == null)
            {
                Debug.Log("Gebermis A");
                yield return new WaitForSeconds(2f);
                gelenPos = Random.Range(0, teamApos.Length);
                teamAplayersCurrent[i] = Instantiate(teamAplayers[i], teamApos[gelenPos].position, teamApos[gelenPos].rotation);

                teamAplayersCurrent[i].GetComponent<RakipIsimB>().nameText.text = olusanNamesA[i];

                
            }
        }
        
        for (int i = 0; i < teamBplayersCurrent.Length; i++)
        {


            if (teamBplayersCurrent[i] == null)
            {
                Debug.Log("Gebermis B");
                yield return new WaitForSeconds(2f);
                gelenPos = Random.Range(0, teamBpos.Length);
                teamBplayersCurrent[i] = Instantiate(teamBplayers[i], teamBpos[gelenPos].position, teamBpos[gelenPos].rotation);

                teamBplayersCurrent[i].GetComponent<RakipIsimB>().nameText.text = olusanNamesB[i];

                
            }
        }

        // Starts a fresh pass as this one ends, so the loop runs until the object is disabled or
        // destroyed.
        StartCoroutine(OleniYarat());
    }
}
