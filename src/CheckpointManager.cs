/*
 * Tracks the current checkpoint through the PlayerPrefs key "Checkpoint", resolves it to a
 * Transform in checkpoints, and retires that checkpoint's trigger and first child. Awake publishes
 * the static Instance. Start resets the saved ID to 0 while "Tutor" is 0, then loads it. Reset and
 * StartCheckpoints each wait half a second. Reset then clears enemies and spawners, and
 * StartCheckpoints activates the spawner matching savedCheckPointID.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckpointManager : MonoBehaviour
{

    public static CheckpointManager Instance;
    public static int savedCheckPointID;
    public Transform[] checkpoints;
    public Transform lastCheckPoint;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {


        if (PlayerPrefs.GetInt("Tutor", 0) == 0)
        {
            PlayerPrefs.SetInt("Checkpoint", 0);

        }


        GetLastCheckPoint();
    }

    public void ApplyNewCheckPoint(int comingCheckpointID)
    { 
        PlayerPrefs.SetInt("Checkpoint", comingCheckpointID);
        GetLastCheckPoint();
    }

    void GetLastCheckPoint()
    {
        savedCheckPointID = PlayerPrefs.GetInt("Checkpoint", 0);
        // The saved ID indexes checkpoints directly, so it must be below the array length; an ID
        // of 2 picks the third Transform.
        lastCheckPoint = checkpoints[savedCheckPointID];

        if (checkpoints[savedCheckPointID].GetComponent<Collider>() != null)
        {
            checkpoints[savedCheckPointID].GetComponent<Collider>().enabled = false;
        }

        if (checkpoints[savedCheckPointID].childCount > 0)
        {
            Destroy(checkpoints[savedCheckPointID].GetChild(0).gameObject);
        }
    }

    public void Reset()
    {
        StartCoroutine(ResetWithDelay());
    }

    IEnumerator ResetWithDelay()
    {
        yield return new WaitForSeconds(0.5f);
        Enemy_Pooling.Instance.ResetEnemyPooling();
        MonsterSpawnerManager.instance.DeacticeAllSpawners();
    }

    public void StartCheckpoints()
    {
        StartCoroutine(StartWithDelay());
    }
    IEnumerator StartWithDelay()
    {
        yield return new WaitForSeconds(0.5f);
        MonsterSpawnerManager.instance.ActivateSpawner(savedCheckPointID);
    }
}
