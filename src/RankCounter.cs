using UnityEngine;

/// <summary>
/// Works out the ranked level from the rank saves NGUI_Control keeps ("RankType" 0..25, "RankStar"):
/// ranks 0-2 are level 0, 3-6 level 1, 7-10 level 2, 11-15 level 3, 16-20 level 4, 21-25 level 5,
/// needing 3, 4, 4, 5, 5 and 5 stars. Saves the level as "RankLevel" and shows its icon and the stars.
/// </summary>
public class RankCounter : MonoBehaviour
{
    public static RankCounter instance;

    public GameObject[] rankIconlari;
    public UILabel rankYildizText;

    int[] seviyeSinirlari = new int[] { 3, 7, 11, 16, 21, 26 };
    int[] istenenYildizlar = new int[] { 3, 4, 4, 5, 5, 5 };

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        RankLevelHesapla();
    }

    public void RankLevelHesapla()
    {
        int rankType = PlayerPrefs.GetInt("RankType", 0);
        int rankStar = PlayerPrefs.GetInt("RankStar", 0);

        int rankLevel = 0;
        while (rankLevel < seviyeSinirlari.Length - 1 && rankType >= seviyeSinirlari[rankLevel])
        {
            rankLevel++;
        }
        PlayerPrefs.SetInt("RankLevel", rankLevel);

        for (int i = 0; i < rankIconlari.Length; i++)
        {
            rankIconlari[i].SetActive(i == rankLevel);
        }
        rankYildizText.text = rankStar + "/" + istenenYildizlar[rankLevel];
    }
}
