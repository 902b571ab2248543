using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps the player's cash ("TotalCoin") and gold ("TotalGold") saves. Every change is saved at once,
/// copied to SilahSecim.totalCoin (SpinReward adds to that copy) and shown on the menu's labels, which
/// are also refreshed every 0.1 s so that writes made elsewhere show up.
/// </summary>
public class CoinController : MonoBehaviour
{
    public static CoinController Static;

    public static int totalGold;

    public UILabel coinText;
    public UILabel goldText;

    void Awake()
    {
        Static = this;
        totalGold = PlayerPrefs.GetInt("TotalGold", 0);
    }

    void Start()
    {
        StartCoroutine(TextGuncelle());
    }

    IEnumerator TextGuncelle()
    {
        TextYaz();
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(TextGuncelle());
    }

    void TextYaz()
    {
        totalGold = PlayerPrefs.GetInt("TotalGold", 0);
        coinText.text = "" + PlayerPrefs.GetInt("TotalCoin", 0);
        goldText.text = "" + totalGold;
    }

    public void AddCoin(int miktar)
    {
        CoinKaydet(PlayerPrefs.GetInt("TotalCoin", 0) + miktar);
    }

    public void DecreaseCoin(int miktar)
    {
        CoinKaydet(PlayerPrefs.GetInt("TotalCoin", 0) - miktar);
    }

    public void AddGold(int miktar)
    {
        GoldKaydet(PlayerPrefs.GetInt("TotalGold", 0) + miktar);
    }

    public void DecreaseGold(int miktar)
    {
        GoldKaydet(PlayerPrefs.GetInt("TotalGold", 0) - miktar);
    }

    void CoinKaydet(int yeniCoin)
    {
        PlayerPrefs.SetInt("TotalCoin", yeniCoin);
        SilahSecim.totalCoin = yeniCoin;
        if (SilahSecim.Static != null)
        {
            SilahSecim.Static.SpinUpdate();
        }
        TextYaz();
    }

    void GoldKaydet(int yeniGold)
    {
        PlayerPrefs.SetInt("TotalGold", yeniGold);
        TextYaz();
    }
}
