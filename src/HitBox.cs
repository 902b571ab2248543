using UnityEngine;

/// <summary>
/// A body part's collider on a player (tagged "Body"): damageMultiplier 1 for the body, 2 for the
/// head. Hits are handed to the PlayerNetwork of the player it belongs to.
/// </summary>
public class HitBox : MonoBehaviour
{
    public int damageMultiplier = 1;
    private PlayerNetwork playerNetwork;
    private PlayerNetworkInfo playerNetworkInfo;

    void Awake()
    {
        playerNetwork = GetComponentInParent<PlayerNetwork>();
        playerNetworkInfo = GetComponentInParent<PlayerNetworkInfo>();
    }

    /// <summary>
    /// A bot's shot: message[0] is the damage, killerID the bot's playerID.
    /// </summary>
    public void DamageFromAI(float[] message, Vector3 point, int killerID)
    {
        playerNetwork.DamageAI(message, killerID);
        ParticleManager.Static.BloodParticle(point, -transform.forward);
    }

    /// <summary>
    /// Our player's shot: message[0] is the damage already multiplied for this part, message[1]
    /// the shooter's team. A team mate is not hurt, except in FFA. Returns whether it hurt.
    /// </summary>
    public bool DamageFromPlayer(float[] message, Vector3 point)
    {
        if (playerNetwork.photonView.isMine)
            return false;
        if (RoomController.Static.currentGameMode != "FFA" && (int)message[1] == playerNetworkInfo.teamID)
            return false;
        playerNetwork.DamagePlayer((int)message[0], PhotonNetwork.player.ID, damageMultiplier);
        return true;
    }
}
