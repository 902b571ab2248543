using System.Collections;
using UnityEngine;
using DranoVel;

/// <summary>
/// The ammunition of one gun: gunID is its index in the weapon data (0-4 pistols, 5-20 primaries),
/// bulletsPerClip what is left in the clip, reserveBullets what is left to reload from.
/// </summary>
[System.Serializable]
public class WeaponSettings
{
    public int gunID;
    public int bulletsPerClip;
    public int reserveBullets;
}

/// <summary>
/// One first-person gun of the player. PlayerWeapons sets it up from its WeaponStats and the
/// upgrade level saved in "SilahSeviye" + gunIndex, and drives it from the HUD's flags: Fire
/// shoots one bullet by raycast from the player's eyes along the way he faces, Reload refills the
/// clip from the reserve after reloadTime, Aim shows the scope of a zoom gun.
/// </summary>
public class WeaponScript : MonoBehaviour
{
    public WeaponSettings wSettings = new WeaponSettings();
    public int weaponIndex;
    public int silahLevel;
    public float damage;
    public float range = 300f;
    public bool aiming;

    private WeaponStats stats;
    private PlayerWeapons playerWeapons;
    private SilahSes silahSes;
    private AudioSource atesSesi;
    private bool reloading;
    private float nextFire;
    private int atesSayisi;
    private float[] hasarMessage = new float[2];

    /// <summary>
    /// Damage is the data's damage plus upgradeDamage of every level reached, as the shop counts
    /// it. The clip starts full (capacity) and the reserve at maxCapacity.
    /// </summary>
    public void Setup(PlayerWeapons owner, WeaponStats weaponStats, int gunIndex)
    {
        playerWeapons = owner;
        stats = weaponStats;
        weaponIndex = gunIndex;
        wSettings.gunID = gunIndex;
        silahLevel = PlayerPrefs.GetInt("SilahSeviye" + gunIndex, 0);
        damage = stats.damage;
        for (int i = 0; i < silahLevel && i < stats.upgradeDamage.Length; i++)
        {
            damage += stats.upgradeDamage[i];
        }
        wSettings.bulletsPerClip = (int)stats.capacity;
        wSettings.reserveBullets = (int)stats.maxCapacity;
        silahSes = GetComponent<SilahSes>();
        atesSesi = GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        // Switching away stops the reload coroutine; it starts over when the gun comes back.
        reloading = false;
    }

    /// <summary>
    /// Adds one clip to the reserve, up to maxCapacity.
    /// </summary>
    public void RefillAmmo()
    {
        wSettings.reserveBullets = Mathf.Min(wSettings.reserveBullets + (int)stats.capacity, (int)stats.maxCapacity);
    }

    /// <summary>
    /// One shot every 1 / fireRate seconds while the clip has bullets and no reload runs.
    /// </summary>
    public void Fire()
    {
        if (reloading || wSettings.bulletsPerClip <= 0 || Time.time < nextFire)
            return;
        nextFire = Time.time + 1f / stats.fireRate;
        wSettings.bulletsPerClip--;
        atesSayisi++;
        if (atesSesi != null)
            atesSesi.Play();

        Transform player = playerWeapons.transform;
        Vector3 origin = player.position + Vector3.up * playerWeapons.eyeHeight;
        bool found = false;
        RaycastHit hit = new RaycastHit();
        // The eyes are inside the player's own colliders, so the nearest hit that is not his own
        // counts. Triggers (pickups, water, checkpoints) do not stop a bullet.
        foreach (RaycastHit h in Physics.RaycastAll(origin, player.forward, range, playerWeapons.hitLayers, QueryTriggerInteraction.Ignore))
        {
            if (!h.transform.IsChildOf(player) && (!found || h.distance < hit.distance))
            {
                hit = h;
                found = true;
            }
        }
        if (found)
            Vur(hit);
    }

    /// <summary>
    /// A head hit box (damageMultiplier 2) doubles the damage; the head-hunter skill adds half
    /// again to head hits, the critical-strike skill doubles one shot in five by chance and the
    /// critical-bullet skill doubles every fifth bullet. Enemies and bots take it through
    /// Enemy_TakeDamage (message: damage, our team), players through their HitBox; a team mate's
    /// hit box (tagged "Dost") and anything else take nothing.
    /// </summary>
    void Vur(RaycastHit hit)
    {
        if (hit.collider.CompareTag("Dost"))
            return;
        Enemy_TakeDamage takeDamage = hit.collider.GetComponentInParent<Enemy_TakeDamage>();
        HitBox hitBox = hit.collider.GetComponent<HitBox>();
        int carpan;
        if (takeDamage != null)
            carpan = takeDamage.damageMultiplier;
        else if (hitBox != null)
            carpan = hitBox.damageMultiplier;
        else
            return;

        bool head = carpan > 1;
        bool kritik = false;
        float hasar = damage * carpan;
        if (head && NGUI_Control.Static.headHunterSkillActive)
            hasar *= 1.5f;
        if (NGUI_Control.Static.criticalChanceModeActive && Random.Range(0, 100) < 20)
        {
            hasar *= 2f;
            kritik = true;
        }
        if (NGUI_Control.Static.criticalBulletActive && atesSayisi % 5 == 0)
        {
            hasar *= 2f;
            kritik = true;
        }
        hasarMessage[0] = (int)hasar;
        hasarMessage[1] = GameSettings.ourTeam;

        if (takeDamage != null)
        {
            Enemy_Health health = takeDamage.GetComponentInParent<Enemy_Health>();
            if (health != null && health.enemyHealth <= 0)
                return;
            bool offline = !takeDamage.GetComponentInParent<Enemy_Master>().networked;
            takeDamage.ProcessDamage(hasarMessage);
            // A networked bot's kill comes back through AddKillAI; an offline enemy's is counted
            // here.
            if (offline && health != null && health.enemyHealth <= 0)
                playerWeapons.playerNetwork.KillOdulu(head);
        }
        else if (!hitBox.DamageFromPlayer(hasarMessage, hit.point))
        {
            return;
        }

        ParticleManager.Static.BloodParticle(hit.point, hit.normal);
        playerWeapons.playerNetwork.HasarVerdi((int)hasar, head, kritik);
    }

    public void Reload()
    {
        if (!reloading && wSettings.bulletsPerClip < (int)stats.capacity && wSettings.reserveBullets > 0)
            StartCoroutine(ReloadIEnum());
    }

    IEnumerator ReloadIEnum()
    {
        reloading = true;
        if (silahSes != null)
            silahSes.PlaySarjorCikar();
        yield return new WaitForSeconds(stats.reloadTime / 2f);
        if (silahSes != null)
            silahSes.PlaySarjorTak();
        yield return new WaitForSeconds(stats.reloadTime / 2f);
        int eksik = Mathf.Min((int)stats.capacity - wSettings.bulletsPerClip, wSettings.reserveBullets);
        wSettings.bulletsPerClip += eksik;
        wSettings.reserveBullets -= eksik;
        if (silahSes != null)
            silahSes.PlaySarjorKilit();
        reloading = false;
    }

    /// <summary>
    /// A gun with the zoom skill shows the sniper scope; the main camera narrows while aiming.
    /// </summary>
    public void Aim(bool ac)
    {
        aiming = ac;
        bool scope = ac && stats.zoomSkill;
        NGUI_Control.Static.sniperScope.SetActive(scope);
        if (Camera.main != null)
            Camera.main.fieldOfView = scope ? 20f : (ac ? 45f : 60f);
    }
}
