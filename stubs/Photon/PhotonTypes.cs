// Stand-in for Photon PUN classic (v1 API): its plain data types. Hashtable (ExitGames.Client.Photon),
// the enums, ServerSettings, RoomOptions, TypedLobby, RoomInfo, Room, PhotonPlayer, PhotonMessageInfo
// and the PunRPC attribute. The in-process game server is in PhotonNetwork.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExitGames.Client.Photon
{
    /// <summary>Photon's Hashtable: a dictionary whose indexer gives null for a missing key.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        public Hashtable() { }
        public new object this[object key]
        {
            get => key != null && TryGetValue(key, out object value) ? value : null;
            set => base[key] = value;
        }
    }
}

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered }

public enum CloudRegionCode { eu, us, asia, jp, au, none }

public enum ConnectionState { Disconnected, Connecting, Connected, Disconnecting, InitializingApplication }

public enum DisconnectCause { ExceptionOnConnect }

public class ServerSettings
{
    public CloudRegionCode PreferredRegion = CloudRegionCode.eu;
}

[AttributeUsage(AttributeTargets.Method)]
public sealed class PunRPC : Attribute { }

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public class RoomOptions
{
    public bool IsVisible = true;
    public bool IsOpen = true;
    public byte MaxPlayers;
    public bool CleanupCacheOnLeave = true;
    public ExitGames.Client.Photon.Hashtable CustomRoomProperties;
    public string[] CustomRoomPropertiesForLobby = new string[0];
}

/// <summary>A room as the lobby lists it (GetRoomList hands out such snapshots).</summary>
public class RoomInfo
{
    protected string name;
    protected int maxPlayers;
    protected int playerCount;
    protected bool isOpen = true, isVisible = true;
    protected ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();

    public string Name => name;
    public virtual int PlayerCount => playerCount;
    public int MaxPlayers => maxPlayers;
    public ExitGames.Client.Photon.Hashtable CustomProperties => customProperties;

    internal RoomInfo() { }
    internal RoomInfo(Room room)
    {
        name = room.Name;
        maxPlayers = room.MaxPlayers;
        playerCount = room.Occupants;
        isOpen = room.IsOpen;
        isVisible = room.IsVisible;
        // The lobby sees only the properties the room lists for it.
        foreach (string key in room.lobbyKeys ?? new string[0])
            if (room.CustomProperties.ContainsKey(key)) customProperties[key] = room.CustomProperties[key];
    }

    public override string ToString() => "Room: '" + name + "' " + (isVisible ? "visible" : "hidden") + "," + (isOpen ? "open" : "closed") + " " + PlayerCount + "/" + maxPlayers;
}

/// <summary>The room the local player is in (or one the in-process server keeps).</summary>
public class Room : RoomInfo
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal string[] lobbyKeys;
    internal int masterId, nextActorId = 1, reportedPlayers;
    internal bool offline;

    /// <summary>Those in the room and those the lobby reports for it.</summary>
    internal int Occupants => PlayerCount + reportedPlayers;
    internal bool IsFull => MaxPlayers > 0 && Occupants >= MaxPlayers;

    internal Room(string roomName, RoomOptions options, bool offlineRoom)
    {
        options = options ?? new RoomOptions();
        name = roomName;
        offline = offlineRoom;
        maxPlayers = options.MaxPlayers;
        isOpen = options.IsOpen;
        isVisible = options.IsVisible;
        lobbyKeys = options.CustomRoomPropertiesForLobby;
        if (options.CustomRoomProperties != null)
            foreach (var pair in options.CustomRoomProperties) if (pair.Value != null) customProperties[pair.Key] = pair.Value;
    }

    public override int PlayerCount => players.Count;
    public new int MaxPlayers { get => maxPlayers; set => maxPlayers = Math.Max(0, Math.Min(255, value)); }
    public bool IsOpen { get => isOpen; set => isOpen = value; }
    public bool IsVisible { get => isVisible; set => isVisible = value; }

    /// <summary>Merges the given properties into the room's (a null value removes the key).</summary>
    public void SetCustomProperties(ExitGames.Client.Photon.Hashtable propertiesToSet, ExitGames.Client.Photon.Hashtable expectedValues = null, bool webForward = false)
    {
        // expectedValues is checked here at once against the local copy, and a mismatch drops the
        // change with no callback; in PUN the server makes that compare-and-swap check. webForward
        // is ignored, where PUN would ask the server to forward the change to web hooks.
        if (propertiesToSet == null || !PhotonPlayer.Matches(customProperties, expectedValues)) return;
        PhotonPlayer.Merge(customProperties, propertiesToSet);
        if (PhotonNetwork.room == this) PhotonNetwork.Later(1, () => UnityEngine.Engine.SendToAll("OnPhotonCustomRoomPropertiesChanged", propertiesToSet));
    }

    internal PhotonPlayer Find(int id) => players.FirstOrDefault(p => p.ID == id);
}

public class PhotonPlayer
{
    public int ID { get; internal set; }
    public string NickName = "";
    public ExitGames.Client.Photon.Hashtable CustomProperties { get; internal set; } = new ExitGames.Client.Photon.Hashtable();

    internal PhotonPlayer(int id, string nickName)
    {
        ID = id;
        NickName = nickName;
    }


    /// <summary>Merges the given properties into the player's (a null value removes the key).</summary>
    public void SetCustomProperties(ExitGames.Client.Photon.Hashtable propertiesToSet, ExitGames.Client.Photon.Hashtable expectedValues = null, bool webForward = false)
    {
        // As for the room, expectedValues is checked locally and webForward is ignored, unlike
        // PUN, where the server does the check and may forward the change; the callback goes out
        // only while this player is in the current room.
        if (propertiesToSet == null || !Matches(CustomProperties, expectedValues)) return;
        Merge(CustomProperties, propertiesToSet);
        if (PhotonNetwork.room != null && PhotonNetwork.room.players.Contains(this))
            PhotonNetwork.Later(1, () => UnityEngine.Engine.SendToAll("OnPhotonPlayerPropertiesChanged", new object[] { this, propertiesToSet }));
    }

    /// <summary>The player with the next higher ID in the room, wrapping round to the lowest.</summary>
    public PhotonPlayer GetNext()
    {
        Room room = PhotonNetwork.room;
        if (room == null) return null;
        List<PhotonPlayer> sorted = room.players.OrderBy(p => p.ID).ToList();
        return sorted.FirstOrDefault(p => p.ID > ID) ?? sorted.FirstOrDefault();
    }

    public override string ToString() => "#" + ID.ToString("00") + " '" + NickName + "'";

    internal static bool Matches(ExitGames.Client.Photon.Hashtable current, ExitGames.Client.Photon.Hashtable expected) =>
        expected == null || expected.All(pair => Equals(current[pair.Key], pair.Value));

    internal static void Merge(ExitGames.Client.Photon.Hashtable target, ExitGames.Client.Photon.Hashtable changes)
    {
        foreach (var pair in changes.ToList())
            if (pair.Value == null) target.Remove(pair.Key); else target[pair.Key] = pair.Value;
    }
}

public struct PhotonMessageInfo
{
    public readonly PhotonPlayer sender;
    public readonly PhotonView photonView;
    public readonly double timestamp;

    public PhotonMessageInfo(PhotonPlayer player, double timestamp, PhotonView view)
    {
        sender = player;
        this.timestamp = timestamp;
        photonView = view;
    }

    public override string ToString() => "[PhotonMessageInfo: Sender='" + sender + "' Senttime=" + timestamp + "]";
}
