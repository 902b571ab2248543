using System.Collections;
using UnityEngine;

/// <summary>
/// A door that stays locked until SpawnerProximity's last wave switches this script and its trigger
/// collider on. The player then walking into the trigger slides the door open by openOffset.
/// </summary>
public class DoorManager : MonoBehaviour
{
    public Collider collider;                               // Trigger in the doorway; off until the waves are over.
    public Transform door;                                  // The moving part; its own collider blocks the way while shut.
    public Vector3 openOffset = new Vector3(0f, 4f, 0f);    // Local offset of the open door from the shut one.
    public float openTime = 1f;
    public AudioSource _audioSource;
    public AudioClip openSound;
    public bool isOpen;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player") && !isOpen)
        {
            isOpen = true;
            StartCoroutine(OpenDoor());
        }
    }

    IEnumerator OpenDoor()
    {
        _audioSource.PlayOneShot(openSound);
        Vector3 closedPosition = door.localPosition;
        Vector3 openPosition = closedPosition + openOffset;
        float t = 0f;
        while (t < 1f)
        {
            t += Time.deltaTime / openTime;
            door.localPosition = Vector3.Lerp(closedPosition, openPosition, t);
            yield return null;
        }
        // Open for good, so the trigger has nothing left to do.
        collider.enabled = false;
    }
}
