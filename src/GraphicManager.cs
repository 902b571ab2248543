using UnityEngine;

/// <summary>
/// The graphics setting: one toggle per quality (low, medium, high). The chosen quality is saved as
/// "GraphicQuality" and applied as a share of the native resolution SplashScene saved
/// ("NativeResolutionX/Y") and a target frame rate. ToogleUpdate sets the toggles from the save and
/// applies it (the in-game settings screen calls it when it opens); a toggle switched on saves its
/// quality and applies it.
/// </summary>
public class GraphicManager : MonoBehaviour
{
    public static GraphicManager Instance;

    public UIToggle[] kaliteToggles;

    float[] cozunurlukOranlari = new float[] { 0.5f, 0.75f, 1f };
    int[] fpsDegerleri = new int[] { 30, 60, 60 };

    int kalite;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ToogleUpdate();
    }

    void Update()
    {
        for (int i = 0; i < kaliteToggles.Length; i++)
        {
            if (kaliteToggles[i].value && i != kalite)
            {
                kalite = i;
                PlayerPrefs.SetInt("GraphicQuality", kalite);
                KaliteUygula();
                break;
            }
        }
    }

    public void ToogleUpdate()
    {
        kalite = PlayerPrefs.GetInt("GraphicQuality", cozunurlukOranlari.Length - 1);
        for (int i = 0; i < kaliteToggles.Length; i++)
        {
            kaliteToggles[i].value = i == kalite;
        }
        KaliteUygula();
    }

    void KaliteUygula()
    {
        int nativeX = PlayerPrefs.GetInt("NativeResolutionX", Screen.currentResolution.width);
        int nativeY = PlayerPrefs.GetInt("NativeResolutionY", Screen.currentResolution.height);
        Screen.SetResolution((int)(nativeX * cozunurlukOranlari[kalite]), (int)(nativeY * cozunurlukOranlari[kalite]), true);
        Application.targetFrameRate = fpsDegerleri[kalite];
        Debug.Log("Graphic quality " + kalite + ": " + Screen.width + "x" + Screen.height + ", " + Application.targetFrameRate + " fps");
    }
}
