/*
 * Projectile that, on touching a Player-tagged collider, passes its damage to that player's
 * PlayerNetwork and deactivates itself.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{

    public int bulletDamage = 50;
	void Start()
    {
        ghostMessage[0] = bulletDamage;
	}

    float[] ghostMessage = new float[2];
	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
            col.gameObject.GetComponent<PlayerNetwork>().DamageGhost(ghostMessage);
            gameObject.SetActive(false);
        }
	}
}
