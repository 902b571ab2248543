using UnityEngine;

public class MouseLock : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Reapplied every frame, so any code that shows the cursor is overridden on the next
        // frame.
        Cursor.visible = false;
    }
}
