// Stand-in for Photon PUN classic (v1 API): PhotonNetwork, backed by an in-process game server.
// Connecting takes a few frames; rooms live in this process (PHOTON_OPEN_ROOMS lists rooms that
// already exist, empty); the local player is the only client, and master client of the room it is in.
// Callbacks go to every MonoBehaviour (Engine.SendToAll), driven by a hidden "PhotonMono" object.
// Settings: PHOTON_UNREACHABLE=1 (the server cannot be reached), PHOTON_OPEN_ROOMS, PHOTON_PING.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public static class PhotonNetwork
{
    /// <summary>Frames from ConnectUsingSettings to connected (or to the failure).</summary>
    const int ConnectFrames = 3;

    static List<Room> serverRooms;
    /// <summary>Runs the server's replies and callbacks when they are due.</summary>
    static FrameQueue handler;
    static ConnectionState state;
    static bool offline, lobby, joining;
    static int viewCounter;

    public static ServerSettings PhotonServerSettings;
    /// <summary>
    /// Nothing here reads this flag, so callbacks keep running while it is false; in Photon, false
    /// holds incoming messages back until it is set true again.
    /// </summary>
    public static bool isMessageQueueRunning;
    public static float BackgroundTimeout;
    public static PhotonPlayer player { get; private set; }
    public static Room room { get; private set; }

    static PhotonNetwork() { Reset(); }

    /// <summary>Forgets every room, player property, pending reply and connection: a fresh start.</summary>
    public static void Reset()
    {
        joining = false;
        serverRooms = null;
        if (handler != null) UnityEngine.Object.DestroyImmediate(handler.gameObject);
        handler = null;
        state = ConnectionState.Disconnected;
        offline = lobby = false;
        room = null;
        viewCounter = 0;
        player = new PhotonPlayer(-1, "");
        PhotonServerSettings = new ServerSettings();
        isMessageQueueRunning = true;
        BackgroundTimeout = 60f;
    }

    // ---- state ---------------------------------------------------------------------------------

    public static ConnectionState connectionState => offline ? ConnectionState.Connected : state;
    public static bool connected => offline || state == ConnectionState.Connected;
    public static bool isMasterClient => offline || (room != null && room.masterId == player.ID);
    public static PhotonPlayer masterClient => offline && room == null ? player : room?.Find(room.masterId);
    public static PhotonPlayer[] playerList => room != null ? room.players.OrderBy(p => p.ID).ToArray() : new[] { player };
    public static string playerName { get => player.NickName; set => player.NickName = value ?? ""; }
    /// <summary>The server's time in seconds.</summary>
    public static double time => Time.unscaledTime;
    public static CloudRegionCode CloudRegion => state == ConnectionState.Connected ? PhotonServerSettings.PreferredRegion : CloudRegionCode.none;
    public static int countOfPlayersInRooms => Rooms.Sum(r => r.Occupants);
    public static int countOfPlayers => countOfPlayersInRooms + (state == ConnectionState.Connected && room == null ? 1 : 0);

    /// <summary>The round trip time in ms while connected, from PHOTON_PING (default 50).</summary>
    public static int GetPing() =>
        state != ConnectionState.Connected ? 0 : int.TryParse(Environment.GetEnvironmentVariable("PHOTON_PING"), out int ping) && ping >= 0 ? ping : 50;

    public static bool offlineMode
    {
        get => offline;
        set
        {
            if (value == offline) return;
            if (value && state == ConnectionState.Connected) { Debug.LogError("Can't start OFFLINE mode while connected!"); return; }
            DropReplies();
            offline = value;
            room = null;
            player.ID = -1;
            state = ConnectionState.Disconnected;
            Later(0, () => Engine.SendToAll(value ? "OnConnectedToMaster" : "OnDisconnectedFromPhoton"));
        }
    }

    // ---- connection ----------------------------------------------------------------------------

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (offline)
        {
            Debug.LogWarning("ConnectUsingSettings() disabled the offline mode. No longer offline.");
            offlineMode = false;
        }
        if (state != ConnectionState.Disconnected)
        {
            Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'. Current state: " + state);
            return false;
        }
        state = ConnectionState.Connecting;
        Later(ConnectFrames, () =>
        {
            if (Environment.GetEnvironmentVariable("PHOTON_UNREACHABLE") == "1")
            {
                state = ConnectionState.Disconnected;
                Debug.LogWarning("Connect() failed: the server cannot be reached (PHOTON_UNREACHABLE=1)");
                Engine.SendToAll("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
                Engine.SendToAll("OnDisconnectedFromPhoton");
                return;
            }
            // All four callbacks always follow here, and gameVersion is ignored; in Photon,
            // OnConnectedToMaster comes only when autoJoinLobby is false and OnJoinedLobby only
            // when it is true, and clients with different game versions do not see each other's
            // rooms.
            state = ConnectionState.Connected;
            lobby = true;
            Engine.SendToAll("OnConnectedToPhoton");
            Engine.SendToAll("OnConnectedToMaster");
            Engine.SendToAll("OnJoinedLobby");
            Engine.SendToAll("OnReceivedRoomListUpdate");
        });
        return true;
    }

    public static void Disconnect()
    {
        if (offline) { offlineMode = false; return; }
        if (state == ConnectionState.Disconnected) return;
        bool wasInRoom = room != null;
        if (wasInRoom) LeaveServerRoom();
        DropReplies();
        state = ConnectionState.Disconnected;
        lobby = false;
        Later(0, () =>
        {
            if (wasInRoom) Engine.SendToAll("OnLeftRoom");
            Engine.SendToAll("OnDisconnectedFromPhoton");
        });
    }

    // ---- rooms ---------------------------------------------------------------------------------

    /// <summary>The open, visible rooms that are not full, as the lobby lists them.</summary>
    public static RoomInfo[] GetRoomList()
    {
        if (offline || state != ConnectionState.Connected) return new RoomInfo[0];
        return Rooms.Where(r => r != room && r.IsVisible && r.IsOpen && !r.IsFull)
            .Select(r => new RoomInfo(r)).ToArray();
    }

    /// <summary>
    /// typedLobby is ignored here, as in JoinOrCreateRoom: every room lands in the one list
    /// GetRoomList reads, where Photon would place it in the named lobby.
    /// </summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!ReadyFor("CreateRoom")) return false;
        if (offline) { EnterOfflineRoom(roomName, roomOptions); return true; }
        if (string.IsNullOrEmpty(roomName)) roomName = Guid.NewGuid().ToString();
        if (FindServerRoom(roomName) != null)
        {
            Queue(() => CreateFailed(32766, "A game with the specified id already exist."));
            return true;
        }
        Queue(() => Enter(AddServerRoom(roomName, roomOptions), true));
        return true;
    }

    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!ReadyFor("JoinOrCreateRoom")) return false;
        if (offline) { EnterOfflineRoom(roomName, roomOptions); return true; }
        if (string.IsNullOrEmpty(roomName)) { Debug.LogError("JoinOrCreateRoom failed. A roomname is required. If you don't know one, how will you join?"); return false; }
        Room existing = FindServerRoom(roomName);
        if (existing != null) return JoinRoom(roomName);
        Queue(() => Enter(AddServerRoom(roomName, roomOptions), true));
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!ReadyFor("JoinRoom")) return false;
        if (offline) { EnterOfflineRoom(roomName, null); return true; }
        if (string.IsNullOrEmpty(roomName)) { Debug.LogError("JoinRoom failed. A roomname is required. If you don't know one, how will you join?"); return false; }
        Queue(() =>
        {
            Room target = FindServerRoom(roomName);
            if (target == null) JoinFailed(32758, "Game does not exist");
            else if (!target.IsOpen) JoinFailed(32764, "Game closed");
            else if (target.IsFull) JoinFailed(32765, "Game full");
            else Enter(target, false);
        });
        return true;
    }

    /// <summary>
    /// becomeInactive is ignored here; in Photon it only matters when the room keeps leaving
    /// players for a while (PlayerTtl above zero).
    /// </summary>
    public static bool LeaveRoom(bool becomeInactive = true)
    {
        if (room == null)
        {
            Debug.LogWarning("PhotonNetwork.LeaveRoom() failed to leave a room. Not in a room.");
            return false;
        }
        if (room.offline) room = null; else LeaveServerRoom();
        player.ID = -1;
        // The client is back in the lobby at once, with no OnConnectedToMaster or OnJoinedLobby
        // call, whereas Photon first returns to the master server and reports that before it takes
        // room operations again.
        lobby = !offline;
        Later(1, () => Engine.SendToAll("OnLeftRoom"));
        return true;
    }

    public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
    {
        if (room == null || !isMasterClient || masterClientPlayer == null || !room.players.Contains(masterClientPlayer)) return false;
        if (room.masterId == masterClientPlayer.ID) return true;
        room.masterId = masterClientPlayer.ID;
        Later(1, () => Engine.SendToAll("OnMasterClientSwitched", masterClientPlayer));
        return true;
    }

    static bool ReadyFor(string operation)
    {
        if (room != null) { Debug.LogError(operation + " failed. Client is already in a room: " + room.Name); return false; }
        if (joining) { Debug.LogError(operation + " failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedRoom or OnPhotonJoinRoomFailed."); return false; }
        if (offline || (state == ConnectionState.Connected && lobby)) return true;
        Debug.LogError(operation + " failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster.");
        return false;
    }

    /// <summary>Sends a room operation: the server answers on the next frame; until then the client
    /// is joining and takes no other room operation.</summary>
    static void Queue(Action answer)
    {
        joining = true;
        Later(1, () => { joining = false; answer(); });
    }

    static void EnterOfflineRoom(string roomName, RoomOptions roomOptions) =>
        Queue(() => Enter(new Room(string.IsNullOrEmpty(roomName) ? "offline room" : roomName, roomOptions, true), true));

    static void Enter(Room target, bool created)
    {
        if (room != null) return;
        player.ID = target.nextActorId++;
        target.players.Add(player);
        // Joining also makes us master client, even of a room the lobby listed with players, since
        // none of them is present; in Photon the room's existing master would keep that role.
        target.masterId = player.ID;
        room = target;
        lobby = false;
        if (created) Engine.SendToAll("OnCreatedRoom");
        Engine.SendToAll("OnJoinedRoom");
    }

    /// <summary>Leaves the server's room: it stays on the server, and our networked objects go.</summary>
    static void LeaveServerRoom()
    {
        room.players.Remove(player);
        room = null;
        foreach (GameObject go in Engine.Objects())
            if (go.GetComponents<PhotonView>().Any(v => v.instantiated)) UnityEngine.Object.Destroy(go);
    }

    static void CreateFailed(short code, string message)
    {
        object[] codeAndMsg = { code, message };
        Engine.SendToAll("OnPhotonCreateRoomFailed", codeAndMsg);
        Engine.SendToAll("OnPhotonCreateGameFailed", codeAndMsg);
    }

    static void JoinFailed(short code, string message) => Engine.SendToAll("OnPhotonJoinRoomFailed", new object[] { code, message });

    static Room AddServerRoom(string roomName, RoomOptions roomOptions)
    {
        var created = new Room(roomName, roomOptions, false);
        Rooms.Add(created);
        return created;
    }

    static Room FindServerRoom(string roomName) => Rooms.FirstOrDefault(r => r.Name == roomName);

    internal static PhotonPlayer FindPlayer(int id) =>
        room != null ? room.Find(id) : id == player.ID && id > 0 ? player : null;

    /// <summary>The server's rooms; on first use, those PHOTON_OPEN_ROOMS lists:
    /// "name|map|mode|players/max[|roundSeconds[|killLimit]]" entries joined by ';'. The players
    /// figure is what the lobby reports for the room; none of them is met inside.</summary>
    static List<Room> Rooms
    {
        get
        {
            if (serverRooms != null) return serverRooms;
            serverRooms = new List<Room>();
            string setting = Environment.GetEnvironmentVariable("PHOTON_OPEN_ROOMS") ?? "";
            foreach (string entry in setting.Split(';').Select(e => e.Trim()).Where(e => e.Length > 0))
            {
                string[] f = entry.Split('|').Select(x => x.Trim()).ToArray();
                string[] counts = f.Length > 3 ? f[3].Split('/') : new string[0];
                if (f.Length < 4 || counts.Length != 2 || !int.TryParse(counts[0], out int players) || !int.TryParse(counts[1], out int max))
                {
                    Debug.LogWarning("PHOTON_OPEN_ROOMS: skipped '" + entry + "' (name|map|mode|players/max[|roundSeconds[|killLimit]])");
                    continue;
                }
                var props = new Hashtable { { "MapName", f[1] }, { "GameMode", f[2] } };
                props["RoundDuration"] = f.Length > 4 && float.TryParse(f[4], NumberStyles.Float, CultureInfo.InvariantCulture, out float round) ? round : 240f;
                if (f.Length > 5 && int.TryParse(f[5], out int killLimit) && killLimit > 0) props["KillLimit"] = killLimit;
                var options = new RoomOptions { MaxPlayers = (byte)Math.Max(0, Math.Min(255, max)), CustomRoomProperties = props, CustomRoomPropertiesForLobby = props.Keys.Cast<string>().ToArray() };
                serverRooms.Add(new Room(f[0], options, false) { reportedPlayers = Math.Max(0, players) });
            }
            return serverRooms;
        }
    }

    // ---- networked objects ---------------------------------------------------------------------

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data = null) =>
        Spawn(prefabName, position, rotation, data, false);

    /// <summary>
    /// The group argument is dropped in both Instantiate and InstantiateSceneObject; in Photon it
    /// is the interest group that the object's updates go to.
    /// </summary>
    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data) =>
        Spawn(prefabName, position, rotation, data, true);

    static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, object[] data, bool sceneObject)
    {
        string call = sceneObject ? "InstantiateSceneObject" : "Instantiate";
        if (room == null) { Debug.LogError("Failed to " + call + " prefab: " + prefabName + ". Client should be in a room. Current connectionState: " + connectionState); return null; }
        if (sceneObject && !isMasterClient) { Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client is not the MasterClient in this room."); return null; }
        GameObject prefab = Engine.Prefab(prefabName);
        if (prefab == null) { Debug.LogError("Failed to " + call + " prefab: " + prefabName + ". Verify the Prefab is in a Resources folder (and not in a subfolder)"); return null; }
        PhotonView[] views = prefab.GetComponentsInChildren<PhotonView>(true);
        if (views.Length == 0) { Debug.LogError("Failed to " + call + " prefab:" + prefabName + ". Prefab must have a PhotonView component."); return null; }

        // The copy's views get their ids, owner and data before its Awake.
        int ownerId = sceneObject ? 0 : player.ID;
        var used = new HashSet<int>(Engine.Objects().SelectMany(g => g.GetComponents<PhotonView>()).Select(v => v.viewID));
        GameObject clone;
        Engine.suspendAwake++;
        try
        {
            clone = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
            foreach (PhotonView v in clone.GetComponentsInChildren<PhotonView>(true))
            {
                int id;
                do id = ownerId * 1000 + 1 + viewCounter++ % 999; while (used.Contains(id));
                used.Add(id);
                v.viewID = id;
                v.ownerId = ownerId;
                v.instantiationData = data;
                v.instantiated = true;
            }
        }
        finally { Engine.suspendAwake--; }
        Engine.Awaken(new List<GameObject>());
        clone.SendMessage("OnPhotonInstantiate", new PhotonMessageInfo(player, time, clone.GetComponent<PhotonView>()), SendMessageOptions.DontRequireReceiver);
        return clone;
    }

    /// <summary>Removes a networked object: ours, or any when we are the master client.</summary>
    public static void Destroy(GameObject targetGo)
    {
        if (targetGo == null) return;
        PhotonView view = targetGo.GetComponent<PhotonView>();
        if (view == null) { Debug.LogError("Failed to 'network-remove' GameObject because has no PhotonView components: " + targetGo); return; }
        if (room != null && !view.isMine && !isMasterClient)
        {
            Debug.LogError("Failed to 'network-remove' GameObject. Client is neither owner nor masterClient taking over for owner who left: " + view);
            return;
        }
        UnityEngine.Object.Destroy(targetGo);
    }

    // ---- the server's replies --------------------------------------------------------------------

    /// <summary>Runs an action after the given frames, unless the connection changes before.</summary>
    internal static void Later(int frames, Action action)
    {
        if (handler == null) handler = FrameQueue.Create("PhotonMono");
        handler.Later(frames, action);
    }

    /// <summary>The connection changed: the replies on their way are dropped.</summary>
    static void DropReplies()
    {
        if (handler != null) handler.Clear();
        joining = false;
    }
}
