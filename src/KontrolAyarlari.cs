using UnityEngine;

/// <summary>
/// The control-settings screen (ConnectMenu.kontrolSettingEkrani): the six HUD buttons stand where
/// the HUD has them by default and the player drags them into place. Kaydet saves each place under
/// the keys NGUI_Control.KontrolLoad reads, marks the player registered ("Kayitli"), closes the
/// screen and shows the main screen.
/// </summary>
public class KontrolAyarlari : MonoBehaviour
{
    public ConnectMenu cm;
    public UISprite fireButton;
    public UISprite aimButton;
    public UISprite reloadButton;
    public UISprite weaponButton;
    public UISprite jumpButton;
    public UISprite healthButton;

    UISprite[] Butonlar()
    {
        return new UISprite[] { fireButton, aimButton, reloadButton, weaponButton, jumpButton, healthButton };
    }

    /// <summary>
    /// A drag of one button (0 fire, 1 aim, 2 reload, 3 weapon, 4 jump, 5 health) to x, y.
    /// </summary>
    public void Tasi(int buton, float x, float y)
    {
        Butonlar()[buton].transform.localPosition = new Vector3(x, y, 0);
    }

    public void Kaydet()
    {
        SoundController.Static.PlayClickSound();
        string[] anahtarlar = { "Fire", "Aim", "Reload", "Weapon", "jump", "Health" };
        UISprite[] butonlar = Butonlar();
        for (int i = 0; i < butonlar.Length; i++)
        {
            Vector3 yer = butonlar[i].transform.localPosition;
            PlayerPrefs.SetFloat(anahtarlar[i] + "X", yer.x);
            PlayerPrefs.SetFloat(anahtarlar[i] + "Y", yer.y);
            PlayerPrefs.SetFloat(anahtarlar[i] + "Z", yer.z);
        }
        PlayerPrefs.SetInt("Kayitli", 1);

        gameObject.SetActive(false);
        cm.girisEkrani.SetActive(true);
        cm.girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        cm.girisEkrani.GetComponent<TweenScale>().enabled = true;
        cm.gold_money_buttons.SetActive(true);
        cm.hangarPerde.SetActive(false);
    }
}
