using System.Collections;
using UnityEngine;
using DranoVel;

/// <summary>
/// The player (the prefab tagged and named "Player"). Its owner keeps HP, armor, kills and deaths
/// in his Photon player properties "PlayerHP", "PlayerArmor", "Kills" and "Deaths". Damage goes to
/// the owner by RPC and takes the armor first, then HP; at 0 HP the owner dies: the kill cam shows
/// the killer and his gun, the forced respawn counts down, and the master client credits the
/// killer and reports the kill. The owner's kills pay out in RewardSystem's counts, the combo
/// banner and voice, the stats and the quest counters.
/// </summary>
public class PlayerNetwork : Photon.MonoBehaviour
{
    public int playerID;
    public bool playerKilled;
    public bool onWater;
    public PlayerWeapons playerWeapons;
    public ParticleSystem recoveryParticle;
    public float jumpSpeed = 5f;

    /// <summary>
    /// Kills closer together than this many seconds make a double, triple, quadro, penta...
    /// </summary>
    public float comboSuresi = 5f;

    private PlayerNetworkInfo playerNetworkInfo;
    private int combo;
    private float sonKillZamani = -100f;
    private bool zipliyor;
    private float dikeyHiz;
    private float zeminY;
    private static NGUI_Control hazirlananHud;
    private static readonly string[] comboYazilari = { "", "KILL", "DOUBLE KILL", "TRIPLE KILL", "QUADRA KILL", "PENTA KILL", "MEGA KILL", "MONSTER KILL", "ULTRA KILL", "HOLY SHIT" };

    void Awake()
    {
        if (playerWeapons == null)
            playerWeapons = GetComponent<PlayerWeapons>();
        playerNetworkInfo = GetComponent<PlayerNetworkInfo>();
        Hazirla();
    }

    /// <summary>
    /// The bots find players by their PlayerNetworkInfo, so it carries the owner's id, name and
    /// team. The owner starts at 1000 HP and the armor bought in the shop ("ArmorValue"), at once,
    /// so that no hit finds the last life's 0 HP.
    /// </summary>
    void Hazirla()
    {
        playerID = photonView.owner.ID;
        playerNetworkInfo.playerID = playerID;
        playerNetworkInfo.playerName = photonView.owner.NickName;
        if (!photonView.isMine)
        {
            playerNetworkInfo.teamID = PropInt(photonView.owner, "Team");
            return;
        }
        playerNetworkInfo.teamID = GameSettings.ourTeam;
        ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable();
        setPlayerProperties.Add("PlayerHP", 1000);
        setPlayerProperties.Add("PlayerArmor", PlayerPrefs.GetInt("ArmorValue", 150));
        PhotonNetwork.player.SetCustomProperties(setPlayerProperties);
        SkillleriAc();
    }

    /// <summary>
    /// The skills saved for the equipped primary gun. The low-health check repeats by itself and
    /// the extra health kit is given once, so both start once a match (once a HUD).
    /// </summary>
    void SkillleriAc()
    {
        NGUI_Control hud = NGUI_Control.Static;
        hud.vampireMode = PlayerPrefs.GetInt("vampireHitSkill", 0) == 1;
        hud.armorHitSkillActive = PlayerPrefs.GetInt("armorHitSkill", 0) == 1;
        hud.criticalChanceModeActive = PlayerPrefs.GetInt("criticalStrikeChanceSkill", 0) == 1;
        hud.criticalBulletActive = PlayerPrefs.GetInt("criticalBulletSkill", 0) == 1;
        hud.headHunterSkillActive = PlayerPrefs.GetInt("headHunterSkill", 0) == 1;
        if (PlayerPrefs.GetInt("healthRegenerationSkill", 0) == 1)
            hud.StartHealthRegeneretion();
        if (PlayerPrefs.GetInt("armorRegenenerationSkill", 0) == 1)
            hud.StartArmorRegeneretion();
        if (hazirlananHud != hud)
        {
            hazirlananHud = hud;
            hud.StartKanEfectCheck();
            if (PlayerPrefs.GetInt("extraHeathKitSkill", 0) == 1)
                hud.toplamCanKutusu++;
            hud.CanKutusuReset();
        }
    }

    /// <summary>
    /// The jump button lifts the player off the ground he stands on; in water he cannot jump.
    /// </summary>
    void Update()
    {
        if (!photonView.isMine || playerKilled)
            return;
        // The look: the "Mouse X"/"Mouse Y" axes times the saved sensitivity turn our player.
        Vector3 bakis = transform.eulerAngles;
        transform.eulerAngles = new Vector3(bakis.x - Input.GetAxis("Mouse Y") * GameSettings.mouseSensitivity,
            bakis.y + Input.GetAxis("Mouse X") * GameSettings.mouseSensitivity, bakis.z);
        if (GameSettings.mobileJumping)
        {
            GameSettings.mobileJumping = false;
            if (!zipliyor && !onWater)
            {
                zipliyor = true;
                dikeyHiz = jumpSpeed;
                zeminY = transform.position.y;
            }
        }
        if (zipliyor)
        {
            dikeyHiz += Physics.gravity.y * Time.deltaTime;
            Vector3 pos = transform.position;
            pos.y += dikeyHiz * Time.deltaTime;
            if (pos.y <= zeminY)
            {
                pos.y = zeminY;
                zipliyor = false;
            }
            transform.position = pos;
        }
    }

    #region Damage

    /// <summary>
    /// Damage from enemies, traps and bullets: message[0] is the damage, message[1] the
    /// attacker's id (0 when there is none).
    /// </summary>
    public void DamageGhost(float[] message)
    {
        DamagePlayer((int)message[0], (int)message[1], 1);
    }

    /// <summary>
    /// A bot's hit: message[0] is the damage, killerID the bot's playerID.
    /// </summary>
    public void DamageAI(float[] message, int killerID)
    {
        DamagePlayer((int)message[0], killerID, 1);
    }

    /// <summary>
    /// bodyPart 2 is a head hit (the kill feed shows a headshot).
    /// </summary>
    public void DamagePlayer(int damage, int killerID, int bodyPart)
    {
        photonView.RPC("HasarRemote", PhotonTargets.All, damage, killerID, bodyPart);
    }

    /// <summary>
    /// Armor takes the damage first, HP the rest, never below 0.
    /// </summary>
    [PunRPC]
    void HasarRemote(int damage, int killerID, int bodyPart)
    {
        if (!photonView.isMine || playerKilled || damage <= 0)
            return;
        int hp = PropInt(PhotonNetwork.player, "PlayerHP");
        int armor = PropInt(PhotonNetwork.player, "PlayerArmor");
        int armorHasar = Mathf.Min(armor, damage);
        armor -= armorHasar;
        hp = Mathf.Max(0, hp - (damage - armorHasar));
        ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable();
        setPlayerProperties.Add("PlayerHP", hp);
        setPlayerProperties.Add("PlayerArmor", armor);
        PhotonNetwork.player.SetCustomProperties(setPlayerProperties);
        NGUI_Control.Static.EnergyBarAc();
        if (hp <= 0)
            Ol(killerID, bodyPart, damage);
    }

    void Ol(int killerID, int bodyPart, int damage)
    {
        playerKilled = true;
        GameSettings.mobileFiring = false;
        if (playerWeapons.currentSelectedWeapon != null && playerWeapons.currentSelectedWeapon.aiming)
            playerWeapons.currentSelectedWeapon.Aim(false);
        ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable();
        setPlayerProperties.Add("Deaths", PropInt(PhotonNetwork.player, "Deaths") + 1);
        PhotonNetwork.player.SetCustomProperties(setPlayerProperties);
        Arttir("Deaths_Stat", 1);
        if (Spawner.Static != null && Spawner.Static.ghostMode)
            Spawner.Static.ghostKill++;
        if (killerID != 0)
        {
            KillCam(killerID, damage);
            photonView.RPC("OlumRemote", PhotonTargets.MasterClient, killerID, bodyPart);
        }
        NGUI_Control.Static.SpawnButtonlariniAcZorunlu();
        StartCoroutine(Yoket());
    }

    /// <summary>
    /// The body no longer takes hits nor triggers anything; it goes a moment later, once the
    /// death RPC is out. RoomController spawns a new player.
    /// </summary>
    IEnumerator Yoket()
    {
        foreach (Collider col in GetComponentsInChildren<Collider>())
        {
            col.enabled = false;
        }
        yield return new WaitForSeconds(0.5f);
        PhotonNetwork.Destroy(gameObject);
    }

    /// <summary>
    /// A player killer shows his name, gun, level and damage and his HP and armor from his
    /// properties; a bot its name, health and its gun (5, as bots' hits are reported).
    /// </summary>
    void KillCam(int killerID, int damage)
    {
        NGUI_Control hud = NGUI_Control.Static;
        string isim = null;
        int gunID = 5, gunLv = 0, hp = 0, armor = 0;
        float maxHp = 1000f;
        foreach (PhotonPlayer p in PhotonNetwork.playerList)
        {
            if (p.ID == killerID)
            {
                isim = p.NickName;
                gunID = PropInt(p, "GunID");
                gunLv = PropInt(p, "GunLv");
                damage = PropInt(p, "GunDmg");
                hp = PropInt(p, "PlayerHP");
                armor = PropInt(p, "PlayerArmor");
            }
        }
        if (isim == null)
        {
            isim = "" + RoomController.Static.GetAIName(killerID);
            foreach (GameObject go in RoomController.Static.playersAI)
            {
                if (go != null && go.GetComponent<Enemy_Health>() != null && go.GetComponent<PlayerNetworkInfo>().playerID == killerID)
                {
                    hp = go.GetComponent<Enemy_Health>().enemyHealth;
                    maxHp = go.GetComponent<Enemy_Health>().maxHealth;
                }
            }
        }
        hud.killCamGO.SetActive(true);
        hud.killerName.text = isim;
        hud.KillCam_Order(gunID);
        hud.gunLevel.text = "+" + gunLv;
        hud.damageText.text = "" + damage;
        hud.damageSlider.value = damage / 1000f;
        hud.enemyHealth_Text.text = "" + hp;
        hud.enemyHealthSlider.value = maxHp > 0 ? hp / maxHp : 0f;
        hud.enemyArmor_Text.text = "" + armor;
        hud.enemyArmorSlider.value = armor / 1000f;
    }

    /// <summary>
    /// On the master client: the killer (a player or a bot found in playersAI by id) gets the
    /// kill and his team the point, and the kill feed shows it (gun 21 for a headshot).
    /// </summary>
    [PunRPC]
    void OlumRemote(int killerID, int bodyPart)
    {
        string killerName = "";
        int killerTeamID = 0;
        int silah = 5;
        foreach (GameObject go in RoomController.Static.playersAI)
        {
            if (go == null || go.GetComponent<PlayerNetworkInfo>() == null || go.GetComponent<PlayerNetworkInfo>().playerID != killerID)
                continue;
            PlayerNetworkInfo info = go.GetComponent<PlayerNetworkInfo>();
            killerTeamID = info.teamID;
            if (go.GetComponent<PlayerNetwork>() != null)
            {
                go.GetComponent<PlayerNetwork>().AddKillAI(killerID, bodyPart);
                killerName = go.GetComponent<PlayerNetwork>().photonView.owner.NickName;
                silah = PropInt(go.GetComponent<PlayerNetwork>().photonView.owner, "GunID");
            }
            else
            {
                RoomController.Static.AddAIKill(info.playerID, info.killCount);
                killerName = info.playerName;
            }
            RoomController.Static.AddTeamScoreAI(killerTeamID);
            break;
        }
        if (bodyPart == 2)
            silah = 21;
        GameSettings.rc.GhostReportKill(killerName, photonView.owner.NickName, silah, playerNetworkInfo.teamID, killerTeamID);
    }

    #endregion

    #region Kills

    /// <summary>
    /// Called on the master client for the killer's player: the owner counts the kill.
    /// </summary>
    public void AddKillAI(int killerID, int bodyPart)
    {
        photonView.RPC("AddKillRemote", PhotonTargets.All, bodyPart);
    }

    [PunRPC]
    void AddKillRemote(int bodyPart)
    {
        if (!photonView.isMine)
            return;
        ExitGames.Client.Photon.Hashtable setPlayerProperties = new ExitGames.Client.Photon.Hashtable();
        setPlayerProperties.Add("Kills", PropInt(PhotonNetwork.player, "Kills") + 1);
        PhotonNetwork.player.SetCustomProperties(setPlayerProperties);
        KillOdulu(bodyPart == 2);
    }

    /// <summary>
    /// One kill of ours: the round's counts, the stats and quest counters, the banner and the
    /// voice (first blood, kill, headshot or the combo). The coins come with the reward table
    /// (RewardTabloHazirla) at the round's end; an offline enemy pays its own prize.
    /// </summary>
    public void KillOdulu(bool head)
    {
        combo = Time.time - sonKillZamani <= comboSuresi ? combo + 1 : 1;
        sonKillZamani = Time.time;
        RewardSystem.Static.killSayisi++;
        Arttir("Kills_Stat", 1);
        Arttir("Kill", 1);
        if (combo == 2)
        {
            RewardSystem.Static.doubleSayisi++;
            Arttir("DoubleKillStat", 1);
            Arttir("killDouble_Count", 1);
        }
        else if (combo == 3)
        {
            RewardSystem.Static.tripleSayisi++;
            Arttir("TripleKill_Stat", 1);
            Arttir("killTriple_Count", 1);
        }
        else if (combo == 4)
        {
            RewardSystem.Static.quadroSayisi++;
            Arttir("QuadroKill_Stat", 1);
        }
        else if (combo == 5)
        {
            RewardSystem.Static.pentaSayisi++;
            Arttir("PentaKill_Stat", 1);
        }
        if (head)
        {
            RewardSystem.Static.headshotSayisi++;
            Arttir("HeadShots_Stat", 1);
            Arttir("headshot_Count", 1);
        }

        int gosterilen = Mathf.Min(combo, 9);
        if (combo > 1)
        {
            NGUI_Control.Static.ComboTextGoster(gosterilen, comboYazilari[gosterilen]);
            SoundController.Static.PlayCombo(gosterilen - 2);
        }
        else if (head)
        {
            NGUI_Control.Static.ComboTextGoster(0, "HEADSHOT");
            SoundController.Static.PlayHeadShot();
        }
        else
        {
            NGUI_Control.Static.ComboTextGoster(1, comboYazilari[1]);
            if (RewardSystem.Static.killSayisi == 1)
                SoundController.Static.PlayFirstBlood();
            else
                SoundController.Static.PlayKill();
        }
    }

    /// <summary>
    /// A hit of ours: the hit marker, the damage on the HUD (red for a head or critical hit), the
    /// damage quest counter, and the vampire skills heal a tenth of it.
    /// </summary>
    public void HasarVerdi(int hasar, bool head, bool kritik)
    {
        NGUI_Control.Static.StartAimHitEffect(head);
        NGUI_Control.Static.Hud_Text_Goster("" + hasar, head || kritik);
        Arttir("damage_Count", hasar);
        if (NGUI_Control.Static.vampireMode)
            NGUI_Control.Static.Vampire(hasar / 10);
        if (NGUI_Control.Static.armorHitSkillActive)
            NGUI_Control.Static.VampireArmor(hasar / 10);
    }

    #endregion

    /// <summary>
    /// Others see the health kit's effect on this player.
    /// </summary>
    public void RecoveryParticleRemote()
    {
        photonView.RPC("RecoveryParticleRPC", PhotonTargets.Others);
    }

    [PunRPC]
    void RecoveryParticleRPC()
    {
        if (recoveryParticle != null)
        {
            recoveryParticle.Stop();
            recoveryParticle.Play();
        }
    }

    static void Arttir(string key, int miktar)
    {
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + miktar);
    }

    static int PropInt(PhotonPlayer player, string key) => RoomController.PropInt(player.CustomProperties, key);
}
