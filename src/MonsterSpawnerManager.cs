using UnityEngine;
using DranoVel;

/// <summary>
/// The level's wave spawners. spawners[i] is the spawner of the area that starts at checkpoint i;
/// every spawner, including those a spawner switches on through nextToActive, sits under this
/// object so that a reset reaches it. All spawners start inactive in the scene.
/// </summary>
public class MonsterSpawnerManager : MonoBehaviour
{
    public static MonsterSpawnerManager instance;
    public GameObject[] spawners;
    private SpawnerProximity[] allSpawners;

    void Awake()
    {
        instance = this;
        allSpawners = GetComponentsInChildren<SpawnerProximity>(true);
    }

    /// <summary>
    /// The areas from the checkpoint on: after a reset switched every spawner off, the player plays
    /// on from his checkpoint to the end. Enabling a SpawnerProximity starts it fresh: it waits for
    /// the player and runs all its waves.
    /// </summary>
    public void ActivateSpawner(int checkpointID)
    {
        for (int i = checkpointID; i < spawners.Length; i++)
        {
            if (spawners[i] != null)
                spawners[i].SetActive(true);
        }
    }

    /// <summary>
    /// Switching a spawner off stops its waves where they are.
    /// </summary>
    public void DeacticeAllSpawners()
    {
        for (int i = 0; i < allSpawners.Length; i++)
        {
            allSpawners[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < spawners.Length; i++)
        {
            if (spawners[i] != null)
                spawners[i].SetActive(false);
        }
    }
}
