using UnityEngine;

/// <summary>
/// The league search shown while a bot match is being set up (ConnectMenu.VS_Mode, Tutor): Searching
/// shows the searching panel with a label whose dots run, SearchingBitir shows the opponent as found,
/// Reset (CancelPlay) hides both.
/// </summary>
public class LigSistemi : MonoBehaviour
{
    public static LigSistemi Static;

    public GameObject aramaGO;
    public GameObject bulunduGO;
    public UILabel durumText;

    bool araniyor;
    float aramaSuresi;

    void Awake()
    {
        Static = this;
    }

    void Update()
    {
        if (araniyor)
        {
            aramaSuresi += Time.deltaTime;
            durumText.text = "SEARCHING" + new string('.', (int)(aramaSuresi * 2f) % 4);
        }
    }

    public void Searching()
    {
        araniyor = true;
        aramaSuresi = 0;
        aramaGO.SetActive(true);
        bulunduGO.SetActive(false);
        durumText.text = "SEARCHING";
    }

    public void SearchingBitir()
    {
        araniyor = false;
        aramaGO.SetActive(false);
        bulunduGO.SetActive(true);
        durumText.text = "OPPONENT FOUND !";
    }

    public void Reset()
    {
        araniyor = false;
        aramaGO.SetActive(false);
        bulunduGO.SetActive(false);
        durumText.text = string.Empty;
    }
}
