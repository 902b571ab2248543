/*
 * Trigger zone that reports its checkpointID to NGUI_Control when a Player enters; an end-game
 * point instead saves the ID in PlayerPrefs and finishes singleplayer.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {

    public int checkpointID;
    public bool endGamePoint;

    void OnTriggerEnter(Collider col) {
        if (col.CompareTag("Player"))
        {
            if (!endGamePoint)
            {
                NGUI_Control.Static.CheckpointAnswer(checkpointID);
            }
            else
            {
                PlayerPrefs.SetInt("Checkpoint", checkpointID);
                NGUI_Control.Static.SingleplayerFinish();

            }
        }
    }
}
