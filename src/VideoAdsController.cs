/*
 * Keeps the ad-driven buttons in step with UnityAds.Static by re-checking every 0.3 s. The rent,
 * chance, chance-1 and case buttons open only when UnityAds reports gostermeyeHazir. While an ad
 * is loaded but its countdown is still running, they show the remaining seconds, and otherwise "No
 * Video". chanceButton2 depends only on having at least 50 gold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class VideoAdsController : MonoBehaviour
{
    [Header("-RENT-")]
    public UIButton rentButton;
    public UILabel rentInfoLabel;
    [Header("-CHANCE-")]
    public UIButton chanceButton;
    public UILabel chanceInfoLabel;
    public UIButton chanceButton1;
    public UILabel chanceInfoLabel1;
    public UIButton chanceButton2;
    public UILabel chanceInfoLabel2;
    public UIButton caseButton;
    public UILabel caseInfoLabel;

    [Header("-FREE COINS-")]

    float bekleme = 0;

   

    // Use this for initialization
    void Start () {
        rentInfoLabel.text = "No Video";
        chanceInfoLabel.text = "No Video";
        chanceInfoLabel1.text = "No Video";
        caseInfoLabel.text = "No Video";

        rentButton.isEnabled = false;
        chanceButton.isEnabled = false;
        chanceButton1.isEnabled = false;
        caseButton.isEnabled = false;

        // The coroutine's first pass runs inside this call up to its first yield, so the defaults
        // above are replaced at once; UnityAds.Static must already exist here.
        StartCoroutine(VideoControl());
    }

    IEnumerator VideoControl()
    {
        bekleme = UnityAds.Static.bekleme;

        if (CoinController.totalGold >= 50)
        {
            chanceButton2.isEnabled = true;
            chanceInfoLabel2.text = string.Empty;
        }
        else
        {
            chanceButton2.isEnabled = false;
            chanceInfoLabel2.text = "Not Enough Gold";
        }


        if (UnityAds.Static.gostermeyeHazir)
        {
            rentInfoLabel.text = string.Empty;
            chanceInfoLabel.text = string.Empty;
            chanceInfoLabel1.text = string.Empty;
            caseInfoLabel.text = string.Empty;

            rentButton.isEnabled = true;
            chanceButton.isEnabled = true;
            chanceButton1.isEnabled = true;
            caseButton.isEnabled = true;

        }else if (!UnityAds.Static.gostermeyeHazir && UnityAds.Static.reklamYuklendi) {

            rentButton.isEnabled = false;
            chanceButton.isEnabled = false;
            chanceButton1.isEnabled = false;
            caseButton.isEnabled = false;

            // The cast truncates toward zero, so a countdown of 4.7 shows "Wait 4 s.".
            rentInfoLabel.text = "Wait " + (int)bekleme + " s.";
            chanceInfoLabel.text = "Wait " + (int)bekleme + " s.";
            chanceInfoLabel1.text = "Wait " + (int)bekleme + " s.";
            caseInfoLabel.text ="Wait " + (int)bekleme + " s.";
        }
        else
        {
            rentButton.isEnabled = false;
            chanceButton.isEnabled = false;
            chanceButton1.isEnabled = false;
            caseButton.isEnabled = false;

            rentInfoLabel.text = "No Video";
            chanceInfoLabel.text = "No Video";
            chanceInfoLabel1.text = "No Video";
            caseInfoLabel.text = "No Video";
        }

        yield return new WaitForSeconds(0.3f);
        // Each pass starts a fresh copy of itself after the wait, so the check repeats for as long
        // as this object keeps running its coroutines.
        StartCoroutine(VideoControl());
    }
   
   
}
