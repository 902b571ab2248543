/*
 * Pickup trigger whose boolean flags choose one effect when a Player enters, checked in the order
 * health, armor, ammo, money, then the two video flags. The four direct pickups apply count
 * through NGUI_Control or refill weapons, play a sound and hide parent. The video flags only show
 * a UI button while the player stays inside, and OnTriggerExit hides it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollectAmmo : MonoBehaviour
{
    public bool moneyBagVideo;
    public bool healthKitVideo;
    public bool health;
    public bool armor;
    public bool ammo;
    public bool money;
    public int count;
    public GameObject parent;

    void Start()
    {
        
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {

            // Only the first true flag in this chain applies, so a pickup with both health and
            // armor set acts as health alone.
            if (health)
            {
                NGUI_Control.Static.Vampire(count);
                SoundController.Static.PlayHealth();
                parent.SetActive(false);
            }

            else if (armor)
            {
                NGUI_Control.Static.VampireArmor(count);
                SoundController.Static.PlayPickUpArmor();
                parent.SetActive(false);
            }
            else if (ammo)
            {
                StartCoroutine(RefillAmmo());
                SoundController.Static.PlayPickUpAmmo();
                parent.SetActive(false);

            }
            else if (money)
            {
                NGUI_Control.Static.OdulVerOyunIci(count);
                SoundController.Static.PlayRegisterCash();

                parent.SetActive(false);
            }
            else if (healthKitVideo)
            {
                // Video pickups leave parent active, so the button shows again on every later
                // entry.
                NGUI_Control.Static.healthKitButton.SetActive(true);
            }
            else if (moneyBagVideo) 
            {
                NGUI_Control.Static.moneyBagVideoButton.SetActive(true);

            }
        }
    }
    private void OnTriggerExit(Collider col)
    {
		if (col.CompareTag("Player"))
		{
            if (moneyBagVideo)
            {
                NGUI_Control.Static.moneyBagVideoButton.SetActive(false);

            }
            else if (healthKitVideo)
            {
                NGUI_Control.Static.healthKitButton.SetActive(false);
            }
        }
	}

    IEnumerator RefillAmmo()
    {
        // The refill runs only when a weapon is selected, and then targets the selected primary
        // and secondary slots by index rather than the current weapon object.
        if (RoomController.Static.ourPlayer.playerWeapons.currentSelectedWeapon != null)
        {
            RoomController.Static.ourPlayer.playerWeapons.primaryWeapons[RoomController.Static.ourPlayer.playerWeapons.selectedPrimary].firstPersonWeapon.RefillAmmo();
            RoomController.Static.ourPlayer.playerWeapons.secondaryWeapons[RoomController.Static.ourPlayer.playerWeapons.selectedSecondary].firstPersonWeapon.RefillAmmo();

            RoomController.Static.ourPlayer.playerWeapons.primaryWeapons[RoomController.Static.ourPlayer.playerWeapons.selectedPrimary].firstPersonWeapon.RefillAmmo();
            RoomController.Static.ourPlayer.playerWeapons.secondaryWeapons[RoomController.Static.ourPlayer.playerWeapons.selectedSecondary].firstPersonWeapon.RefillAmmo();

            RoomController.Static.ourPlayer.playerWeapons.primaryWeapons[RoomController.Static.ourPlayer.playerWeapons.selectedPrimary].firstPersonWeapon.RefillAmmo();
            RoomController.Static.ourPlayer.playerWeapons.secondaryWeapons[RoomController.Static.ourPlayer.playerWeapons.selectedSecondary].firstPersonWeapon.RefillAmmo();
        }
        // The refill calls run synchronously before this yield, so they complete even though the
        // caller deactivates parent right after StartCoroutine.
        yield return new WaitForSeconds(1f);
    }
}
