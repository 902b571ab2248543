/*
 * Drives an enemy's attacks. Update counts down waitForAttack, then calls TryToAttack. Once a
 * target is set and the clip is loaded, TryToAttack throttles by attackRate and turns toward the
 * target. Within attackRegularRange it either raycasts a shot (networked ranged enemy) or raises
 * Enemy_Master's attack event. Targets come from Enemy_Master's nav-target event, and the die
 * event disables the component. Damage travels in ghostMessage. Networked shots spend clip rounds,
 * broadcast RemoteAttackGraphics over Photon and damage players or other AI on a 30 percent roll.
 * OnEnemyAttack resolves melee locally or relays it through OnEnemyAttackRemote.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

namespace DranoVel
{
	public class Enemy_Attack : MonoBehaviour
	{
		/// <summary>
		/// Minimum seconds between attacks: TryToAttack pushes nextAttack this far ahead, and
		/// BulletDisable hides the projectile 0.05 s before that.
		/// </summary>
		public float attackRate = 1f;
		public int AttackDamage = 100;

		/// <summary>
		/// Distance within which attacks land; the NavMeshAgent stops 1 unit short of it, so 3.5
		/// gives a stopping distance of 2.5.
		/// </summary>
		public float attackRegularRange = 3.5f; 
		private Enemy_Master enemyMaster;
		private NavMeshAgent myNavMeshAgent;
		private Enemy_Sounds enemySound;
		private PlayerNetworkInfo _playerNetworkInfo;
		
		private Transform attackTarget;
		private Transform myTransform;
		
		private float nextAttack;

        [Header("-WeaponStats-")]
        public int bulletClip;
        /// <summary>
        /// Cleared when bulletClip runs out and set again 2.5 s later by CompleteReloading, which
        /// refills the clip to 30 whatever the inspector value.
        /// </summary>
        bool reloaded = true;

        [Header("-Random Saldiri Mesafesi-")]
        public bool randomRange;
        /// <summary>
        /// Bounds for the range rolled on each enable when randomRange is set; the float
        /// Random.Range can return either bound.
        /// </summary>
        public float minRandomRange;
        public float maxRandomRange;


        [Header("-Melee veya Ranger-")]
        public bool rangerClass;
        /// <summary>
        /// bulletEmitter aims both the raycasts and the projectile; bullet is a single reused
        /// projectile, detached from this transform in Start.
        /// </summary>
        public Transform bulletEmitter;
        public GameObject bullet;
        public bool hasParticles;
        public ParticleSystem bulletParticles;
        public MeshRenderer bulletMuzzle;
        public float bulletForwardForce;
        public Rigidbody bulletRigidBody;


        /// <summary>
        /// Damage payload passed to PlayerNetwork and HitBox: index 0 is AttackDamage, index 1 the
        /// shooter's playerID, left at 0 offline.
        /// </summary>
        float[] ghostMessage = new float[2];

        private RaycastHit hit_AutoFire;
        private Vector3 fireDirection_AutoFire;
        private Vector3 firePoint_AutoFire;
        /// <summary>
        /// Hit chance out of 100 for networked shots: rolls 0 to 29 from Random.Range(0, 100) land,
        /// so 30 percent hit.
        /// </summary>
        private int hitRation = 30;
        private int randomHit;


        #region Setup

        /// <summary>
        /// Subscribes to Enemy_Master's events on every enable, paired with the unsubscribes in
        /// OnDisable so handlers are not added twice.
        /// </summary>
        void OnEnable()
		{
			SetInitialReferences ();
			enemyMaster.EventEnemyDie += Disable;
			enemyMaster.EventEnemySetNavTarget += SetAttackTarget;
			enemyMaster.EventEnemyLostTarget += ResumeNavMesh;

            ghostMessage[0] = AttackDamage;
            if (enemyMaster.networked)
            {
                ghostMessage[1] = _playerNetworkInfo.playerID;
            }


            if (randomRange)
            {
                // A fresh range is rolled on every enable, so a re-enabled enemy can change reach;
                // both branches give the same stopping distance.
                this.attackRegularRange = Random.Range(minRandomRange , maxRandomRange);
                if (!enemyMaster.networked)
                {
                    myNavMeshAgent.stoppingDistance = attackRegularRange -1f;
                }
                else
                {
                    myNavMeshAgent.stoppingDistance = attackRegularRange - 1f;
                }
            }
            else
            {
                myNavMeshAgent.stoppingDistance = attackRegularRange - 1f;
            }
        }
		
		void OnDisable()
		{
			enemyMaster.EventEnemyDie -= Disable;
			enemyMaster.EventEnemySetNavTarget -= SetAttackTarget;
			enemyMaster.EventEnemyLostTarget -= ResumeNavMesh;
			
		}

        void Start()
        {
            if (rangerClass)
            {
                // Unparenting lets the projectile fly in world space without following the enemy's
                // movement or rotation.
                bullet.transform.SetParent(null);
            }
        }

		#endregion
		
		void Update()
		{
            // Nothing in this class resets this timer, so after the initial delay TryToAttack runs
            // every frame and attackRate does the throttling.
            waitForAttack -= Time.deltaTime;

            if (waitForAttack < 0f && !enemyMaster.stopAI)
            {
                TryToAttack();
            }
		}
		
		#region Set Up Methods
		
		void SetInitialReferences()
		{
			enemyMaster = GetComponent <Enemy_Master> ();
			_playerNetworkInfo = GetComponent<PlayerNetworkInfo>();
			enemySound = GetComponent <Enemy_Sounds>();
			myTransform = transform;

			if(GetComponent<NavMeshAgent>() != null)
				myNavMeshAgent = GetComponent <NavMeshAgent> ();

		}
		
		void SetAttackTarget(Transform targetTransform)
		{
			attackTarget = targetTransform; 
		}

        void ResumeNavMesh()
        {

        }
		#endregion
		
		#region Attack Engine

        public float waitForAttack = 1f;
		void TryToAttack()
		{
			float dist;

            // Nothing happens without a target or while reloading; between attacks the enemy only
            // keeps turning toward the target.
            if (attackTarget != null && reloaded)
            {
				if (Time.time > nextAttack)
				{
					nextAttack = Time.time + attackRate;
					
					dist = Vector3.Distance(myTransform.position, attackTarget.position);
					
					// The target must be within range and Enemy_Master must still hold myTarget.
					// Aiming uses the target's x and z at the enemy's own height, so it turns
					// without pitching.
					if(dist <= attackRegularRange && enemyMaster.myTarget != null)
					{

                        Vector3 newDirection = new Vector3(attackTarget.position.x, myTransform.position.y, attackTarget.position.z);
                            SmoothLook(newDirection);
                        // Networked ranged enemies fire their own raycast; offline ranged and all
                        // melee enemies leave the hit to whatever handles Enemy_Master's attack
                        // event.
                        if (rangerClass)
                        {
                            if (enemyMaster.networked)
                            {
                                ShotRaycast();
                            }
                            else
                            {
                                enemyMaster.CallEventEnemyAttack();
                            }
                        }
                        else
                        {
                            enemyMaster.CallEventEnemyAttack();
                        }
                    }
					
				}
				else
				{
                    Vector3 newDirection = new Vector3(attackTarget.position.x, myTransform.position.y, attackTarget.position.z);
                        SmoothLook(newDirection);
                }

			}
		}
        void SmoothLook(Vector3 newDirection)
        {
            Quaternion newDir = Quaternion.LookRotation(newDirection - transform.position);
            // The Slerp factor is Time.deltaTime times 4, so at 60 fps about 6.7 percent of the
            // remaining angle closes each frame.
            transform.rotation = Quaternion.Slerp(transform.rotation, newDir, Time.deltaTime * 4f);
        }

        public void ShotRaycast()
        {
            AimToTarget();

            // The direction is scaled by 100, but Physics.Raycast uses only its direction; reach
            // comes from the 120 maxDistance.
            fireDirection_AutoFire = bulletEmitter.forward * 100;
            firePoint_AutoFire = bulletEmitter.position;

			


            if (Physics.Raycast(firePoint_AutoFire, fireDirection_AutoFire, out hit_AutoFire, 120))
            {
                Debug.DrawRay(bulletEmitter.position, fireDirection_AutoFire, Color.red, 0.1f);


                // Each hit branch spends a round, stops movement, raises the attack event and
                // plays graphics on every client, then rolls the hit chance. Targets whose
                // PlayerNetworkInfo shares this teamID take no damage.
                if (hit_AutoFire.transform.CompareTag("Body") || hit_AutoFire.transform.CompareTag("BodyAI"))
                {
                    DecreaseBullet();
                    enemyMaster.CallEventEnemyStopMove();
                    enemyMaster.CallEventEnemyAttack();
                    enemyMaster.pv.RPC("RemoteAttackGraphics", PhotonTargets.All);
                    randomHit = Random.Range(0, 100);
                    if (hitRation > randomHit && hit_AutoFire.transform.GetComponentInParent<PlayerNetwork>() != null)
                    {
						if(hit_AutoFire.transform.GetComponentInParent<PlayerNetworkInfo>().teamID != _playerNetworkInfo.teamID)
						{
                            hit_AutoFire.transform.GetComponentInParent<PlayerNetwork>().DamageAI(ghostMessage, _playerNetworkInfo.playerID);
                            ParticleManager.Static.BloodParticle(hit_AutoFire.point, hit_AutoFire.normal);
                        }
                    }
                }

                else if (hit_AutoFire.transform.GetComponentInParent<Enemy_Reset>() != null)
                {
                    enemyMaster.CallEventEnemyStopMove();
                    enemyMaster.CallEventEnemyAttack();
                    DecreaseBullet();
                    enemyMaster.pv.RPC("RemoteAttackGraphics", PhotonTargets.All);

                    randomHit = Random.Range(0, 100);
                    if (hitRation > randomHit)
                    {
						if(hit_AutoFire.transform.GetComponentInParent<PlayerNetworkInfo>().teamID != _playerNetworkInfo.teamID)
						{
                            // AI damage goes to the first hitbox's Enemy_TakeDamage, with the raw
                            // damage, the shooter's ID and its team.
                            hit_AutoFire.transform.GetComponentInParent<Enemy_Reset>().hitBox[0].transform.GetComponent<Enemy_TakeDamage>().ProcessDamageAI(ghostMessage[0], _playerNetworkInfo.playerID, _playerNetworkInfo.teamID);
                            ParticleManager.Static.BloodParticle(hit_AutoFire.point, hit_AutoFire.normal);
                        }
                    }
                }
				else if(hit_AutoFire.transform.CompareTag("Dost"))
				{
					enemyMaster.CallEventEnemyStopMove();
                    enemyMaster.CallEventEnemyAttack();
                    DecreaseBullet();
					enemyMaster.pv.RPC("RemoteAttackGraphics", PhotonTargets.All);
                    randomHit = Random.Range(0, 100);
                    if (hitRation > randomHit && hit_AutoFire.transform.GetComponentInParent<PlayerNetwork>() != null)
                    {
                        if (hit_AutoFire.transform.GetComponentInParent<PlayerNetworkInfo>().teamID != _playerNetworkInfo.teamID)
                        {
							
                            hit_AutoFire.transform.GetComponentInParent<PlayerNetwork>().DamageAI(ghostMessage, _playerNetworkInfo.playerID);
                            ParticleManager.Static.BloodParticle(hit_AutoFire.point, hit_AutoFire.normal);
                            Debug.Log("Dost Hit");
                        }
                    }
                }
                else
                {
                    // Hitting anything else counts as losing the target and raises the lost-target
                    // event without spending a round.
                    enemyMaster.CallEventEnemyLostTarget();
                }
            }
        }

        /// <summary>
        /// Runs on all clients through the RPC: the attack sound plus a 0.05 s muzzle flash.
        /// </summary>
        [PunRPC]
        public void RemoteAttackGraphics()
        {
            enemySound.PlayAttack();
            StartCoroutine(Muzzle());
        }


        void DecreaseBullet()
        {
            // Firing the last round starts a 2.5 s reload, during which TryToAttack skips attacks;
            // bulletClip 1 drops to 0 and reloads.
            bulletClip--;
            if (bulletClip <= 0)
            {
                reloaded = false;
                enemyMaster.CallEventEnemyReload();
                StartCoroutine(CompleteReloading());
            }
        }

        IEnumerator CompleteReloading()
        {
            yield return new WaitForSeconds(2.5f);
            bulletClip = 30;
            reloaded = true;
        }

        IEnumerator Muzzle()
        {
            bulletMuzzle.enabled = true;
            yield return new WaitForSeconds(0.05f);
            bulletMuzzle.enabled = false;
        }




        public void OnEnemyAttack()
		{
            // Offline, only melee is resolved here, and only against a PlayerNetwork target in
            // range and in front. The Dot of the unnormalized offset with forward must exceed 0.5,
            // so a target closer than 0.5 units never counts.
            if (!enemyMaster.networked)
            {
                if (attackTarget != null)
                {
                    if (!rangerClass)
                    {
                        if (Vector3.Distance(myTransform.position, attackTarget.position) <= attackRegularRange && attackTarget.GetComponent<PlayerNetwork>() != null)
                        {
                            enemySound.PlayAttack();

                            Vector3 direction = attackTarget.position - myTransform.position;

                            if (Vector3.Dot(direction, myTransform.forward) > 0.5f)
                            {
                                attackTarget.GetComponent<PlayerNetwork>().DamageGhost(ghostMessage);
                            }
                        }

                    }
                }
            }
            else
            {
                // Networked enemies relay the attack to every client, passing their own playerID.
                enemyMaster.pv.RPC("OnEnemyAttackRemote", PhotonTargets.All, _playerNetworkInfo.playerID);
            }
        }

        [PunRPC]
        public void OnEnemyAttackRemote(int killerID)
        {
			
            Debug.Log("OnEnemyAttackRemote");
            if (rangerClass)
            {
                Debug.Log("rangerClass");
                enemySound.PlayAttack();

                fireDirection_AutoFire = bulletEmitter.forward * 100;
                // The start point is nudged 0.1 units along the fire direction (100 × 0.001).
                firePoint_AutoFire = bulletEmitter.position + (fireDirection_AutoFire * 0.001f);


                if (Physics.Raycast(firePoint_AutoFire, fireDirection_AutoFire, out hit_AutoFire, 120))
                {
                    Debug.DrawRay(bulletEmitter.position, fireDirection_AutoFire, Color.red, 0.1f);


                    // Remote ranged hits on a player go through the HitBox on the hit collider,
                    // when there is one, with no hit roll or team check.
                    if (hit_AutoFire.transform.CompareTag("Body"))
                    {
						Debug.Log("player i vurdu");
						if(hit_AutoFire.transform.GetComponent<HitBox>() != null)
							hit_AutoFire.transform.GetComponent<HitBox>().DamageFromAI(ghostMessage, hit_AutoFire.point, killerID);
                    }
                    else if (hit_AutoFire.transform.GetComponentInParent<Enemy_Reset>() != null) // try to hit ai
                    {
                        Debug.Log("AI damage gonder");
                        hit_AutoFire.transform.GetComponentInParent<Enemy_Reset>().hitBox[0].transform.GetComponent<Enemy_TakeDamage>().ProcessDamageAI(ghostMessage[0], _playerNetworkInfo.playerID, _playerNetworkInfo.teamID);
                    }
                }
            }
            else // melee
            {
				 // Melee damage is applied only on the master client, with the same range and
				 // facing test as offline; other clients just play the sound.
				 if(PhotonNetwork.isMasterClient){

					if(attackTarget != null)
					{

						if (Vector3.Distance(myTransform.position, attackTarget.position) <= attackRegularRange )
						{
							enemySound.PlayAttack();

							Vector3 direction = attackTarget.position - myTransform.position;

							if (Vector3.Dot(direction, myTransform.forward) > 0.5f)
							{
								if(attackTarget.GetComponent<PlayerNetwork>() != null)
									attackTarget.GetComponent<PlayerNetwork>().DamageGhost(ghostMessage);

								else if(attackTarget.GetComponent<Enemy_Reset>() != null)
								{
									attackTarget.GetComponent<Enemy_Reset>().hitBox[0].transform.GetComponent<Enemy_TakeDamage>().ProcessDamageAI(ghostMessage[0], _playerNetworkInfo.playerID, _playerNetworkInfo.teamID);
								}
							
							}	
					}					
				}
				 }
					else
					{
						enemySound.PlayAttack();
					}
					
              
            }
        }

        /// <summary>
        /// Aims the emitter at the target's position raised 1 unit when networked or 0.5 unit
        /// offline.
        /// </summary>
        void AimToTarget()
        {
           
            if (enemyMaster.networked)
            {
                bulletEmitter.transform.LookAt(new Vector3(attackTarget.position.x, attackTarget.position.y + 1f, attackTarget.position.z));
            }
            else
            {
                bulletEmitter.transform.LookAt(new Vector3(attackTarget.position.x, attackTarget.position.y + 0.5f, attackTarget.position.z));
            }
           
        }

        /// <summary>
        /// Fires the reused projectile: places it at the emitter, activates it and pushes it with
        /// bulletForwardForce; BulletDisable hides it before the next attack window.
        /// </summary>
        public void Shot()
        {

            AimToTarget();
            enemySound.PlayAttack();
            PlayParticle();
            bulletRigidBody.WakeUp();

            bullet.transform.position = bulletEmitter.position;
            bullet.transform.rotation = bulletEmitter.rotation;

            bullet.SetActive(true);
            bulletRigidBody.AddForce(bullet.transform.forward * bulletForwardForce);
            StartCoroutine(BulletDisable());
        }

        void PlayParticle()
        {
            if (hasParticles)
            {
                // Stopping first makes the particle effect restart from the beginning on every
                // shot.
                bulletParticles.Stop();
                bulletParticles.Play();
            }
        }

        IEnumerator BulletDisable()
        {
            yield return new WaitForSeconds(attackRate - 0.05f);
            bulletRigidBody.Sleep();
            bullet.SetActive(false);
        }
        /// <summary>
        /// Bound to the die event; disabling also runs OnDisable, which removes all three handlers.
        /// </summary>
        void Disable()
		{
			this.enabled = false;
		}
		
		#endregion
		
		
	}
}
