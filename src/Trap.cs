/*
 * Sends a two-slot float message, whose first slot holds trapDamage as copied at Start, to any
 * player-tagged collider entering this trigger.
 */
using UnityEngine;

public class Trap : MonoBehaviour 
{
    public int trapDamage = 50;

    private float[] trapMessage = new float[2];

	// Use this for initialization
	void Start ()
    {
        trapMessage[0] = trapDamage;
	}
	
    void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag("Player"))
        {
            col.gameObject.GetComponent<PlayerNetwork>().DamageGhost(trapMessage);
        }
    }
}
