using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One chat line. isTeamChat is "[TEAM] " for a team message, empty for all.
/// </summary>
public class ChatMessage
{
    public float timer;
    public string isTeamChat;
    public string senderName;
    public string text;
    public int senderTeamID;
}

/// <summary>
/// The match's chat, on the room controller. Chat and TeamChat pick who the next message goes to;
/// SendChat_NGUI sends it by RPC to everyone, and a team message is kept only by the sender's team.
/// The newest message comes first and each one goes after messageTime seconds.
/// </summary>
public class MultiplayerChat : Photon.MonoBehaviour
{
    public List<ChatMessage> messages = new List<ChatMessage>();
    public float messageTime = 10;
    public int maxMessages = 5;
    public bool teamChat;

    void Update()
    {
        for (int i = messages.Count - 1; i >= 0; i--)
        {
            messages[i].timer -= Time.deltaTime;
            if (messages[i].timer <= 0)
            {
                messages.RemoveAt(i);
                GameSettings.updateChatMessages = true;
            }
        }
    }

    public void Chat()
    {
        teamChat = false;
    }

    public void TeamChat()
    {
        teamChat = true;
    }

    public void SendChat_NGUI(string text)
    {
        if (string.IsNullOrEmpty(text) || text.Trim() == string.Empty)
        {
            return;
        }
        photonView.RPC("ChatMesajiAl", PhotonTargets.All, PhotonNetwork.player.NickName, text, teamChat, GameSettings.ourTeam);
        teamChat = false;
    }

    [PunRPC]
    void ChatMesajiAl(string senderName, string text, bool isTeam, int senderTeamID)
    {
        if (isTeam && senderTeamID != GameSettings.ourTeam)
        {
            return;
        }
        ChatMessage mesaj = new ChatMessage();
        mesaj.timer = messageTime;
        mesaj.isTeamChat = isTeam ? "[TEAM] " : string.Empty;
        mesaj.senderName = senderName;
        mesaj.text = text;
        mesaj.senderTeamID = senderTeamID;
        messages.Insert(0, mesaj);
        while (messages.Count > maxMessages)
        {
            messages.RemoveAt(messages.Count - 1);
        }
        GameSettings.updateChatMessages = true;
    }
}
