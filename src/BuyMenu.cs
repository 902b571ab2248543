using UnityEngine;

/// <summary>
/// The room controller's weapon menu (RoomController.bm): after a round our player's weapons get
/// their ammo back.
/// </summary>
public class BuyMenu : MonoBehaviour
{
    public void ResetWeapons()
    {
        PlayerNetwork ourPlayer = RoomController.Static.ourPlayer;
        if (!ourPlayer)
        {
            return;
        }
        for (int i = 0; i < ourPlayer.playerWeapons.primaryWeapons.Length; i++)
        {
            ourPlayer.playerWeapons.primaryWeapons[i].firstPersonWeapon.RefillAmmo();
        }
        for (int i = 0; i < ourPlayer.playerWeapons.secondaryWeapons.Length; i++)
        {
            ourPlayer.playerWeapons.secondaryWeapons[i].firstPersonWeapon.RefillAmmo();
        }
    }
}
