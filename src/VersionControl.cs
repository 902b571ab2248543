/*
 * On start, downloads the app's store page, cuts out the published version text and shows
 * updatePopUp when it differs from the running build's version. UpdateGame plays a click sound and
 * opens the store page.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;


public class VersionControl : MonoBehaviour {
    public UILabel versionText;
    public GameObject updatePopUp;
    public GameObject girisEkrani;
    // Use this for initialization
    void Start () {
        StartCoroutine(VersionControl_Ienum());
    }

    

    IEnumerator VersionControl_Ienum()
    {
        string url = "https://play.google.com/store/apps/details?id=" + Application.identifier;
        WWW www = new WWW(url);
        yield return www;
        if (www.text.Contains("itemprop=\"softwareVersion\">"))
        {
            try
            {
                string sorgu = www.text;
                int baslangic = sorgu.IndexOf("itemprop=\"softwareVersion\">") + "itemprop=\"softwareVersion\">".Length;
                // The version is the text up to the first "</div>" after the marker; if none
                // follows, bitis is -1, Substring throws, and the catch below skips the popup.
                int bitis = sorgu.Substring(baslangic).IndexOf("</div>");
                sorgu = sorgu.Substring(baslangic, bitis);

                // Both sides lose their spaces and are lowercased before comparing, so "1.2 .0" on
                // the page matches a build version of "1.2.0".
                sorgu = sorgu.Replace(" ", string.Empty).ToLower();
                string version = Application.version.Replace(" ", string.Empty).ToLower();
                if (version == sorgu || version.Equals(sorgu))
                {
                   
                }
                else
                {
                    updatePopUp.SetActive(true);

                }
            }
            catch (Exception)
            { }


        }
    }

    public void UpdateGame()
    {
        SoundController.Static.PlayClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.evtenix.fps");
    }  
}
