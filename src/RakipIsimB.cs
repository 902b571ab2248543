using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The name tag of a ghost-mode bot. Spawner fills the team the player plays against (team A when
/// ghostTeamID is 0, team B otherwise): its names are red, the player's team mates green.
/// </summary>
public class RakipIsimB : MonoBehaviour
{
    public Text nameText;

    void Start()
    {
        IsimColor();
    }

    public void IsimColor()
    {
        bool takimA = System.Array.IndexOf(Spawner.Static.teamAplayersCurrent, gameObject) >= 0;
        bool rakip = takimA == (Spawner.Static.ghostTeamID == 0);
        nameText.color = rakip ? Color.red : Color.green;
    }
}
