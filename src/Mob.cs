/*
 * Runs one networked bot character. On enable it caches its sibling components and subscribes to
 * the die and reset events of the Enemy_Master on the same GameObject, so that component must be
 * present. Start splits the work by Photon authority. The master client switches on the navigation
 * and detection components. Every other client waits, pulls the bot's name, country, kills and
 * deaths from RoomController by playerID, and then builds the name label and flag. When the master
 * client changes, the new master takes over the AI and re-broadcasts the ID. Each frame, a
 * teammate's label is turned toward the main camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DranoVel;
using UnityEngine.UI;

public class Mob : Photon.MonoBehaviour
{
    public int teamID;
    [HideInInspector] public Transform thisT;


    bool isFiringRemote = false;
    public GameObject nameLabelTransform;
    public Text nameLabel;

    public Renderer playerFlagMeshRenderer;
    public Material[] dostFlagMaterial;
    public Texture[] bayrakTextures;
    private int m_TimestampCount;
    private float d;

    public SoldierAnimation soldierAnimation;

    private Transform _target; //positions for AI

    private Enemy_Master enemyMaster;
    private Enemy_Health enemyHealth;
    private Enemy_Attack enemyAttack;
    private Enemy_NavWander enemyNavWander;
    private Enemy_DestinationReached enemyDestinationReached;
    private Enemy_NavPursue enemyNavPursue;
    private Enemy_Detection enemyDetection;
    private Enemy_NavPause enemyNavPause;
    private Enemy_Reset enemyReset;
    private UnityEngine.AI.NavMeshAgent navMashAgent;
    private Enemy_Dismemberment dismemberment;
    private Animator myAnimator;

    PlayerNetworkInfo playerNetworkInfo;

    private Vector3 playerPos = Vector3.zero;

    private Camera mainCamera;
    private Transform mainCameraT;


    internal struct State
    {
        internal double timestamp;
        internal Vector3 pos;
        internal Quaternion rot;
    }

    /// <summary>
    /// Index 0 is treated as the newest snapshot, and higher indexes as older ones;
    /// InterpolatePosition walks from newest toward oldest.
    /// </summary>
    State[] m_BufferedState = new State[20]; // Store at most 20 states in the buffer

    public Vector3 aimPos = Vector3.zero;
    private Vector3 smoothAimPos = Vector3.zero;
    float positionSmoother = 17.5f;

    int receivedMovementState = -1;

    // How long should we wait before we are ready to process snapshots.
    // Only increase this is you know what you are doing as it adds a fixed delay on all networked players
    double interpolationBackTime = 0.37;

    /// <summary>
    /// All lookups use GetComponent on this GameObject, so every component must sit beside this
    /// one. Subscribing here and unsubscribing in OnDisable keeps a disable/enable cycle from
    /// attaching the handlers twice.
    /// </summary>
    void OnEnable()
    {
        enemyReset = this.GetComponent<Enemy_Reset>();
        enemyNavPause = this.GetComponent<Enemy_NavPause>();
        enemyMaster = this.GetComponent<Enemy_Master>();
        enemyHealth = this.GetComponent<Enemy_Health>();
        enemyAttack = this.GetComponent<Enemy_Attack>();
        enemyNavWander = this.GetComponent<Enemy_NavWander>();
        enemyDestinationReached = this.GetComponent<Enemy_DestinationReached>();
        enemyNavPursue = this.GetComponent<Enemy_NavPursue>();
        enemyDetection = this.GetComponent<Enemy_Detection>();
        navMashAgent = this.GetComponent<UnityEngine.AI.NavMeshAgent>();
        dismemberment = this.GetComponent<Enemy_Dismemberment>();
        myAnimator = this.GetComponent<Animator>();
        playerNetworkInfo = this.GetComponent<PlayerNetworkInfo>();
 
        enemyMaster.EventEnemyDie += CharIsDied;
        enemyMaster.EventEnemyReset += CharReborn;
    }

    void OnDisable()
    {
        enemyMaster.EventEnemyDie -= CharIsDied;
        enemyMaster.EventEnemyReset -= CharReborn;
    }

    void Start()
    {
        // Only the master client runs the bot's movement and perception; on the others the bot is
        // driven by network data.
        if (PhotonNetwork.isMasterClient)
        {
            enemyNavPause.enabled = true;
            enemyNavWander.enabled = true;
            enemyDetection.enabled = true;
            enemyDestinationReached.enabled = true;
            enemyNavPursue.enabled = true;
        }
        else
        {
            // Non-master clients only need the bot's display data, fetched after a delay.
            StartCoroutine(GetInfoFromServer());
        }
    }

    /// <summary>
    /// Photon callback, run on every client when the master leaves. Only the client that has just
    /// become master acts on it.
    /// </summary>
    void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        if (PhotonNetwork.isMasterClient)
        {
            enemyNavPause.enabled = true;
            enemyNavWander.enabled = true;
            enemyDetection.enabled = true;
            enemyDestinationReached.enabled = true;
            enemyNavPursue.enabled = true;
            enemyAttack.enabled = true;
            myAnimator.enabled = true;
            // The new master also turns on attack, animation and the NavMeshAgent, which Start
            // never enables.
            dismemberment.MemberObject();

            navMashAgent.enabled = true;
            RoomController.Static.networkedSpawner.MasterDegisti();
            // The new master refreshes its own copy of the display data, then re-sends the ID as a
            // buffered RPC so later joiners still receive it.
            StartCoroutine(GetInfoFromServer());
            SendInfoToOthers(playerNetworkInfo.playerID); 
            enemyReset.SetColliderTags();
        }
    }

    void CharIsDied()
    {
        nameLabelTransform.SetActive(false);
    }

    void CharReborn()
    {
        // Each respawn gets a fresh attack delay between 0.5 and 1.0 seconds.
        enemyAttack.waitForAttack = Random.Range(0.5f, 1.0f);
        RemoteCharReborn();
    }

    void RemoteCharReborn()
    {
        // Labels are shown only for bots on the local player's team, matching SetNameFlag.
        if (playerNetworkInfo.teamID == GameSettings.ourTeam)
        {
            nameLabelTransform.SetActive(true);
        }
    }

    void Update()
    {
        FlagNamePositionUpdate();
    }

    void FlagNamePositionUpdate()
    {
        if (playerNetworkInfo.teamID == GameSettings.ourTeam)
        {
            // The camera is re-acquired whenever the cached one is gone or inactive. On the frame
            // it is found the label is not turned; that happens from the next frame on.
            if (!mainCamera || !mainCamera.gameObject.activeInHierarchy)
            {
                if (Camera.main)
                {
                    mainCamera = Camera.main;
                    mainCameraT = mainCamera.transform;
                }
            }
            else
            {
               nameLabelTransform.transform.LookAt(mainCameraT.position);
            }
        }
    }
    public void SetNameFlag()
    {
        if (playerNetworkInfo.teamID == GameSettings.ourTeam)
        {
            nameLabel.text = "" + playerNetworkInfo.playerName;
            nameLabel.color = Color.green;
            nameLabelTransform.SetActive(true);
            // Bot IDs are sent with an offset of 500 (see CreateMod), so subtracting 500 gives the
            // slot. For example, ID 502 uses material 2. Each bot therefore needs its own
            // material, whose texture is chosen by countryID.
            dostFlagMaterial[playerNetworkInfo.playerID - 500].mainTexture = bayrakTextures[playerNetworkInfo.countryID];
            playerFlagMeshRenderer.sharedMaterial = dostFlagMaterial[playerNetworkInfo.playerID - 500];
        }
        else
        {
            nameLabelTransform.SetActive(false);
        }
    }

    public void SendInfoToOthers(int playerID)
    {
        // AllBuffered sends the call to every client, including this one, and the server keeps it
        // for clients that join later.
        enemyMaster.pv.RPC("Remote_SendInfoToOthers", PhotonTargets.AllBuffered, new object[] { playerID });
    }

    [PunRPC]
    public void Remote_SendInfoToOthers(int playerID)
    {
        // Runs on every client, so all copies of the bot agree on its ID.
        playerNetworkInfo.playerID = playerID;
    }

    IEnumerator GetInfoFromServer()
    {
        // The four lookups below key on playerID, which remote clients receive through the
        // buffered Remote_SendInfoToOthers RPC, so they must run after it arrives.
        yield return new WaitForSeconds(0.5f);
        GetName();
        GetCountryID();
        GetKillCount();
        GetDeathCount();

        yield return new WaitForSeconds(0.15f);
        // SetNameFlag reads the name and countryID filled in above, so it must run after them.
        SetNameFlag();
    }

    void GetName()
    {
        playerNetworkInfo.playerName = "" + RoomController.Static.GetAIName(playerNetworkInfo.playerID);
    }

    void GetCountryID()
    {
       playerNetworkInfo.countryID = RoomController.Static.GetAICountryID(playerNetworkInfo.playerID);
    }

    void GetKillCount()
    {
        playerNetworkInfo.killCount = RoomController.Static.GetAIKillCount(playerNetworkInfo.playerID);
    }

    void GetDeathCount()
    {
        playerNetworkInfo.deathCount = RoomController.Static.GetAIDeathCount(playerNetworkInfo.playerID);
    }

    #region .
    /// <summary>
    /// check if my position (correct Position) differs too much from the remote position and if so try to fix it
    /// </summary>
    void InterpolatePosition()
    {
        // Distance between the current position and the newest buffered position.
        d = Vector3.Distance(thisT.position, m_BufferedState[0].pos);
        // This is the target playback time of the rigid body
        // This is the time in the past which we have data for.
        double interpolationTime = PhotonNetwork.time - interpolationBackTime;

        // Use interpolation if the target playback time is present in the buffer, or else extrapolate...
        if (m_BufferedState[0].timestamp > interpolationTime)
        {
            // Go through buffer and find correct state to play back 
            for (int i = 0; i < m_TimestampCount; i++)
            {
                // Picks the first snapshot at or older than the playback time, or the oldest
                // filled slot if none qualifies. Example: timestamps 1.0, 0.9, 0.8 with playback
                // at 0.85 give i = 2, lhs 0.8 and rhs 0.9.
                if (m_BufferedState[i].timestamp <= interpolationTime || i == m_TimestampCount - 1)
                {
                    // The state one slot newer (<100ms) than the best playback state
                    State rhs = m_BufferedState[Mathf.Max(i - 1, 0)];
                    // The best playback state (closest to 100 ms old (default time))
                    State lhs = m_BufferedState[i];

                    // Use the time between the two slots to determine if interpolation is necessary
                    double length = rhs.timestamp - lhs.timestamp;
                    float t = 0.0F;

                    // When both slots are the same (i = 0) or nearly so, t stays 0 and the bot
                    // snaps to lhs instead of dividing by almost nothing. In the example, t =
                    // (0.85 − 0.8) / 0.1 = 0.5.
                    if (length > 0.0001)
                        t = (float)((interpolationTime - lhs.timestamp) / length);
                    thisT.position = Vector3.Lerp(lhs.pos, rhs.pos, t);

                    // Interpolate the position, the rotation doesn't have to be as accurate


                    return;
                }
            }
        }
        else
        {
            // The newest snapshot is already older than the playback time, so the position jumps
            // to it with no extrapolation.
            State latest = m_BufferedState[0];
             thisT.position = latest.pos;
        }
    }

    void UpdateLogic()
    {
    }
#endregion
}
