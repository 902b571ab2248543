using UnityEngine;

/// <summary>
/// One gun slot of the player: the first-person gun of that weapon.
/// </summary>
[System.Serializable]
public class WeaponSet
{
    public WeaponScript firstPersonWeapon;
}

/// <summary>
/// The player's guns. primaryWeapons[i] is gun 5 + i and secondaryWeapons[i] gun i of the weapon
/// data (weaponStats, in gunIndex order, as the shop counts them); the equipped ones come from
/// "EquipPrimary" and "EquipSecondary". Only the owner's copy acts, on the HUD's flags: firing,
/// reloading, aiming, and switchWeaponIndex, whose every step swaps primary and secondary.
/// </summary>
public class PlayerWeapons : MonoBehaviour
{
    public WeaponStats[] weaponStats;
    public WeaponSet[] primaryWeapons;
    public WeaponSet[] secondaryWeapons;
    public int selectedPrimary;
    public int selectedSecondary;
    public WeaponScript currentSelectedWeapon;
    public float eyeHeight = 1.6f;
    public LayerMask hitLayers = Physics.DefaultRaycastLayers;
    [HideInInspector] public PlayerNetwork playerNetwork;
    private int switchIndex;

    void Awake()
    {
        playerNetwork = GetComponent<PlayerNetwork>();
    }

    void Start()
    {
        selectedPrimary = PlayerPrefs.GetInt("EquipPrimary", 5) - 5;
        selectedSecondary = PlayerPrefs.GetInt("EquipSecondary", 0);
        for (int i = 0; i < primaryWeapons.Length; i++)
        {
            primaryWeapons[i].firstPersonWeapon.Setup(this, weaponStats[i + 5], i + 5);
        }
        for (int i = 0; i < secondaryWeapons.Length; i++)
        {
            secondaryWeapons[i].firstPersonWeapon.Setup(this, weaponStats[i], i);
        }
        switchIndex = GameSettings.switchWeaponIndex;
        SilahSec(primaryWeapons[selectedPrimary].firstPersonWeapon);
    }

    void Update()
    {
        if (!playerNetwork.photonView.isMine || playerNetwork.playerKilled || currentSelectedWeapon == null)
            return;

        if (GameSettings.switchWeaponIndex != switchIndex)
        {
            if ((GameSettings.switchWeaponIndex - switchIndex) % 2 != 0)
            {
                if (currentSelectedWeapon == primaryWeapons[selectedPrimary].firstPersonWeapon)
                    SilahSec(secondaryWeapons[selectedSecondary].firstPersonWeapon);
                else
                    SilahSec(primaryWeapons[selectedPrimary].firstPersonWeapon);
            }
            switchIndex = GameSettings.switchWeaponIndex;
        }

        // Aim and Reload are taps: the flag is spent here. Firing lasts while the button is held.
        if (GameSettings.mobileAiming)
        {
            GameSettings.mobileAiming = false;
            currentSelectedWeapon.Aim(!currentSelectedWeapon.aiming);
        }
        if (GameSettings.mobileReloading)
        {
            GameSettings.mobileReloading = false;
            currentSelectedWeapon.Reload();
        }
        if (GameSettings.mobileFiring)
        {
            currentSelectedWeapon.Fire();
        }
    }

    /// <summary>
    /// Picking up a gun in single player: gun ID takes its slot, fully loaded, in hand.
    /// </summary>
    public void GetWeaponOnTheFloor(int ID)
    {
        if (ID < 5)
        {
            selectedSecondary = ID;
            secondaryWeapons[ID].firstPersonWeapon.Setup(this, weaponStats[ID], ID);
            SilahSec(secondaryWeapons[ID].firstPersonWeapon);
        }
        else
        {
            selectedPrimary = ID - 5;
            primaryWeapons[selectedPrimary].firstPersonWeapon.Setup(this, weaponStats[ID], ID);
            SilahSec(primaryWeapons[selectedPrimary].firstPersonWeapon);
        }
        NGUI_Control.Static.GetWeaponButton(false, ID);
    }

    /// <summary>
    /// Only the gun in hand stays active. The owner publishes its id, level and damage for the
    /// kill cam of the players he kills.
    /// </summary>
    void SilahSec(WeaponScript silah)
    {
        if (currentSelectedWeapon != null && currentSelectedWeapon.aiming)
            currentSelectedWeapon.Aim(false);
        foreach (WeaponSet set in primaryWeapons)
        {
            set.firstPersonWeapon.gameObject.SetActive(set.firstPersonWeapon == silah);
        }
        foreach (WeaponSet set in secondaryWeapons)
        {
            set.firstPersonWeapon.gameObject.SetActive(set.firstPersonWeapon == silah);
        }
        currentSelectedWeapon = silah;
        if (playerNetwork.photonView.isMine)
            NGUI_Control.Static.Start_Gun_SetCustomProperties();
    }
}
