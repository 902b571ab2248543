/*
 * Shows the player's name and saved match statistics on NGUI labels. Start uses the saved
 * "PlayerName" if one exists, otherwise a random "Player" name, and then calls StatGuncelle.
 * StatGuncelle reads each counter from PlayerPrefs, where a missing key shows 0, and sums wins,
 * losses and draws into a fight total. Other scripts can call it through Static to refresh the
 * labels.
 */
using System;
using Facebook.MiniJSON;
using Facebook.Unity;
using UnityEngine;
using I2.MiniGames;

public class StatisticManager : MonoBehaviour
{
public static StatisticManager Static;

    public UILabel playerNameUI;
    public UILabel playerNameUIStats;
    public UILabel killsCountLabel;
    public UILabel deathCountLabel;
    public UILabel headshotCountLabel;

    private string playerNamePrefsName = "PlayerName";

    string playerName = string.Empty;
    public UILabel doubleKillCountLabel;

    public UILabel tripleKillCountLabel;

    public UILabel quadroKillCountLabel;

    public UILabel pentaKillCountLabel;

    public UILabel winCountLabel;
    public UILabel loseCountLabel;
    public UILabel drawCountLabel;
    public UILabel fightCountLabel;

    void Awake()
    {
        Static = this;

    }

    void Start()
    {

        // The int Range excludes 99999, so the number is 11111 to 99998. This name isn't saved, so
        // a new one appears each run until the key exists.
        playerName = "Player " + UnityEngine.Random.Range(11111,99999).ToString();
        if (PlayerPrefs.HasKey(playerNamePrefsName))
            playerName = PlayerPrefs.GetString(playerNamePrefsName);


        playerNameUI.text = playerName;
        playerNameUIStats.text = playerName;
        StatGuncelle();

    }

    public void StatGuncelle()
    {
        // The keys are spelled differently, for example "DoubleKillStat" against
        // "TripleKill_Stat"; any writer has to use these exact strings.
        killsCountLabel.text = PlayerPrefs.GetInt("Kills_Stat", 0) + string.Empty;
        deathCountLabel.text = PlayerPrefs.GetInt("Deaths_Stat", 0) + string.Empty;
        doubleKillCountLabel.text = PlayerPrefs.GetInt("DoubleKillStat", 0) + string.Empty;

        tripleKillCountLabel.text = PlayerPrefs.GetInt("TripleKill_Stat", 0) + string.Empty;
        quadroKillCountLabel.text = PlayerPrefs.GetInt("QuadroKill_Stat", 0) + string.Empty;
        pentaKillCountLabel.text = PlayerPrefs.GetInt("PentaKill_Stat", 0) + string.Empty;

        headshotCountLabel.text = PlayerPrefs.GetInt("HeadShots_Stat", 0) + string.Empty;
        winCountLabel.text = PlayerPrefs.GetInt("Win_Stat",0)+string.Empty;
        loseCountLabel.text = PlayerPrefs.GetInt("Lose_Stat",0) + string.Empty;
        drawCountLabel.text = PlayerPrefs.GetInt("Draw_Stat",0)+string.Empty;
        // For example, 3 wins, 2 losses and 1 draw show 6 fights.
        fightCountLabel.text = string.Empty + (PlayerPrefs.GetInt("Win_Stat",0) + PlayerPrefs.GetInt("Lose_Stat",0) + PlayerPrefs.GetInt("Draw_Stat",0));

    }


   
}
