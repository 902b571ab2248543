/*
 * Lets a player's trigger start a Monster sight check when "eyes" enters.
 */
using UnityEngine;

public class PlayerForAI : MonoBehaviour {
  public bool alive = true;

   void OnTriggerEnter(Collider other)
   {
     if(other.gameObject.name == "eyes")
     {
       other.transform.parent.GetComponent<Monster>().CheckSight();
     }
   }
 }
