using UnityEngine;
using UnityEngine.UI;
using DranoVel;

/// <summary>
/// The name tag of a ghost-mode bot. Spawner fills the team the player plays against (team A when
/// ghostTeamID is 0, team B otherwise): its names are red, the player's team mates green.
/// A rival ghost bot that dies counts as a ghost death (the player's side scores, as the scoreboard
/// shows ghostDeath); a dead ghost leaves its Spawner slot once Enemy_Health has put it away, so that
/// Spawner.OleniYarat spawns it again.
/// </summary>
public class RakipIsimB : MonoBehaviour
{
    public Text nameText;
    private Enemy_Master enemyMaster;

    void OnEnable()
    {
        enemyMaster = GetComponent<Enemy_Master>();
        enemyMaster.EventEnemyDie += Oldu;
    }

    void OnDisable()
    {
        enemyMaster.EventEnemyDie -= Oldu;
    }

    void Start()
    {
        IsimColor();
    }

    public void IsimColor()
    {
        nameText.color = Rakip() ? Color.red : Color.green;
    }

    bool Rakip()
    {
        bool takimA = System.Array.IndexOf(Spawner.Static.teamAplayersCurrent, gameObject) >= 0;
        return takimA == (Spawner.Static.ghostTeamID == 0);
    }

    void Oldu()
    {
        if (Rakip())
        {
            Spawner.Static.ghostDeath++;
        }
        Destroy(gameObject, 5f);
    }
}
