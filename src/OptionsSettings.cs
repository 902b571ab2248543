using UnityEngine;

/// <summary>
/// The options window, drawn while ConnectMenu's current window is Options in the menu, or while the
/// room controller's showOptions is set in a match (each enables this component only then): sound
/// volume ("Ses", through SoundController) and look sensitivity ("sensitivity_value", read by the
/// match's settings), and Close back to the main window.
/// </summary>
public class OptionsSettings : MonoBehaviour
{
    [HideInInspector]
    public ConnectMenu cm;

    float ses;
    float hassasiyet;

    void OnEnable()
    {
        ses = PlayerPrefs.GetFloat("Ses", 1f);
        hassasiyet = PlayerPrefs.GetFloat("sensitivity_value", 1.5f);
    }

    void OnGUI()
    {
        float x = Screen.width / 2 - 150;
        float y = Screen.height / 2 - 110;
        GUI.Box(new Rect(x, y, 300, 220), "Options");

        GUI.Label(new Rect(x + 15, y + 40, 150, 25), "Sound : " + Mathf.RoundToInt(ses * 100) + "%");
        if (GUI.Button(new Rect(x + 180, y + 40, 50, 25), "Sound -"))
        {
            SesKaydet(ses - 0.1f);
        }
        if (GUI.Button(new Rect(x + 235, y + 40, 50, 25), "Sound +"))
        {
            SesKaydet(ses + 0.1f);
        }

        GUI.Label(new Rect(x + 15, y + 80, 150, 25), "Sensitivity : " + hassasiyet.ToString("0.0"));
        if (GUI.Button(new Rect(x + 180, y + 80, 50, 25), "Sensitivity -"))
        {
            HassasiyetKaydet(hassasiyet - 0.1f);
        }
        if (GUI.Button(new Rect(x + 235, y + 80, 50, 25), "Sensitivity +"))
        {
            HassasiyetKaydet(hassasiyet + 0.1f);
        }

        if (GUI.Button(new Rect(x + 100, y + 180, 100, 25), "Close"))
        {
            Close();
        }
    }

    /// <summary>
    /// Back to the menu's main window; in a match the room controller stops showing it.
    /// </summary>
    public void Close()
    {
        if (cm)
        {
            cm.currentWindow = ConnectMenu.CurrentWindow.Main;
        }
        else
        {
            RoomController.Static.showOptions = false;
        }
    }

    void SesKaydet(float yeniSes)
    {
        ses = Mathf.Clamp01(yeniSes);
        PlayerPrefs.SetFloat("Ses", ses);
        SoundController.Static.SesAyarlari(ses);
    }

    void HassasiyetKaydet(float yeniHassasiyet)
    {
        // The match's settings slider spans 0 to 3.
        hassasiyet = Mathf.Clamp(yeniHassasiyet, 0.1f, 3f);
        PlayerPrefs.SetFloat("sensitivity_value", hassasiyet);
    }
}
