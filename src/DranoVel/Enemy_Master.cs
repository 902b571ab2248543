using UnityEngine;

namespace DranoVel
{
	/// <summary>
	/// The enemy's event hub: the other Enemy_ scripts on the same object raise and listen to these
	/// events instead of calling each other. The Call methods raise the event on this client only;
	/// in networked games the listeners send their own RPCs through pv.
	/// </summary>
	public class Enemy_Master : MonoBehaviour
	{
		#region Variables
		public delegate void GeneralEventHandler();
		public delegate void NavTargetEventHandler(Transform targetTransform);
		public delegate void HealthEventHandler(int healthChange, int killerID, int killerTeamID, int killerWeaponID, int bodyPart);

		public event GeneralEventHandler EventEnemyDie;
		public event GeneralEventHandler EventEnemyReset;
		public event GeneralEventHandler EventEnemyLostTarget;
		public event GeneralEventHandler EventEnemyAttack;
		public event GeneralEventHandler EventEnemyStopMove;
		public event GeneralEventHandler EventEnemyReload;
		public event NavTargetEventHandler EventEnemySetNavTarget;
		public event HealthEventHandler EventEnemyDeductHealth;

		public bool networked;				// Set on the prefab: true for the match bots, false for the single player enemies.
		public bool stopAI;					// While set, detection, attack and navigation do nothing.
		public bool isNavPaused;			// Set by Enemy_NavPause while the enemy recovers from a hit.
		public bool isOnRoute;				// The agent walks to a destination that Enemy_DestinationReached watches.
		public Transform myTarget;			// The target Enemy_Detection found; null while there is none.
		public PhotonView pv;
		#endregion

		#region Initialization
		void Awake ()
		{
			SetInitialReferences();
		}

		void SetInitialReferences ()
		{
			if (pv == null)
				pv = GetComponent<PhotonView>();
		}
		#endregion

		#region Events
		public void CallEventEnemyDie ()
		{
			myTarget = null;
			isOnRoute = false;
			if (EventEnemyDie != null)
				EventEnemyDie();
		}

		public void CallEventEnemyReset ()
		{
			if (EventEnemyReset != null)
				EventEnemyReset();
		}

		/// <summary>
		/// The parameters are the damage, the attacker's player and team IDs, the weapon ID and the
		/// hit part's damage multiplier (2 counts as a headshot).
		/// </summary>
		public void CallEventEnemyDeductHealth (int healthChange, int killerID, int killerTeamID, int killerWeaponID, int bodyPart)
		{
			if (EventEnemyDeductHealth != null)
				EventEnemyDeductHealth(healthChange, killerID, killerTeamID, killerWeaponID, bodyPart);
		}

		public void CallEventEnemySetNavTarget (Transform targetTransform)
		{
			myTarget = targetTransform;
			if (EventEnemySetNavTarget != null)
				EventEnemySetNavTarget(targetTransform);
		}

		public void CallEventEnemyLostTarget ()
		{
			myTarget = null;
			if (EventEnemyLostTarget != null)
				EventEnemyLostTarget();
		}

		/// <summary>
		/// Starts the attack; the attack clip's event then calls Enemy_Attack.OnEnemyAttack (melee)
		/// or Enemy_Attack.Shot (ranged).
		/// </summary>
		public void CallEventEnemyAttack ()
		{
			if (EventEnemyAttack != null)
				EventEnemyAttack();
		}

		public void CallEventEnemyStopMove ()
		{
			if (EventEnemyStopMove != null)
				EventEnemyStopMove();
		}

		public void CallEventEnemyReload ()
		{
			if (EventEnemyReload != null)
				EventEnemyReload();
		}
		#endregion
	}
}
