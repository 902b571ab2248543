/*
 * Keeps fixed arrays of pre-placed enemy GameObjects, one array per enemy type, and revives an
 * idle element on request. SpawnEnemy starts a coroutine that maps a number to a pool and reserves
 * the first idle element in the shared waiting set. It then moves that element, activates it after
 * a short delay, and hands it to Enemy_Reset.EnemyReset. ResetEnemyPooling deactivates every
 * element of every pool at once. Other scripts reach the pool through the static Instance, which
 * is set only once Start has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy_Pooling : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, so it is null until this component's Start has run. If more than one
	/// Enemy_Pooling starts, the last one to run wins.
	/// </summary>
	public static Enemy_Pooling Instance;

	/// <summary>
	/// Every element of every pool must be a non-null GameObject carrying DranoVel.Enemy_Reset. An
	/// element counts as idle while it is inactive in the hierarchy and no spawn waits on it. A
	/// pool's length caps how many of that type can be alive at once.
	/// </summary>
	public GameObject[] skeleton0;
	public GameObject[] skeleton1;
	public GameObject[] skeleton2;

	public GameObject[] skeletonArcher0;
	public GameObject[] skeletonArcher1;
	public GameObject[] skeletonArcherBoss;

	public GameObject[] minotaur_0;
	public GameObject[] minotaur_1;
	public GameObject[] minotaur_2;
	public GameObject[] minotaur_Boss;
	public GameObject[] magicTortoise_0;
	public GameObject[] magicTortoise_1;
	public GameObject[] magicTortoise_Boss;

	public GameObject[] wolf_0;
	public GameObject[] wolf_1;
	public GameObject[] wolf_Boss;

	public GameObject[] Cobra_0;
	public GameObject[] Cobra_1;
	public GameObject[] Cobra_2;
	public GameObject[] Cobra_Boss;

	public GameObject[] Manticore_0;
	public GameObject[] Manticore_1;

	public GameObject[] Bat_0;
	public GameObject[] Bat_1;
	public GameObject[] Bat_2;
	public GameObject[] Bat_Boss;

	public GameObject[] BatMelee_0;

	private int orderNumber;
	// Elements chosen by a spawn still in its 0.2 s wait, so a second request passes them by.
	private HashSet<GameObject> waiting = new HashSet<GameObject> ();

	void Start () {
		Instance = this;
	}

	// Spawns dropped here (see SpawnEnemy) never reach their Remove, so their elements are freed.
	void OnDisable () {
		waiting.Clear ();
	}

	/// <summary>
	/// Returns at once. The chosen enemy becomes active about 0.2 s later and is reset about 0.1 s
	/// after that. Both waits use WaitForSeconds, which follows Time.timeScale, so a paused time
	/// scale holds the spawn until time runs again.
	/// </summary>
	public void SpawnEnemy(Vector3 pos, int enemyNumber){
		StartCoroutine (SpawnEnemyEnumerator(pos, enemyNumber));
	}
		
	/// <summary>
	/// enemyNumber follows field declaration order: 0-2 skeletons, 3-5 archers, 6-9 minotaurs,
	/// 10-12 tortoises, 13-15 wolves, 16-19 cobras, 20-21 manticores, 22-25 bats, 26 melee bats.
	/// Callers depend on these numbers. A value outside 0-26, an empty pool or a pool with no idle
	/// element spawns nothing and raises no error.
	/// </summary>
	IEnumerator SpawnEnemyEnumerator(Vector3 pos, int enemyNumber){
		switch (enemyNumber)
		{
		// Every case below follows the same order. The position is set while the object is still
		// inactive, so it is already at pos when activation runs OnEnable on its components. The
		// chosen element stays in waiting through the 0.2 s wait, so another request for the same
		// type inside that window takes the next idle one. EnemyReset comes after SetActive because
		// Enemy_Reset gathers its component references in OnEnable. The inner break means one call
		// revives at most one enemy.
		case 0:
			for (int i = 0; i < skeleton0.Length; i++) {
				// The active check runs first, so an element already in the scene never enters
				// waiting. HashSet.Add both tests and reserves, returning false when another spawn
				// already holds the element. Example: with two idle skeletons and two requests for
				// 0 in one frame, the first request reserves element 0. The second sees Add fail
				// on element 0 and takes element 1.
				if (!skeleton0 [i].activeInHierarchy && waiting.Add (skeleton0 [i])) {
					skeleton0 [i].transform.position = pos;
					// i and the pool reference live in the coroutine's state across this yield, so
					// the same element is activated after the wait.
					yield return new WaitForSeconds (0.2f);
					// activeInHierarchy also needs every parent to be active. If a parent is
					// inactive, SetActive(true) leaves the element reading as idle, and a later
					// request can pick it again.
					skeleton0 [i].SetActive (true);
					// Removed right after activation; from here the active check alone keeps other
					// requests off this element.
					waiting.Remove (skeleton0 [i]);
					yield return new WaitForSeconds (0.1f);
					// When offline, EnemyReset also warps the element's NavMeshAgent to the same
					// pos. When networked, it sends pos by RPC to all clients. Either way pos
					// reaches the agent as well as the transform.
					skeleton0 [i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			// Also reached when the loop finds nothing. With three skeletons all active or
			// reserved, i runs from 0 to 2 without a match and the request is dropped silently.
			break;
		case 1:
			for (int i = 0; i < skeleton1.Length; i++) {
				if (!skeleton1 [i].activeInHierarchy && waiting.Add (skeleton1 [i])) {
					skeleton1 [i].transform.position = pos;
					// Worked timing: a request at t = 0 s reserves its element at once, activates
					// it at about 0.2 s and calls EnemyReset at about 0.3 s. While the time scale
					// is 0, the first wait does not end and the element stays reserved.
					yield return new WaitForSeconds (0.2f);
					skeleton1 [i].SetActive (true);
					waiting.Remove (skeleton1 [i]);
					yield return new WaitForSeconds (0.1f);
					skeleton1 [i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 2:
			for (int i = 0; i < skeleton2.Length; i++) {
				if (!skeleton2 [i].activeInHierarchy && waiting.Add (skeleton2 [i])) {
					skeleton2 [i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					skeleton2 [i].SetActive (true);
					waiting.Remove (skeleton2 [i]);
					yield return new WaitForSeconds (0.1f);
					skeleton2 [i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 3:
			// The scan always starts at index 0, so lower elements are reused first. If archer 0
			// has been deactivated while archer 2 is still alive, the next request picks archer 0.
			for (int i = 0; i < skeletonArcher0.Length; i++) {
				if (!skeletonArcher0[i].activeInHierarchy && waiting.Add (skeletonArcher0[i])) {
					skeletonArcher0[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					skeletonArcher0[i].SetActive (true);
					waiting.Remove (skeletonArcher0[i]);
					yield return new WaitForSeconds (0.1f);
					skeletonArcher0[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 4:
			for (int i = 0; i < skeletonArcher1.Length; i++) {
				if (!skeletonArcher1[i].activeInHierarchy && waiting.Add (skeletonArcher1[i])) {
					skeletonArcher1[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					skeletonArcher1[i].SetActive (true);
					waiting.Remove (skeletonArcher1[i]);
					yield return new WaitForSeconds (0.1f);
					skeletonArcher1[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 5:
			// A boss pool of length 1 allows one boss of that kind at a time. A second request
			// while that boss is active or reserved spawns nothing.
			for (int i = 0; i < skeletonArcherBoss.Length; i++) {
				if (!skeletonArcherBoss[i].activeInHierarchy && waiting.Add (skeletonArcherBoss[i])) {
					skeletonArcherBoss[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					skeletonArcherBoss[i].SetActive (true);
					waiting.Remove (skeletonArcherBoss[i]);
					yield return new WaitForSeconds (0.1f);
					skeletonArcherBoss[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 6:
			for (int i = 0; i < minotaur_0.Length; i++) {
				if (!minotaur_0[i].activeInHierarchy && waiting.Add (minotaur_0[i])) {
					minotaur_0[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					// Activation already runs the OnEnable of each component before EnemyReset.
					// Enemy_Sounds plays its spawn clip when offline, and Enemy_Reset starts its
					// blink when networked, both about 0.1 s before the reset.
					minotaur_0[i].SetActive (true);
					waiting.Remove (minotaur_0[i]);
					yield return new WaitForSeconds (0.1f);
					minotaur_0[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 7:
			for (int i = 0; i < minotaur_1.Length; i++) {
				if (!minotaur_1[i].activeInHierarchy && waiting.Add (minotaur_1[i])) {
					minotaur_1[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					minotaur_1[i].SetActive (true);
					waiting.Remove (minotaur_1[i]);
					yield return new WaitForSeconds (0.1f);
					minotaur_1[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 8:
			for (int i = 0; i < minotaur_2.Length; i++) {
				if (!minotaur_2[i].activeInHierarchy && waiting.Add (minotaur_2[i])) {
					minotaur_2[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					minotaur_2[i].SetActive (true);
					waiting.Remove (minotaur_2[i]);
					yield return new WaitForSeconds (0.1f);
					minotaur_2[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 9:
			for (int i = 0; i < minotaur_Boss.Length; i++) {
				if (!minotaur_Boss[i].activeInHierarchy && waiting.Add (minotaur_Boss[i])) {
					minotaur_Boss[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					minotaur_Boss[i].SetActive (true);
					waiting.Remove (minotaur_Boss[i]);
					yield return new WaitForSeconds (0.1f);
					minotaur_Boss[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 10:
			for (int i = 0; i < magicTortoise_0.Length; i++) {
				if (!magicTortoise_0[i].activeInHierarchy && waiting.Add (magicTortoise_0[i])) {
					// The position is written before the wait, so a reserved element already sits
					// at pos while inactive. A second request cannot overwrite that position,
					// because Add fails for it.
					magicTortoise_0[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					magicTortoise_0[i].SetActive (true);
					waiting.Remove (magicTortoise_0[i]);
					yield return new WaitForSeconds (0.1f);
					magicTortoise_0[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 11:
			for (int i = 0; i < magicTortoise_1.Length; i++) {
				if (!magicTortoise_1[i].activeInHierarchy && waiting.Add (magicTortoise_1[i])) {
					magicTortoise_1[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					magicTortoise_1[i].SetActive (true);
					waiting.Remove (magicTortoise_1[i]);
					yield return new WaitForSeconds (0.1f);
					magicTortoise_1[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 12:
			for (int i = 0; i < magicTortoise_Boss.Length; i++) {
				if (!magicTortoise_Boss[i].activeInHierarchy && waiting.Add (magicTortoise_Boss[i])) {
					magicTortoise_Boss[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					magicTortoise_Boss[i].SetActive (true);
					waiting.Remove (magicTortoise_Boss[i]);
					yield return new WaitForSeconds (0.1f);
					magicTortoise_Boss[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 13:
			for (int i = 0; i < wolf_0.Length; i++) {
				if (!wolf_0[i].activeInHierarchy && waiting.Add (wolf_0[i])) {
					wolf_0[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					wolf_0[i].SetActive (true);
					waiting.Remove (wolf_0[i]);
					yield return new WaitForSeconds (0.1f);
					wolf_0[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 14:
			for (int i = 0; i < wolf_1.Length; i++) {
				if (!wolf_1[i].activeInHierarchy && waiting.Add (wolf_1[i])) {
					wolf_1[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					wolf_1[i].SetActive (true);
					waiting.Remove (wolf_1[i]);
					yield return new WaitForSeconds (0.1f);
					wolf_1[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 15:
			for (int i = 0; i < wolf_Boss.Length; i++) {
				if (!wolf_Boss[i].activeInHierarchy && waiting.Add (wolf_Boss[i])) {
					wolf_Boss[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					wolf_Boss[i].SetActive (true);
					waiting.Remove (wolf_Boss[i]);
					yield return new WaitForSeconds (0.1f);
					wolf_Boss[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 16:
			for (int i = 0; i < Cobra_0.Length; i++) {
				if (!Cobra_0[i].activeInHierarchy && waiting.Add (Cobra_0[i])) {
					Cobra_0[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					// waiting is shared by all pools, but each case scans only its own array. A
					// reserved cobra therefore cannot block a request for another type unless the
					// same object sits in two arrays.
					Cobra_0[i].SetActive (true);
					waiting.Remove (Cobra_0[i]);
					yield return new WaitForSeconds (0.1f);
					Cobra_0[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 17:
			for (int i = 0; i < Cobra_1.Length; i++) {
				if (!Cobra_1[i].activeInHierarchy && waiting.Add (Cobra_1[i])) {
					Cobra_1[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					Cobra_1[i].SetActive (true);
					waiting.Remove (Cobra_1[i]);
					yield return new WaitForSeconds (0.1f);
					Cobra_1[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 18:
			for (int i = 0; i < Cobra_2.Length; i++) {
				if (!Cobra_2[i].activeInHierarchy && waiting.Add (Cobra_2[i])) {
					Cobra_2[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					Cobra_2[i].SetActive (true);
					waiting.Remove (Cobra_2[i]);
					yield return new WaitForSeconds (0.1f);
					Cobra_2[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 19:
			for (int i = 0; i < Cobra_Boss.Length; i++) {
				if (!Cobra_Boss[i].activeInHierarchy && waiting.Add (Cobra_Boss[i])) {
					Cobra_Boss[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					Cobra_Boss[i].SetActive (true);
					waiting.Remove (Cobra_Boss[i]);
					yield return new WaitForSeconds (0.1f);
					Cobra_Boss[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 20:
			for (int i = 0; i < Manticore_0.Length; i++) {
				if (!Manticore_0[i].activeInHierarchy && waiting.Add (Manticore_0[i])) {
					Manticore_0[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					Manticore_0[i].SetActive (true);
					waiting.Remove (Manticore_0[i]);
					yield return new WaitForSeconds (0.1f);
					Manticore_0[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 21:
			for (int i = 0; i < Manticore_1.Length; i++) {
				if (!Manticore_1[i].activeInHierarchy && waiting.Add (Manticore_1[i])) {
					Manticore_1[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					Manticore_1[i].SetActive (true);
					waiting.Remove (Manticore_1[i]);
					yield return new WaitForSeconds (0.1f);
					Manticore_1[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 22:
			for (int i = 0; i < Bat_0.Length; i++) {
				if (!Bat_0[i].activeInHierarchy && waiting.Add (Bat_0[i])) {
					Bat_0[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					Bat_0[i].SetActive (true);
					waiting.Remove (Bat_0[i]);
					yield return new WaitForSeconds (0.1f);
					// With networked on, each client that runs this path sends its own
					// RemoteEnemyReset to all clients.
					Bat_0[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 23:
			for (int i = 0; i < Bat_1.Length; i++) {
				if (!Bat_1[i].activeInHierarchy && waiting.Add (Bat_1[i])) {
					Bat_1[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					Bat_1[i].SetActive (true);
					waiting.Remove (Bat_1[i]);
					yield return new WaitForSeconds (0.1f);
					Bat_1[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 24:
			for (int i = 0; i < Bat_2.Length; i++) {
				if (!Bat_2[i].activeInHierarchy && waiting.Add (Bat_2[i])) {
					Bat_2[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					Bat_2[i].SetActive (true);
					waiting.Remove (Bat_2[i]);
					yield return new WaitForSeconds (0.1f);
					Bat_2[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 25:
			for (int i = 0; i < Bat_Boss.Length; i++) {
				if (!Bat_Boss[i].activeInHierarchy && waiting.Add (Bat_Boss[i])) {
					Bat_Boss[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					Bat_Boss[i].SetActive (true);
					waiting.Remove (Bat_Boss[i]);
					yield return new WaitForSeconds (0.1f);
					Bat_Boss[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		case 26:
			for (int i = 0; i < BatMelee_0.Length; i++) {
				if (!BatMelee_0[i].activeInHierarchy && waiting.Add (BatMelee_0[i])) {
					BatMelee_0[i].transform.position = pos;
					yield return new WaitForSeconds (0.2f);
					BatMelee_0[i].SetActive (true);
					waiting.Remove (BatMelee_0[i]);
					yield return new WaitForSeconds (0.1f);
					BatMelee_0[i].GetComponent<DranoVel.Enemy_Reset> ().EnemyReset (pos);
					break;
				}
			}
			break;
		}
		// Runs after every case, matched or not, and only delays the end of the coroutine by one
		// frame.
		yield return null;
	}

	/// <summary>
	/// Deactivates every element in declaration order without touching waiting. A spawn still
	/// inside its 0.2 s or 0.1 s wait therefore activates or resets its element after this call
	/// returns. Deactivation runs OnDisable on each element's components, which for Enemy_Sounds
	/// removes its event handlers.
	/// </summary>
	public void ResetEnemyPooling(){
		// SetActive(false) on an element that is already inactive changes nothing, so repeated
		// calls only repeat the scan.
		for (int i = 0; i < skeleton0.Length; i++) {
			skeleton0 [i].SetActive (false);
		}
		for (int i = 0; i < skeleton1.Length; i++) {
			skeleton1 [i].SetActive (false);
		}
		for (int i = 0; i < skeleton2.Length; i++) {
			skeleton2 [i].SetActive (false);
		}
		for (int i = 0; i < skeletonArcher0.Length; i++) {
			skeletonArcher0 [i].SetActive (false);
		}
		for (int i = 0; i < skeletonArcher1.Length; i++) {
			skeletonArcher1 [i].SetActive (false);
		}
		for (int i = 0; i < skeletonArcherBoss.Length; i++) {
			skeletonArcherBoss [i].SetActive (false);
		}
		for (int i = 0; i < minotaur_0.Length; i++) {
			minotaur_0 [i].SetActive (false);
		}
		for (int i = 0; i < minotaur_1.Length; i++) {
			minotaur_1 [i].SetActive (false);
		}
		for (int i = 0; i < minotaur_2.Length; i++) {
			minotaur_2 [i].SetActive (false);
		}
		for (int i = 0; i < minotaur_Boss.Length; i++) {
			minotaur_Boss [i].SetActive (false);
		}
		for (int i = 0; i < magicTortoise_0.Length; i++) {
			magicTortoise_0 [i].SetActive (false);
		}
		for (int i = 0; i < magicTortoise_1.Length; i++) {
			magicTortoise_1 [i].SetActive (false);
		}
		for (int i = 0; i < magicTortoise_Boss.Length; i++) {
			magicTortoise_Boss [i].SetActive (false);
		}
		for (int i = 0; i < wolf_0.Length; i++) {
			wolf_0 [i].SetActive (false);
		}
		for (int i = 0; i < wolf_1.Length; i++) {
			wolf_1 [i].SetActive (false);
		}
		for (int i = 0; i < wolf_Boss.Length; i++) {
			wolf_Boss [i].SetActive (false);
		}
		for (int i = 0; i < Cobra_0.Length; i++) {
			Cobra_0 [i].SetActive (false);
		}
		for (int i = 0; i < Cobra_1.Length; i++) {
			Cobra_1 [i].SetActive (false);
		}
		for (int i = 0; i < Cobra_2.Length; i++) {
			Cobra_2 [i].SetActive (false);
		}
		for (int i = 0; i < Cobra_Boss.Length; i++) {
			Cobra_Boss [i].SetActive (false);
		}
		for (int i = 0; i < Manticore_0.Length; i++) {
			Manticore_0 [i].SetActive (false);
		}
		for (int i = 0; i < Manticore_1.Length; i++) {
			Manticore_1 [i].SetActive (false);
		}
		for (int i = 0; i < Bat_0.Length; i++) {
			Bat_0 [i].SetActive (false);
		}
		for (int i = 0; i < Bat_1.Length; i++) {
			Bat_1 [i].SetActive (false);
		}
		for (int i = 0; i < Bat_2.Length; i++) {
			Bat_2 [i].SetActive (false);
		}
		for (int i = 0; i < Bat_Boss.Length; i++) {
			Bat_Boss [i].SetActive (false);
		}
		// Last pool in the list. A pool added to the fields needs its own loop here and its own
		// case in SpawnEnemyEnumerator, or it is neither spawned nor cleared.
		for (int i = 0; i < BatMelee_0.Length; i++) {
			BatMelee_0 [i].SetActive (false);
		}
	}
}
