/*
 * Plays the assigned AudioSource whenever PlayTrapSound is called.
 */
using UnityEngine;

public class TrapSound : MonoBehaviour 
{
    public AudioSource audioSource;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	public void PlayTrapSound()
    {
        audioSource.Play();
    }
}
