/*
 * Fills two UI Text fields with a game's name and score through AssignValues.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScoreItem : MonoBehaviour
{

    public Text txtName, txtScore;

	public GameScoreItem ()
    {
    }

    public void AssignValues(string gameName, string gameScore)
    {
        txtName.text = gameName;
        txtScore.text = gameScore;
    }
}
