/*
 * Pool of prebuilt pickups, reachable through Instance, which Awake sets. Each box Drop method
 * activates the first inactive object in its array and moves it to the given position; if all are
 * active, nothing happens. The money bag and health kit are single objects and appear only when
 * UnityAds reports it is ready.
 */
using UnityEngine;

public class ProbsPoolManager : MonoBehaviour {

    static public ProbsPoolManager Instance = null;

    public GameObject[] ammoBoxs;
    public GameObject[] healtBoxs;
    public GameObject[] armorBoxs;
    public GameObject[] moneyBoxs;
    public GameObject moneyBags;
    public GameObject healthKit;


	// Use this for initialization
    void Awake() {
        Instance = this;
    }

	void Start () {
	
	}
	
    /// <summary>
    /// Activation comes before the move, and break stops after one box, so exactly one is used per
    /// call.
    /// </summary>
    public void DropHealthBox(Vector3 pos) {
        for (int i = 0; i < healtBoxs.Length; i++) {
            if (healtBoxs[i].activeInHierarchy == false) {
                healtBoxs[i].SetActive(true);
                healtBoxs[i].transform.position = pos;
                break;
            }
        }
    }

    public void DropArmorBox(Vector3 pos) {
        for (int i = 0; i < armorBoxs.Length; i++) {
            if (armorBoxs[i].activeInHierarchy == false) {
                armorBoxs[i].SetActive(true);
                armorBoxs[i].transform.position = pos;
                break;
            }
        }
    }

    public void DropAmmoBox(Vector3 pos) {
        for (int i = 0; i < ammoBoxs.Length; i++) {
            if (ammoBoxs[i].activeInHierarchy == false) {
                ammoBoxs[i].SetActive(true);
                ammoBoxs[i].transform.position = pos;
                break;
            }
        }

    }

    public void DropMoneyBox(Vector3 pos)
    {
        for (int i = 0; i < moneyBoxs.Length; i++)
        {
            if (moneyBoxs[i].activeInHierarchy == false)
            {
                moneyBoxs[i].SetActive(true);
                moneyBoxs[i].transform.position = pos;
                break;
            }
        }
    }

    public void DropMoneyBagVideo(Vector3 pos)
    {
        // If ads are not ready, no bag appears. If the bag is already active, it is just moved.
        if (UnityAds.Static.gostermeyeHazir == true)
        {
            moneyBags.SetActive(true);
            moneyBags.transform.position = pos;
        }
    }

    public void DropHealthKit(Vector3 pos)
    {
        if (UnityAds.Static.gostermeyeHazir == true)
        {
            healthKit.SetActive(true);
            healthKit.transform.position = pos;
        }
    }

}
