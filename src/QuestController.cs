using System.Collections;
using UnityEngine;

/// <summary>
/// The in-match view of QuestManager's three quests, read from the same saves: the type of slot i in
/// "QuestType" + i (0 kill, 1 double kill, 2 triple kill, 3 win, 4 headshot, 5 damage, as QuestManager
/// numbers them), its goal in "QuestGoal" + i, and its progress in that type's counter. The counters are
/// re-read every 0.5 s, so progress written during a match shows up.
/// </summary>
public class QuestController : MonoBehaviour
{
    public static QuestController instance;

    public string questTitle_0;
    public string questTitle_1;
    public string questTitle_2;

    public int goalInt0;
    public int goalInt1;
    public int goalInt2;

    public int currentInt0;
    public int currentInt1;
    public int currentInt2;

    int questType0;
    int questType1;
    int questType2;

    string[] sayacAnahtarlari = new string[] { "Kill", "killDouble_Count", "killTriple_Count", "win_Count", "headshot_Count", "damage_Count" };

    void Awake()
    {
        instance = this;
        QuestTypeReset();
    }

    void Start()
    {
        StartCoroutine(QuestSayacGuncelle());
    }

    IEnumerator QuestSayacGuncelle()
    {
        SayaclariOku();
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(QuestSayacGuncelle());
    }

    /// <summary>Reloads the three quests' types, goals and progress from the saves.</summary>
    public void QuestVeriReset()
    {
        questType0 = PlayerPrefs.GetInt("QuestType0", 0);
        questType1 = PlayerPrefs.GetInt("QuestType1", 0);
        questType2 = PlayerPrefs.GetInt("QuestType2", 0);

        goalInt0 = PlayerPrefs.GetInt("QuestGoal0", 0);
        goalInt1 = PlayerPrefs.GetInt("QuestGoal1", 0);
        goalInt2 = PlayerPrefs.GetInt("QuestGoal2", 0);

        SayaclariOku();
    }

    /// <summary>Reloads the quests and words their titles as the quest screen does.</summary>
    public void QuestTypeReset()
    {
        QuestVeriReset();
        questTitle_0 = QuestBaslik(questType0, goalInt0);
        questTitle_1 = QuestBaslik(questType1, goalInt1);
        questTitle_2 = QuestBaslik(questType2, goalInt2);
    }

    /// <summary>Counts a won match toward the win quest. QuestManager draws no "win at map" quest, so the
    /// map's build index is not counted separately.</summary>
    public void WinEkle(int mapIndex)
    {
        PlayerPrefs.SetInt("win_Count", PlayerPrefs.GetInt("win_Count", 0) + 1);
        SayaclariOku();
    }

    void SayaclariOku()
    {
        currentInt0 = PlayerPrefs.GetInt(sayacAnahtarlari[questType0], 0);
        currentInt1 = PlayerPrefs.GetInt(sayacAnahtarlari[questType1], 0);
        currentInt2 = PlayerPrefs.GetInt(sayacAnahtarlari[questType2], 0);
    }

    string QuestBaslik(int tip, int hedef)
    {
        switch (tip)
        {
            case 0:
                return "KILL " + hedef + " ENEMIES !";
            case 1:
                return hedef + " Double Kills !";
            case 2:
                return hedef + " Triple Kills !";
            case 3:
                return hedef + " WINS !";
            case 4:
                return hedef + " Headshot !";
            default:
                return "Deal " + hedef + " damage with any weapon !";
        }
    }
}
