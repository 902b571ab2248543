/*
 * Turns its own game object off and on every TimeDelayToReactivate seconds, starting after
 * StartDelay, which re-runs its enable-time behaviour.
 */
using UnityEngine;

public class FPSDemoReactivator : MonoBehaviour
{
    public float StartDelay;
    public float TimeDelayToReactivate = 3f;

    // Use this for initialization
    void Start()
    {
        InvokeRepeating("Reactivate", StartDelay, TimeDelayToReactivate);
    }

    void Reactivate()
    {
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

}
