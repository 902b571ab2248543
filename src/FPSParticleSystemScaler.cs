using UnityEngine;

[ExecuteInEditMode]
public class FPSParticleSystemScaler : MonoBehaviour {

    float oldScale;

    public float particlesScale = 1;

	// Use this for initialization
	void Start () {
        // Records the starting scale. ExecuteInEditMode makes this run in the editor as well.
        oldScale = particlesScale;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
