/*
 * Plays the spin sound whenever a collider tagged "Spin" enters this trigger.
 */
using UnityEngine;

public class SpinSound : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Spin")
		{
			SoundController.Static.PlaySpin();
		}
	}
}
