/*
 * Starts the fire tutorial when the Player enters, then disables boxColider.
 */
using UnityEngine;

public class TutorBox : MonoBehaviour {

	public BoxCollider boxColider;

	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player")
		{
			NGUI_Control.Static.FireTutorBaslat();
			boxColider.enabled = false;
		}
	}
}
