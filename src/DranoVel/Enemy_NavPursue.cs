using UnityEngine;
using UnityEngine.AI;

namespace DranoVel
{
	/// <summary>
	/// While Enemy_Detection has given a target (myTarget), the agent is sent to the target's
	/// position on every check. Losing the target or a StopMove from Enemy_Attack clears the path.
	/// </summary>
	public class Enemy_NavPursue : MonoBehaviour
	{
		private Enemy_Master enemyMaster;
		private NavMeshAgent myNavMeshAgent;
		private float checkRate;
		private float nextCheck;
		private bool isPursuing;

		void OnEnable()
		{
			SetInitialReferences();
			enemyMaster.EventEnemyDie += DisableThis;
			enemyMaster.EventEnemyLostTarget += StopPursuing;
			enemyMaster.EventEnemyStopMove += StopMoving;
		}

		void OnDisable()
		{
			enemyMaster.EventEnemyDie -= DisableThis;
			enemyMaster.EventEnemyLostTarget -= StopPursuing;
			enemyMaster.EventEnemyStopMove -= StopMoving;
		}

		void Update()
		{
			if (Time.time > nextCheck)
			{
				nextCheck = Time.time + checkRate;
				TryToChaseTarget();
			}
		}

		void SetInitialReferences()
		{
			enemyMaster = GetComponent<Enemy_Master>();
			if (GetComponent<NavMeshAgent>() != null)
				myNavMeshAgent = GetComponent<NavMeshAgent>();
			checkRate = Random.Range(0.1f, 0.2f);
			isPursuing = false;
		}

		void TryToChaseTarget()
		{
			if (enemyMaster.myTarget != null && !enemyMaster.isNavPaused && !enemyMaster.stopAI
				&& myNavMeshAgent != null && myNavMeshAgent.enabled)
			{
				myNavMeshAgent.SetDestination(enemyMaster.myTarget.position);
				enemyMaster.isOnRoute = true;
				isPursuing = true;
			}
		}

		/// <summary>
		/// Enemy_Detection reports a lost target on most checks while none is in sight, so only a
		/// running chase is stopped; a wander route goes on.
		/// </summary>
		void StopPursuing()
		{
			if (isPursuing)
			{
				isPursuing = false;
				StopMoving();
			}
		}

		void StopMoving()
		{
			if (myNavMeshAgent != null && myNavMeshAgent.enabled)
				myNavMeshAgent.ResetPath();
			enemyMaster.isOnRoute = false;
		}

		void DisableThis()
		{
			this.enabled = false;
		}
	}
}
