using UnityEngine;

/// <summary>
/// Our kills of the round, on "UI Root": kills, double to penta kills and headshots. The reward
/// table (NGUI_Control.RewardTabloHazirla) pays them and resets them.
/// </summary>
public class RewardSystem : MonoBehaviour
{
    public static RewardSystem Static = null;

    public int killSayisi;
    public int doubleSayisi;
    public int tripleSayisi;
    public int quadroSayisi;
    public int pentaSayisi;
    public int headshotSayisi;

    void Awake()
    {
        Static = this;
    }

    public void RewardResetle()
    {
        killSayisi = 0;
        doubleSayisi = 0;
        tripleSayisi = 0;
        quadroSayisi = 0;
        pentaSayisi = 0;
        headshotSayisi = 0;
    }
}
