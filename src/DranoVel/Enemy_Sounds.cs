/*
 * Plays one-shot audio clips for an enemy: a spawn clip on enable, plus hit and death clips
 * through handlers. Those handlers are attached to Enemy_Master events on enable and detached on
 * disable. Apart from PlayAttack, every clip plays only when the game is not networked.
 */
using UnityEngine;

namespace DranoVel
{
	public class Enemy_Sounds : MonoBehaviour
	{    
		#region Variables

		public AudioSource _audioSource;
		public AudioClip spawn;
		public AudioClip hit;
		public AudioClip attack;
		public AudioClip death;

		Enemy_Master enemyMaster;		// Reference to the master script.
		#endregion

		#region Initialization
		void OnEnable ()
		{
			SetInitialReferences();	
			PlaySpawn ();
			enemyMaster.EventEnemyDie += PlayDeath;	
			enemyMaster.EventEnemyDeductHealth += PlayHit;	

		}

		void OnDisable ()
		{
			SetInitialReferences();
			enemyMaster.EventEnemyDie -= PlayDeath;	
			enemyMaster.EventEnemyDeductHealth -= PlayHit;	
		}

		void SetInitialReferences ()
		{
			// Setting up the references.
			enemyMaster = GetComponent<Enemy_Master> ();
		}

		void PlaySpawn()
		{ 
			if (!_audioSource.isPlaying  && !enemyMaster.networked){// Sadece offline alalorinda calis.
				_audioSource.PlayOneShot (spawn);


			}
		}

		public void PlayAttack ()
		{ 
			_audioSource.PlayOneShot (attack);
		}

		/// <summary>
		/// The five ints are ignored; the signature only has to match the event's handler type. A
		/// hit clip is skipped while any clip is already playing.
		/// </summary>
		void PlayHit (int dummy, int dummy2, int dummy3, int dummy4, int dummy5)
		{ 
			if (!_audioSource.isPlaying  && !enemyMaster.networked)
				_audioSource.PlayOneShot (hit);
		}

		void PlayDeath()
		{ 
			if (!enemyMaster.networked){
				_audioSource.PlayOneShot (death);
			}
		} 
		#endregion
	}
}
