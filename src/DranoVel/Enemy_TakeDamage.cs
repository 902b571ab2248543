using UnityEngine;
namespace DranoVel
{

  public class Enemy_TakeDamage: UnityEngine.MonoBehaviour
  {
    
    // damageMultiplier: For making certain parts of Enemy that do extra damage, such as head, etc. 
    public int damageMultiplier = 1;



    // The remaining velow are for the ragdoll system to deactivate certain things. 
    private Enemy_Master enemyMaster;
    public bool shouldRemoveCollider;
    

    /////////////////////////////////////////////////

    // On enable, add all the listeners. The removal all the listeners for OnDisable. 
    void OnEnable()
    {
      SetInitialReferences();

      // 5/3/15: When the Enemy dies, cast remove this script's functions accordingly based on the BOOL statement.
      enemyMaster.EventEnemyDie += RemoveThis;


    }

    void OnDisable()
    {
      enemyMaster.EventEnemyDie -= RemoveThis;


    }


    void SetInitialReferences()
    {
      enemyMaster = transform.GetComponentInParent<Enemy_Master>();

      // 5/3/15: Check to see whether the Object it's attached to has a Collider. If so, set it accordingly. The Ragdoll Objects do not necessarily have one.
      if (GetComponent<Collider>() != null && enemyMaster.networked == false)
          GetComponent<Collider>().enabled = true;

      // 5/3/15: Check to see whether the Object it's attached to has a Rigidbody and also check to see whether it's asleep or not. If it's asleep, then the RemoveThis() function fails to kick in, thus this forcibly wakes it up. 
      if (enemyMaster.networked == false)
      {
	      if (GetComponent<Rigidbody>() != null)
	      {
	          if (GetComponent<Rigidbody>().IsSleeping())
	          {
	              GetComponent<Rigidbody>().WakeUp();
	          }
	      }
      }
    }



	public void ProcessDamage(float[] messages)
	{
        enemyMaster.CallEventEnemyDeductHealth((int)messages[0], PhotonNetwork.player.ID, (int)messages[1], GameSettings.rc.ourPlayer.playerWeapons.currentSelectedWeapon.wSettings.gunID, damageMultiplier);
    }

    public void ProcessDamageAI(float damage, int killerID, int killerTeamID)
    {
        enemyMaster.CallEventEnemyDeductHealth((int)damage, killerID, killerTeamID, 5, damageMultiplier);
    }

	void RemoveThis()
	{
		if (shouldRemoveCollider)
		{
			if (GetComponent<Collider>() != null)
				GetComponent<Collider>().enabled = false;

			if (enemyMaster.networked == false && GetComponent<Rigidbody>() != null)
				GetComponent<Rigidbody>().Sleep();
		}
	}

  }	// Class end.
}	// Namespace end.
