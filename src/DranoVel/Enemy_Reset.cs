/*
 * Brings an enemy back to life at a given position. Offline it does this directly; in a networked
 * game it goes through Photon RPCs. On enable it gathers its sibling components, and in a
 * networked game it starts a blink sequence that hides the mesh and turns off the hit colliders
 * for a while. CallEnemyReset picks a random spawn point for the enemy's team and hands it to
 * EnemyReset, which turns the AI and navigation components back on. RemoteEnemyReset splits that
 * work between the master client and the other clients. SetColliderTags retags the hit colliders
 * on each client by team.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace DranoVel
{
	public class Enemy_Reset : MonoBehaviour
	{   
		#region Variables
		/// <summary>
		/// Turned off during the blink and retagged by team; every element must be non-null.
		/// </summary>
		public Collider[] hitBox;
		public SkinnedMeshRenderer characterMesh;
		public GameObject spawnEffectGO;
		public ParticleSystem spawnEffectParticle;
		Enemy_Master enemyMaster;              // Used to determine is this is a networked game or not.
		Enemy_Health enemyHealth;              // Reference to the health script.
		Enemy_Attack enemyAttack;
		Enemy_NavWander enemyNavWander;
		Enemy_DestinationReached enemyDestinationReached;
		Enemy_NavPursue enemyNavPursue;
		Enemy_Detection enemyDetection;
		UnityEngine.AI.NavMeshAgent navMashAgent;
		Enemy_Dismemberment dismemberment;
		Animator myAnimator;                    // Reference to the animator component.
		PlayerNetworkInfo playerNetworkInfo;
		/// <summary>
		/// Last spawn point chosen by CallEnemyReset; only its position is used.
		/// </summary>
		Transform spanwPos;
		#endregion

		#region Initialization
		void OnEnable ()
		{
			SetInitialReferences();			
		}
		void OnDisable(){


		}
		void SetInitialReferences ()
		{
			// Setting up the references.
			enemyMaster = GetComponent<Enemy_Master>();
			enemyHealth = GetComponent<Enemy_Health>();
			enemyAttack = GetComponent<Enemy_Attack>();
			enemyNavWander = GetComponent<Enemy_NavWander>();
			enemyDestinationReached = GetComponent<Enemy_DestinationReached>();
			enemyNavPursue = GetComponent<Enemy_NavPursue>();
			enemyDetection = GetComponent<Enemy_Detection>();
			navMashAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
			dismemberment = GetComponent<Enemy_Dismemberment>();
			myAnimator = GetComponent<Animator>();
			playerNetworkInfo = GetComponent<PlayerNetworkInfo>();

			// References are fetched on each enable, so in a networked game the blink restarts
			// every time the object is reactivated.
			if(enemyMaster.networked)
			StartCoroutine(KursunIslemez());

		}


		/// <summary>
		/// Worked timing: the mesh stays hidden for 0.4 s, then 22 steps of 0.1 s follow, where an
		/// even i hides the mesh and an odd i shows it. That is 11 of each, ending on i = 21 with
		/// the mesh shown. The colliders stay off for about 2.6 s in all.
		/// </summary>
		IEnumerator KursunIslemez(){
			for (int i = 0; i < hitBox.Length; i++) {
				hitBox [i].enabled = false;
			}
			characterMesh.enabled = false;
			yield return new WaitForSeconds (0.4f);
			spawnEffectGO.SetActive (true);
			// Stop and Clear before Play make the particle system start again from empty, even if
			// it is still running from an earlier spawn.
			spawnEffectParticle.Stop ();
			spawnEffectParticle.Clear ();
			spawnEffectParticle.Play ();
			for (int i = 0; i < 22; i++) {
				if (i % 2 == 0) {
					characterMesh.enabled = false;
					yield return new WaitForSeconds (0.1f);
				} else {
					characterMesh.enabled = true;
					yield return new WaitForSeconds (0.1f);

				}
			}
			for (int i = 0; i < hitBox.Length; i++) {
				hitBox [i].enabled = true;
			}
		}

		#endregion

		public void CallEnemyReset()
		{
			// teamID 1 draws from the team A points and any other value from the team B points.
			// Random.Range with ints excludes its upper bound, so the index stays inside the
			// array, which must not be empty.
			if (playerNetworkInfo.teamID == 1) {
				spanwPos = RoomController.Static.teamASpawnPoints[UnityEngine.Random.Range(0, RoomController.Static.teamASpawnPoints.Length)];
				EnemyReset(spanwPos.position);
			} else {
				spanwPos = RoomController.Static.teamBSpawnPoints[UnityEngine.Random.Range(0, RoomController.Static.teamBSpawnPoints.Length)];
				EnemyReset(spanwPos.position);
			}
			// Fires after EnemyReset. Offline, listeners run once the agent has already been
			// warped; networked, EnemyReset has only issued the RPC.
			enemyMaster.CallEventEnemyReset ();

		}
		public void EnemyReset (Vector3 pos)
		{	  

			if (!enemyMaster.networked) {//offline durumu
				enemyMaster.isNavPaused = false;
				enemyAttack.enabled = true;
				enemyNavWander.enabled = true;
				enemyDestinationReached.enabled = true;
				enemyNavPursue.enabled = true;
				enemyDetection.enabled = true;
				navMashAgent.enabled = true;
				navMashAgent.Warp (pos);
				dismemberment.MemberObject (); // Reassembles the enemy object.	
			} else {
				// PhotonTargets.All includes the sender, so the calling client also runs
				// RemoteEnemyReset.
				enemyMaster.pv.RPC("RemoteEnemyReset", PhotonTargets.All, pos);
			}
		}


		[PunRPC]
		public void RemoteEnemyReset(Vector3 pos){
			// Only the master client restores the AI and warps the agent. The other clients refill
			// health from maxHealth and restore the model, animator and attack, so health is
			// refilled here on non-master clients only.
			if (PhotonNetwork.isMasterClient) {
				enemyMaster.isNavPaused = false;
				enemyAttack.enabled = true;
				enemyNavWander.enabled = true;
				enemyDestinationReached.enabled = true;
				enemyNavPursue.enabled = true;
				enemyDetection.enabled = true;
				navMashAgent.enabled = true;
				navMashAgent.Warp (pos);
				dismemberment.MemberObject ();
			} else {
				enemyHealth.enemyHealth = enemyHealth.maxHealth;
				dismemberment.MemberObject ();
				myAnimator.enabled = true;
				enemyAttack.enabled = true;
			}
		}

		public void SetColliderTags(){
			// AllBuffered keeps the call on the server, so clients that join later also receive
			// it.
			enemyMaster.pv.RPC ("RemoteSetColliderTags", PhotonTargets.AllBuffered);
		}

		[PunRPC]
		IEnumerator RemoteSetColliderTags(){
			// After a 1 s wait, each receiving client compares the enemy's team with its own
			// GameSettings.ourTeam. Colliders get the first tag on clients of the same team and
			// the second tag everywhere else.
			yield return new WaitForSeconds (1f);
			for (int i = 0; i < hitBox.Length; i++) {
				if (playerNetworkInfo.teamID == GameSettings.ourTeam)
					hitBox [i].tag = "Dost";
				else
					hitBox [i].tag = "HitBox";
			}
		}
		public void CheckColliders(){
		}
	}
}
