using UnityEngine;
using UnityEngine.AI;

namespace DranoVel
{
	/// <summary>
	/// While the enemy has no target, no route and no pause, it walks to a random point on the
	/// NavMesh within wanderRange; Enemy_DestinationReached ends the route and the next check picks
	/// another point.
	/// </summary>
	public class Enemy_NavWander : MonoBehaviour
	{
		private Enemy_Master enemyMaster;
		private NavMeshAgent myNavMeshAgent;
		private Transform myTransform;
		private float checkRate;
		private float nextCheck;
		public float wanderRange = 10f;
		private NavMeshHit navHit;
		private Vector3 wanderTarget;

		void OnEnable()
		{
			SetInitialReferences();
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
				CheckIfIShouldWander();
			}
		}

		void SetInitialReferences()
		{
			enemyMaster = GetComponent<Enemy_Master>();
			if (GetComponent<NavMeshAgent>() != null)
				myNavMeshAgent = GetComponent<NavMeshAgent>();
			myTransform = transform;
			checkRate = Random.Range(0.3f, 0.4f);
		}

		void CheckIfIShouldWander()
		{
			if (enemyMaster.myTarget == null && !enemyMaster.isOnRoute && !enemyMaster.isNavPaused && !enemyMaster.stopAI
				&& myNavMeshAgent != null && myNavMeshAgent.enabled)
			{
				if (RandomWanderTarget(myTransform.position, wanderRange, out wanderTarget))
				{
					myNavMeshAgent.SetDestination(wanderTarget);
					enemyMaster.isOnRoute = true;
				}
			}
		}

		/// <summary>
		/// The point is drawn on the ground plane around the enemy and moved onto the NavMesh; false
		/// when no NavMesh lies within a unit of it, and the next check tries again.
		/// </summary>
		bool RandomWanderTarget(Vector3 centre, float range, out Vector3 result)
		{
			Vector2 randomCircle = Random.insideUnitCircle * range;
			Vector3 randomPoint = centre + new Vector3(randomCircle.x, 0f, randomCircle.y);
			if (NavMesh.SamplePosition(randomPoint, out navHit, 1.0f, NavMesh.AllAreas))
			{
				result = navHit.position;
				return true;
			}
			result = centre;
			return false;
		}

		void DisableThis()
		{
			this.enabled = false;
		}
	}
}
