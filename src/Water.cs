/*
 * Sets the player's PlayerNetwork onWater flag when a player-tagged collider enters this trigger
 * and clears it on exit.
 */
using UnityEngine;

public class Water : MonoBehaviour 
{

    void OnTriggerEnter(Collider hit)
    {
        if (hit.CompareTag("Player"))
            hit.GetComponent<PlayerNetwork>().onWater = true;
    }
    void OnTriggerExit(Collider hit)
    {
        if (hit.CompareTag("Player"))
            hit.GetComponent<PlayerNetwork>().onWater = false;
    }
}
