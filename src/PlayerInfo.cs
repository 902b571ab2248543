using UnityEngine;

/// <summary>
/// One row of a scoreboard table: the player's name, kills, deaths and flag (the flag sprite is
/// named by its country id).
/// </summary>
public class PlayerInfo : MonoBehaviour
{
    public new UILabel name;
    public UILabel kill;
    public UILabel deaths;
    public UISprite flag;
}
