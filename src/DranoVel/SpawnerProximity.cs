/*
 * Spawns waves of pooled enemies once the player comes within a set distance of this object, then
 * hands off to the next step and switches itself off. OnEnable starts two looping coroutines: one
 * keeps looking up the player by tag, the other polls the distance every half second. When the
 * distance check passes it starts SpawnObjects, which runs the waves, enables either the next
 * object or a door, and deactivates this object. Deactivation stops every remaining coroutine
 * through OnDisable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace DranoVel
{
	public class SpawnerProximity : MonoBehaviour 
	{
		public Transform playerTransform;       					// Reference for player transform

		/// <summary>
		/// Each value's spawn index in SpawnObjects equals its position here, 0 through 26, though
		/// that mapping is written out by hand; Unity stores enum fields by their integer value, so
		/// reordering values changes what scenes already assign.
		/// </summary>
		public enum EnemyType {Skeleton_0,
			Skeleton_1,
			Skeleton_2,
			Skeleton_Archer_0,
			Skeleton_Archer_1,
			Skeleton_Archer_Boss,
			Minotaur_0,
			Minotaur_1,
			Minotaur_2,
			Minotaur_Boss,
			MagicTortoise_0,
			MagicTortoise_1,
			MagicTortoise_Boss,
			Wolf_0,
			Wolf_1,
			Wolf_Boss,
			Cobra_0,
			Cobra_1,
			Cobra_2,
			Cobra_Boss,
			Manticore_0,
			Manticore_1,
			Bat_0,
			Bat_1,
			Bat_2,
			Bat_Boss,
			BatMelee_0}

		/// <summary>
		/// One entry per spawn slot in a wave; slot i uses enemy[i], so the array needs at least
		/// numberToSpawn entries, and every wave reuses the same list in the same order.
		/// </summary>
		public EnemyType[] enemy;



		public int numberToSpawn;									// Number of enemies which spawn each time repeat time is over
		public int repeatTime;                      				// How many times to spawn objects
		/// <summary>
		/// Countdown of waves left, copied from repeatTime on each enable so repeatTime itself
		/// stays unchanged and a re-enabled spawner runs the full count again.
		/// </summary>
		private int originrepeatTime;                      				// How many times to spawn objects
		public float proximity;               						// Distance to player which triggers spawn
		public float minDelay;                                   	// Minimum delay between spawning enemies
		public float maxDelay;                                   	// Maximum delay between spawning enemies
		private float nextCheck;                                     	// Delay between checking distance, don't need do that every frame, set it like 0.5s

		private Transform myTransform;                               	// Caching transform
		private Vector3 spawnPosition;                             		// Position where will be object spawned
		/// <summary>
		/// Candidate positions; each spawned enemy picks one at random, so the array must hold at
		/// least one point.
		/// </summary>
		public Transform[] spawnPoints;    


		/// <summary>
		/// Activated after the last wave when isDoor is false; if null, nothing is activated.
		/// </summary>
		public GameObject nextToActive;
		/// <summary>
		/// Pause after each full wave before the countdown drops, including after the final wave.
		/// </summary>
		public float nextActiveDelay;


		/// <summary>
		/// Chooses the ending: true opens doorScript instead of activating nextToActive.
		/// </summary>
		public bool isDoor;
		public DoorManager doorScript;



		/// <summary>
		/// Runs on every activation, so a pooled or re-enabled spawner resets its wave count and
		/// restarts both polling loops.
		/// </summary>
		void OnEnable()
		{
			// Prepare basic references
			SetInitialReferences();

			StartCoroutine(CheckDistance());

			StartCoroutine(PlayerBul());

		
		}

		void OnDisable()
		{
			// Stop checking and spawning when the object is put back into the pool
			StopAllCoroutines();

		}

		/// <summary>
		/// Must run before the coroutines start, because CheckDistance reads myTransform on its
		/// first pass.
		/// </summary>
		void SetInitialReferences()
		{
		
			originrepeatTime = repeatTime;
			myTransform = transform;
		}
		GameObject newEnemy;

		/// <summary>
		/// Retries every half second to find a player-tagged object while playerTransform is null;
		/// each pass ends by starting a fresh copy of itself, so the loop only stops when
		/// StopAllCoroutines runs.
		/// </summary>
		IEnumerator PlayerBul()
		{
			// The first lookup guards the second, so with no player in the scene playerTransform
			// just stays null until a later pass.
			if (playerTransform == null && GameObject.FindGameObjectWithTag("Player") != null )
			{
				playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
			}

			yield return new WaitForSeconds(0.5f);

			StartCoroutine(PlayerBul());
		}


		/// <summary>
		/// Polls every half second; with proximity 10 and the player 9.5 units away, the strict
		/// comparison passes and spawning starts on that pass.
		/// </summary>
		IEnumerator CheckDistance()
		{
			// Check only, when we have really reference to player, it will save tons of error logs when player is dead
			if (playerTransform != null)
			{
				// Check distance and fire only when close enough to the player
				if (Vector3.Distance(myTransform.position, playerTransform.position) < proximity)
				{
					// Start spawning objects
					StartCoroutine(SpawnObjects());

					// Ends the polling chain so SpawnObjects is started only once per activation.
					yield break;
				}
			}

			yield return new WaitForSeconds(0.5f);

			// Restarts as a new coroutine rather than looping in place; the chain continues until
			// the player is close enough or the object is disabled.
			StartCoroutine(CheckDistance());
		}

		IEnumerator SpawnObjects()
		{
			// Passes true as soon as spawning begins; the matching false call happens only on the
			// door path below.
			SoundController.Static.BackgroundMusic_Singleplayer (true);



			// Each pass is one wave of numberToSpawn enemies; for example numberToSpawn 3 and
			// repeatTime 2 give six spawns over two waves.
			while (originrepeatTime > 0)
			{
				// We still haven't spawn all objects, let's continue
				// Select random Spawn point
				// Spawn object


				for(int i = 0; i < numberToSpawn; i++)
				{
				
					// Integer Random.Range excludes its upper bound, so any index from 0 to Length
					// - 1 can be picked, and points may repeat within a wave.
					spawnPosition = spawnPoints[Random.Range(0, spawnPoints.Length)].position;



				
					// A value that matches no branch spawns nothing.
					if(enemy[i] == EnemyType.Skeleton_0)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 0);
					else if(enemy[i] == EnemyType.Skeleton_1)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 1);
					else if(enemy[i] == EnemyType.Skeleton_2)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 2);
					else if(enemy[i] == EnemyType.Skeleton_Archer_0)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 3);
					else if(enemy[i] == EnemyType.Skeleton_Archer_1)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 4);
					else if(enemy[i] == EnemyType.Skeleton_Archer_Boss)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 5);
					else if(enemy[i] == EnemyType.Minotaur_0)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 6);
					else if(enemy[i] == EnemyType.Minotaur_1)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 7);
					else if(enemy[i] == EnemyType.Minotaur_2)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 8);
					else if(enemy[i] == EnemyType.Minotaur_Boss)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 9);
					else if(enemy[i] == EnemyType.MagicTortoise_0)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 10);
					else if(enemy[i] == EnemyType.MagicTortoise_1)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 11);
					else if(enemy[i] == EnemyType.MagicTortoise_Boss)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 12);
					else if(enemy[i] == EnemyType.Wolf_0)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 13);
					else if(enemy[i] == EnemyType.Wolf_1)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 14);
					else if(enemy[i] == EnemyType.Wolf_Boss)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 15);
					else if(enemy[i] == EnemyType.Cobra_0)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 16);
					else if(enemy[i] == EnemyType.Cobra_1)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 17);
					else if(enemy[i] == EnemyType.Cobra_2)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 18);
					else if(enemy[i] == EnemyType.Cobra_Boss)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 19);
					else if(enemy[i] == EnemyType.Manticore_0)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 20);
					else if(enemy[i] == EnemyType.Manticore_1)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 21);
					else if(enemy[i] == EnemyType.Bat_0)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 22);
					else if(enemy[i] == EnemyType.Bat_1)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 23);
					else if(enemy[i] == EnemyType.Bat_2)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 24);
					else if(enemy[i] == EnemyType.Bat_Boss)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 25);
					else if(enemy[i] == EnemyType.BatMelee_0)
					Enemy_Pooling.Instance.SpawnEnemy(spawnPosition, 26);

					// Waits for the end of the current frame before the random delay, so
					// consecutive spawns are at least one frame apart even when both delays are
					// zero.
					yield return new WaitForEndOfFrame();

					// Float Random.Range returns a value between minDelay and maxDelay; with 1 and
					// 3, each spawn is followed by a pause of one to three seconds.
					yield return new WaitForSeconds(Random.Range(minDelay, maxDelay));
				
				}
				yield return new WaitForSeconds(nextActiveDelay);
				// Decremented only after the wave and its nextActiveDelay pause, so a repeatTime
				// of zero or less spawns nothing and goes straight to the ending.
				originrepeatTime--;
            }
              

			yield return new WaitForSeconds(0.1f);

			// With isDoor false a null nextToActive is skipped; with isDoor true a null doorScript
			// skips the door and also leaves the music call below unmade.
			if (!isDoor)
						{
							if (nextToActive != null)
							{
								nextToActive.SetActive(true);		
							}
						}
						else if (doorScript != null)
						{
							// Passes false to the same music call that received true when spawning
							// began.
							SoundController.Static.BackgroundMusic_Singleplayer (false);
							// Enables the door component and then its collider.
							doorScript.enabled = true;
							doorScript.collider.enabled = true;

						}



			// Deactivating fires OnDisable, which stops the PlayerBul loop still running alongside
			// this coroutine.
			gameObject.SetActive(false);
		}
		public int spawnerHealth;
		/// <summary>
		/// Sums the enemyHealth of the first pooled object for each of the first numberToSpawn
		/// slots, giving the health of one wave; each matched pool must hold at least one object
		/// with an Enemy_Health component.
		/// </summary>
		private void SpawnerHealthCounter()
		{
			// Reset first so repeated calls replace the total instead of adding to it.
			spawnerHealth = 0;
			for (int i = 0; i < numberToSpawn; i++) {
			
			
			// Same enum-to-type choice as SpawnObjects, but read from each type's pool array; a
			// value with no branch adds nothing.
			if(enemy[i] == EnemyType.Skeleton_0)
				spawnerHealth += Enemy_Pooling.Instance.skeleton0[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Skeleton_1)
				spawnerHealth += Enemy_Pooling.Instance.skeleton1[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Skeleton_2)
				spawnerHealth += Enemy_Pooling.Instance.skeleton2[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Skeleton_Archer_0)
				spawnerHealth += Enemy_Pooling.Instance.skeletonArcher0[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Skeleton_Archer_1)
				spawnerHealth += Enemy_Pooling.Instance.skeletonArcher1[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Skeleton_Archer_Boss)
				spawnerHealth += Enemy_Pooling.Instance.skeletonArcherBoss[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Minotaur_0)
				spawnerHealth += Enemy_Pooling.Instance.minotaur_0[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Minotaur_1)
				spawnerHealth += Enemy_Pooling.Instance.minotaur_1[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Minotaur_2)
				spawnerHealth += Enemy_Pooling.Instance.minotaur_2[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Minotaur_Boss)
				spawnerHealth += Enemy_Pooling.Instance.minotaur_Boss[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.MagicTortoise_0)
				spawnerHealth += Enemy_Pooling.Instance.magicTortoise_0[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.MagicTortoise_1)
				spawnerHealth += Enemy_Pooling.Instance.magicTortoise_1[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.MagicTortoise_Boss)
				spawnerHealth += Enemy_Pooling.Instance.magicTortoise_Boss[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Wolf_0)
				spawnerHealth += Enemy_Pooling.Instance.wolf_0[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Wolf_1)
				spawnerHealth += Enemy_Pooling.Instance.wolf_1[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Wolf_Boss)
				spawnerHealth += Enemy_Pooling.Instance.wolf_Boss[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Cobra_0)
				spawnerHealth += Enemy_Pooling.Instance.Cobra_0[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Cobra_1)
				spawnerHealth += Enemy_Pooling.Instance.Cobra_1[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Cobra_2)
				spawnerHealth += Enemy_Pooling.Instance.Cobra_2[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Cobra_Boss)
				spawnerHealth += Enemy_Pooling.Instance.Cobra_Boss[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Manticore_0)
				spawnerHealth += Enemy_Pooling.Instance.Manticore_0[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Manticore_1)
				spawnerHealth += Enemy_Pooling.Instance.Manticore_1[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Bat_0)
				spawnerHealth += Enemy_Pooling.Instance.Bat_0[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Bat_1)
				spawnerHealth += Enemy_Pooling.Instance.Bat_1[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Bat_2)
				spawnerHealth += Enemy_Pooling.Instance.Bat_2[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.Bat_Boss)
				spawnerHealth += Enemy_Pooling.Instance.Bat_Boss[0].GetComponent<Enemy_Health>().enemyHealth;
			else if(enemy[i] == EnemyType.BatMelee_0)
				spawnerHealth += Enemy_Pooling.Instance.BatMelee_0[0].GetComponent<Enemy_Health>().enemyHealth;
			}
		}

	}
}
