/*
 * Runs the single-player menu: on start it unlocks the map toggles up to the last map reached
 * (SingleMapLast), reopens the single-player screen when FromSingle is 1, and shows odulAlEkrani
 * when OyunBitti is 1 and OyunAldi is not. StartSinglePlayer saves the selected toggle's index as
 * SingleMap and starts SingleBaslat, which goes offline in Photon and creates a room whose MapName
 * is "Single" plus that index, while Loading fills the bar. MapToggleDuzenle runs before
 * OdulKontrol because it is what sets OyunBitti.
 */
using System.Collections;
using UnityEngine;

public class SinglePlayer : Photon.MonoBehaviour {
    public UIToggle[] singleMaps
		;
    private AsyncOperation ao;
    public GameObject loadingBarGO;
    public UILabel loadingText;
    public UISlider loadingBarUISlider;
    public GameObject singlePlayerEkrani;
    public GameObject girisEkrani;
    public GameObject levelSelectPanel;
    float loadingFloat;

    int lastMap;
    bool singleMapAc;

    bool oyunBitti;
    bool odulAldi;
    public GameObject odulAlEkrani;
    public int gunIndex;

    private void Start()
    {
        MapToggleDuzenle();

        singleMapAc = PlayerPrefs.GetInt("FromSingle", 0) == 1 ? true : false;

        if (singleMapAc)
        {
            singlePlayerEkrani.SetActive(true);
            girisEkrani.SetActive(false);
        }

        OdulKontrol();
    }

    void MapToggleDuzenle()
    {
        lastMap = PlayerPrefs.GetInt("SingleMapLast", 0);
        // A saved index at or past the end means every map is done. With five toggles and a saved
        // 5, OyunBitti is set and lastMap becomes 4.
        if (lastMap >= singleMaps.Length)
        {
            PlayerPrefs.SetInt("OyunBitti", 1);
            lastMap = singleMaps.Length - 1;
        }

        singleMaps[lastMap].value = true;
        Debug.Log("lastMap : " + lastMap);

        for (int i = 0; i < singleMaps.Length; i++)
        {
            singleMaps[i].enabled = false;
        }

        // Only toggles 0 through lastMap stay enabled, so with lastMap 2 the first three can be
        // picked.
        for (int i = 0; i < lastMap + 1; i++)
        {
            singleMaps[i].enabled = true;
        }
    }

    public void SinglePlayerEkraniAc()
    {
        SoundController.Static.PlayClickSound();
        girisEkrani.SetActive(false);
        singlePlayerEkrani.SetActive(true);
    }

    public void Back()
    {
        SoundController.Static.PlayClickSound();
        singlePlayerEkrani.SetActive(false);
        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;
    }

    public void StartSinglePlayer()
    {
        // If several toggles are on, the highest index is saved last and wins. If none is on,
        // SingleMap keeps its earlier value, or lastMap when it was never saved.
        for (int i = 0; i < singleMaps.Length; i++)
        {
            if (singleMaps[i].value)
            {
                PlayerPrefs.SetInt("SingleMap", i);
            }
        }
        StartCoroutine(SingleBaslat(PlayerPrefs.GetInt("SingleMap", lastMap)));
    }

    IEnumerator SingleBaslat(int lastMap)
    {
        // Photon's offlineMode can only be switched on while disconnected, so an open connection
        // is closed first and the end of the frame is awaited.
        if (PhotonNetwork.connected) {
            Debug.Log("Server a bagli");
            PhotonNetwork.Disconnect();
        }

        yield return new WaitForEndOfFrame();

        levelSelectPanel.SetActive(false);
        loadingBarGO.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        PlayerPrefs.SetInt("ghostMode", 0);
        PlayerPrefs.SetInt("SingleMode", 1);
        SoundController.Static.PlayClickSound();
        PhotonNetwork.offlineMode = true;

        yield return new WaitForSeconds(0.3f);
        ExitGames.Client.Photon.Hashtable roomProperties = new ExitGames.Client.Photon.Hashtable();
        roomProperties["MapName"] = "Single" + lastMap;
        roomProperties["GameMode"] = "Offline";
        roomProperties["RoundDuration"] = 60000.0F;

        RoomOptions roomOptions = new RoomOptions();
        roomOptions.CleanupCacheOnLeave = true;
        roomOptions.IsOpen = true;
        roomOptions.IsVisible = true;
        roomOptions.CustomRoomProperties = roomProperties;

        string odaAdi = "Oda" + Random.Range(0, 1000000);

        yield return new WaitForEndOfFrame();
        PhotonNetwork.CreateRoom(odaAdi, roomOptions, TypedLobby.Default);
        
        StartCoroutine(Loading());
    }

    IEnumerator Loading()
    {
        loadingFloat = 0;
        // The bar moves one step every 0.1 seconds for 101 steps, about ten seconds, and the last
        // step shows 101. It follows time only, not any load progress.
        while (!(loadingFloat > 100))
        {
            loadingFloat += 1;
            loadingBarUISlider.value = loadingFloat / 100;
            loadingText.text = "%" + loadingFloat;
            yield return new WaitForSeconds(0.1f);
        }
        yield return null;
    }

    void OdulKontrol()
    {
        oyunBitti = PlayerPrefs.GetInt("OyunBitti", 0) == 1 ? true : false;
        odulAldi = PlayerPrefs.GetInt("OyunAldi", 0) == 1 ? true : false;
        if (oyunBitti && !odulAldi)
        {
            odulAlEkrani.SetActive(true);
            singlePlayerEkrani.SetActive(false);
            girisEkrani.SetActive(false);
        }
    }

    public void OduluAl()
    {
        SoundController.Static.PlayClickSound();
        odulAlEkrani.SetActive(false);
        singlePlayerEkrani.SetActive(true);

        // Setting OyunAldi stops OdulKontrol from showing the reward screen again. The SilahAlindi
        // flag is keyed by the gunIndex set in the inspector.
        PlayerPrefs.SetInt("OyunAldi", 1);
        PlayerPrefs.SetInt("SilahAlindi" + gunIndex, 1);
    }
    
}
