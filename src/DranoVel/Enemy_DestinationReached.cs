/*
 * Clears the enemy's isOnRoute flag once its NavMeshAgent has come within stopping distance.
 * Enemy_NavWander reads that flag before it picks a new point.
 */
using UnityEngine;
using UnityEngine.AI;

namespace DranoVel
{
	/// <summary>
	/// Watches the route Enemy_NavWander or Enemy_NavPursue started and ends it once the agent is
	/// within its stopping distance.
	/// </summary>
	public class Enemy_DestinationReached : MonoBehaviour
	{
		private Enemy_Master enemyMaster;
		private NavMeshAgent myNavMeshAgent;
		private float checkRate;
		private float nextCheck;

		void OnEnable()
		{
			SetInitialReferences();
			// Death switches this script off, and OnDisable then removes the handler.
			enemyMaster.EventEnemyDie += DisableThis;
		}

		void OnDisable()
		{
			enemyMaster.EventEnemyDie -= DisableThis;
		}

		void Update()
		{
			if (Time.time > nextCheck)
			{
				nextCheck = Time.time + checkRate;
				CheckIfDestinationReached();
			}
		}

		void SetInitialReferences()
		{
			enemyMaster = GetComponent<Enemy_Master>();
			if (GetComponent<NavMeshAgent>() != null)
				myNavMeshAgent = GetComponent<NavMeshAgent>();
			// Each enemy gets a random check interval of 0.3 to 0.4 s, which spreads the checks of
			// many enemies over different frames.
			checkRate = Random.Range(0.3f, 0.4f);
		}

		void CheckIfDestinationReached()
		{
			// While a path is still pending, remainingDistance is not yet valid and could wrongly
			// count as arrival.
			if (enemyMaster.isOnRoute && myNavMeshAgent != null && myNavMeshAgent.enabled && !myNavMeshAgent.pathPending)
			{
				if (myNavMeshAgent.remainingDistance <= myNavMeshAgent.stoppingDistance)
				{
					enemyMaster.isOnRoute = false;
				}
			}
		}

		void DisableThis()
		{
			this.enabled = false;
		}
	}
}
