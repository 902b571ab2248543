using UnityEngine;
using UnityEngine.AI;
using System.Collections;

namespace DranoVel
{
	/// <summary>
	/// A hit stops the enemy where it stands for pauseTime seconds; death switches its agent off
	/// until Enemy_Reset switches it on again. Enemy_Reset does not re-enable this script, so it
	/// stays enabled through death.
	/// </summary>
	public class Enemy_NavPause : MonoBehaviour
	{
		private Enemy_Master enemyMaster;
		private NavMeshAgent myNavMeshAgent;
		public float pauseTime = 1f;

		void OnEnable()
		{
			SetInitialReferences();
			enemyMaster.EventEnemyDeductHealth += PauseNavMeshAgent;
			enemyMaster.EventEnemyDie += DisableNavMeshAgent;
		}

		void OnDisable()
		{
			enemyMaster.EventEnemyDeductHealth -= PauseNavMeshAgent;
			enemyMaster.EventEnemyDie -= DisableNavMeshAgent;
		}

		void SetInitialReferences()
		{
			enemyMaster = GetComponent<Enemy_Master>();
			if (GetComponent<NavMeshAgent>() != null)
				myNavMeshAgent = GetComponent<NavMeshAgent>();
		}

		/// <summary>
		/// Each hit starts the pause again, so a steady stream of hits keeps the enemy in place.
		/// </summary>
		void PauseNavMeshAgent(int dummy, int dummy2, int dummy3, int dummy4, int dummy5)
		{
			if (myNavMeshAgent != null && myNavMeshAgent.enabled)
			{
				myNavMeshAgent.ResetPath();
				enemyMaster.isNavPaused = true;
				enemyMaster.isOnRoute = false;
				StopAllCoroutines();
				StartCoroutine(RestartNavMeshAgent());
			}
		}

		IEnumerator RestartNavMeshAgent()
		{
			yield return new WaitForSeconds(pauseTime);
			enemyMaster.isNavPaused = false;
		}

		void DisableNavMeshAgent()
		{
			StopAllCoroutines();
			if (myNavMeshAgent != null)
				myNavMeshAgent.enabled = false;
		}
	}
}
