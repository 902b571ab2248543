/*
 * Holds scene transforms for a camera, buy spots, ladders and two spawn point sets, reachable
 * through Static, which is set in Awake.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour {
    public static SpawnManager Static;

    public Transform WelcomeCamera;

    public Transform[] BuySpots;

    public Transform[] Ladders;

    public Transform[] SpawnPointsA;


    public Transform[] SpawnPointsB;

    public GameObject canvas;

    void Awake() {
        Static = this;
    }

    void Start() {

    }

    void Update() {


    }
}
