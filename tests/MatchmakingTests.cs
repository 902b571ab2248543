/*
 * Covers the ways the menu leads into a map: single player maps and their prize, the first-start
 * tutorial, the bot match search, quick play in team and free-for-all modes, the nation match, the
 * custom lobby, and the cancel and failure paths. Each test sets PHOTON_OPEN_ROOMS to a
 * semicolon-separated list of rooms in name|map|mode|players[|seconds|kill limit] form, or to null
 * for none. It then opens the menu through Game.Menu and taps ConnectMenu buttons. Outcomes are
 * read from the joined room's name and custom properties, the active scene and saved prefs after
 * Engine.Run lets simulated time pass.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Single player, tutorial, bot match, quick play, custom lobby, map load.</summary>
public class MatchmakingTests : IDisposable
{
    /// <summary>
    /// Clears both variables after each test; a leftover PHOTON_UNREACHABLE would turn the next
    /// test's connection into the failure tested below.
    /// </summary>
    public void Dispose()
    {
        Environment.SetEnvironmentVariable("PHOTON_OPEN_ROOMS", null);
        Environment.SetEnvironmentVariable("PHOTON_UNREACHABLE", null);
    }

    static string Show(string field) => Game.Do("show ConnectMenu." + field);
    /// <summary>
    /// Reads a custom property of the joined room, so PhotonNetwork.room must not be null when it
    /// is called.
    /// </summary>
    static object Prop(string key) => PhotonNetwork.room.CustomProperties[key];
    static string Scene() => SceneManager.GetActiveScene().name;

    /// <summary>The menu with the game select screen open, the servers' open rooms as given.</summary>
    static void GameSelect(string openRooms = null)
    {
        // null means the servers list no open rooms.
        Environment.SetEnvironmentVariable("PHOTON_OPEN_ROOMS", openRooms);
        Game.Menu();
        Game.Do("tap ConnectMenu.GameSelectEkraniAc");
    }

    /// <summary>Quick play on the map toggle given (0: any map).</summary>
    static void Quick(string openRooms, int mapToggle, string button = "QuickJoinTDM")
    {
        Environment.SetEnvironmentVariable("PHOTON_OPEN_ROOMS", openRooms);
        Game.Menu();
        Game.Quick(mapToggle, button);
    }

    /// <summary>Past the waves (a checkpoint at 2 saved) to the end point of the single map started.</summary>
    static void FinishTheMap(float loading = 6f)
    {
        // loading is the wait for the map to load; pass 0 when that wait has already run.
        Engine.Run(loading);
        // Walks 90 forward, then 100 back and waits 11 s for the waves, then walks 120 forward to
        // the end point.
        Game.Do("walk 0 0 90");
        Engine.Run(0.6f);
        Game.Do("walk 0 0 -100");
        Engine.Run(11f);
        Game.Do("walk 0 0 120");
        Engine.Run(6f);
    }

    [Fact]
    public void FinishingTheLastMapUnlocksEveryMapAndGivesThePrizeThenTheLastMapLoadsAgain()
    {
        // SingleMapLast 4 makes the started map the last one, and the prize screen stays hidden
        // until that map is finished.
        Game.Menu(("PlayerName", "X"), ("SingleMapLast", 4), ("Checkpoint", 2));
        Assert.Equal("inactive", Game.Do("show SinglePlayer.odulAlEkrani"));
        Game.Do("tap SinglePlayer.StartSinglePlayer");
        FinishTheMap();
        Game.Do("tap NGUI_Control.SingleplayerGoToMainMenu");
        Engine.Run(1f);
        SinglePlayer single = Game.Find<SinglePlayer>();
        // Finishing the last map enables every map toggle.
        Assert.All(single.singleMaps, t => Assert.True(t.enabled));
        Assert.Equal("active", Game.Do("show SinglePlayer.odulAlEkrani"));
        Game.Do("tap SinglePlayer.OduluAl");
        // OduluAl marks the prize gun as owned, at the index SinglePlayer holds in gunIndex.
        Assert.Equal(1, PlayerPrefs.GetInt("SilahAlindi" + single.gunIndex));
        Game.Do("tap SinglePlayer.StartSinglePlayer");
        Engine.Run(1.5f);
        // The replay runs offline and loads Single4 again, with SingleMap saved as 4.
        Assert.True(PhotonNetwork.offlineMode);
        Assert.Equal("Single4 Offline 4", string.Join(" ", Scene(), Prop("GameMode"), PlayerPrefs.GetInt("SingleMap")));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AnEarlierMapPlaysTheSelectedMapAndFinishingItUnlocksNoMore()
    {
        Game.Menu(("PlayerName", "X"), ("SingleMapLast", 2), ("Checkpoint", 2));
        // With SingleMapLast 2, selecting toggle 0 plays Single0, and finishing this earlier map
        // leaves SingleMapLast at 2.
        Game.Do("set SinglePlayer.singleMaps[0] true");
        Game.Do("tap SinglePlayer.StartSinglePlayer");
        Engine.Run(6f);
        Assert.Equal("Single0", Scene());
        // 0 because the 6 s load has already run above.
        FinishTheMap(0);
        Assert.Equal(2, PlayerPrefs.GetInt("SingleMapLast"));
    }

    [Fact]
    public void FirstStartLoadsTheTutorial()
    {
        Game.Start(("PlayerName", "Ali"));
        Engine.Run(1.3f);
        // At 1.3 s the tutorial curtain is shown over a hidden entry screen; by 2.8 s Tutor is
        // loaded with a 1200 s round and SingleMode 1.
        Assert.Equal("active inactive", Show("tutorPerdesi") + " " + Show("girisEkrani"));
        Engine.Run(1.5f);
        Assert.Equal("Tutor 1200 1", string.Join(" ", Scene(), Prop("RoundDuration"), PlayerPrefs.GetInt("SingleMode")));
    }

    [Fact]
    public void BotMatchSearchesFindsAndLoadsIceTown()
    {
        GameSelect();
        Game.Do("tap ConnectMenu.VS_Mode");
        Engine.Run(0.2f);
        Assert.StartsWith("SEARCHING", Game.Do("show LigSistemi.durumText"));
        Assert.Equal("active", Show("vsPaneli"));
        // The bot match saves ghostMode, NationMatch and VS as 1 when its search starts.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "ghostMode", "NationMatch", "VS" }.Select(k => PlayerPrefs.GetInt(k)));
        while (Game.Do("show LigSistemi.durumText").StartsWith("SEARCHING") && Time.time < 8) Engine.Run(0.1f);
        Assert.Equal("OPPONENT FOUND !", Game.Do("show LigSistemi.durumText"));
        Engine.Run(3f);
        Assert.Equal("Ice Town TDM", Scene() + " " + Prop("GameMode"));
    }

    [Fact]
    public void QuickPlayJoinsAFittingRoomOrCreatesOne()
    {
        // Each case gives the open rooms, the map toggle, the expected room name (null for a
        // created room) and the expected map; toggle 3 is Harbor.
        foreach (var (open, toggle, room, map) in new (string, int, string, string)[] {
            (null, 3, null, "Harbor"),
            ("Room A|Harbor|TDM|3/8", 3, "Room A", "Harbor"),
            ("Room A|Ice Town|TDM|3/8;Room B|Harbor|FFA|1/8", 3, null, "Harbor"),
            ("Room A|Canyon|TDM|3/8", 0, "Room A", "Canyon") })  // toggle 0: any map
        {
            Quick(open, toggle);
            Engine.Run(0.1f);
            Assert.Equal("Refreshing...", Show("loadingText"));
            Engine.Run(6f);
            // A created room is named Room and digits, hence the pattern when room is null. In the
            // third case neither the TDM room on Ice Town nor the FFA room on Harbor fits, so a
            // new Harbor room is made.
            Assert.Matches("^" + (room ?? "Room [0-9]+") + " TDM " + map + "$", string.Join(" ", PhotonNetwork.room.Name, Prop("GameMode"), Scene()));
            // Checked on each pass: each quick play makes exactly one join or create attempt.
            Assert.Single(Engine.Log, l => l.Contains("Begin joining/creating"));
        }
    }

    [Fact]
    public void QuickDeathMatchAndNationJoinFittingRooms()
    {
        // Room B is chosen over Room A because it is the only FFA room.
        GameSelect("Room A|Ice Town|TDM|3/8;Room B|Ice Town|FFA|2/8");
        Game.Do("tap ConnectMenu.QuickDeathMacth");
        Game.Do("tap ConnectMenu.QuickPlayHazirlik");
        Engine.Run(2f);
        Game.Do("tap ConnectMenu.QuickJoinDM");
        Engine.Run(4f);
        Assert.Equal("Room B Ice Town FFA", string.Join(" ", PhotonNetwork.room.Name, Scene(), Prop("GameMode")));

        GameSelect();  // quick create on the first map toggle
        Game.Do("tap ConnectMenu.QuickDeathMacth");
        Game.Do("tap ConnectMenu.QuickPlayHazirlik");
        Engine.Run(2f);
        Game.Do("tap ConnectMenu.QuickJoinCreateRoomDM");
        Engine.Run(4f);
        Assert.Equal("Ice Town FFA", Scene() + " " + Prop("GameMode"));

        GameSelect("Room A|Harbor|TDM|3/8");
        // The nation fight joins the open Harbor TDM room and saves NationMatch as 1.
        Game.Do("tap ConnectMenu.NationFight");
        Engine.Run(0.3f);
        Game.Do("tap ConnectMenu.QuickJoinNation");
        Engine.Run(6f);
        Assert.Equal("Room A Harbor 1", string.Join(" ", PhotonNetwork.room.Name, Scene(), PlayerPrefs.GetInt("NationMatch")));
    }

    [Fact]
    public void CancelPlayRestoresTheButtons()
    {
        Quick("Room A|Harbor|TDM|3/8", 3);
        Engine.Run(3f);
        // Cancelling 3 s into quick play returns to the menu scene with the loading bar hidden and
        // the game select buttons shown again.
        Game.Do("tap ConnectMenu.CancelPlay");
        Engine.Run(3f);
        Assert.Equal("Menu inactive", Scene() + " " + Show("loadingBarGO"));
        Assert.All(new[] { "gameSelectPanelleri", "customButtonGO", "gameSelectBackButtonGO", "loobyButtonsGO", "quickBattleTDM" }, f => Assert.Equal("active", Show(f)));
        // The quick play button still works after the cancel: a second join finds Room A.
        Game.Do("tap ConnectMenu.QuickJoinTDM");
        Engine.Run(6f);
        Assert.Equal("Room A", PhotonNetwork.room.Name);
    }

    [Fact]
    public void FailuresShowTheTextAndRestoreTheButtons()
    {
        Environment.SetEnvironmentVariable("PHOTON_UNREACHABLE", "1");
        // Toggle 1 with the server unreachable: within 1 s the connection message appears, the
        // loading bar hides and the custom button returns.
        Quick(null, 1);
        Engine.Run(1f);
        Assert.Equal("Connection problem, pelase try again...", Show("createDurumText"));
        Assert.Equal("inactive active", Show("loadingBarGO") + " " + Show("customButtonGO"));
        Environment.SetEnvironmentVariable("PHOTON_UNREACHABLE", null);
        foreach (string failure in new[] { "OnPhotonJoinRoomFailed", "OnPhotonCreateGameFailed" })
        {
            Quick(null, 1);
            Engine.Run(3f);
            // Each failure callback is sent by name to every object, with an error code and a
            // message, after a fresh quick play has run for 3 s.
            Engine.SendToAll(failure, new object[] { (short)32765, "Game full" });
            Engine.Run(3f);
            // Either failure shows the same text, shows the create button, hides the loading bar
            // and leaves no room joined.
            Assert.Equal("Unable to Connect to Server, Please Try Again... active inactive", string.Join(" ", Show("gameSelectInfo"), Show("createButton"), Show("loadingBarGO")));
            Assert.Null(PhotonNetwork.room);
        }
    }

    [Fact]
    public void CustomLobbyRowsCreateAndJoin()
    {
        // Room B carries a 300 s round and a kill limit of 50 in its extra fields.
        const string open = "Room A|Harbor|TDM|3/8;Room B|Canyon|FFA|1/8|300|50";
        GameSelect(open);
        Game.Do("tap ConnectMenu.CustomPlay");
        Engine.Run(2f);
        // Each row shows name, mode, a player count and map, in that order.
        Assert.Equal("[Room A | TDM | 7/8 | Harbor, Room B | FFA | 5/8 | Canyon]", Show("rooms"));
        Game.Do("tap ConnectMenu.CreatePanelAc");
        // Map toggle 4 is Downtown, and one tap of PlayerLimitArttir below gives 4 players.
        Game.Do("set ConnectMenu.customMaps[4] true");
        Game.Do("set ConnectMenu.roomNameLabel \"Ali Room\"");
        Game.Do("tap ConnectMenu.PlayerLimitArttir");
        Game.Do("tap ConnectMenu.FFA");
        for (int i = 0; i < 4; i++) Game.Do("tap ConnectMenu.KillLimitArttir");
        // Four taps up reach 100; one tap down gives 75, so one step is 25.
        Assert.Equal("100", Show("killLimitText"));
        Game.Do("tap ConnectMenu.KillLimitAzalt");
        Engine.Run(0.3f);
        Game.Do("tap ConnectMenu.CreateRoom");
        Engine.Run(3f);
        Assert.Equal("Ali Room 4 Downtown FFA 75", string.Join(" ", PhotonNetwork.room.Name, PhotonNetwork.room.MaxPlayers, Scene(), Prop("GameMode"), Prop("KillLimit")));

        GameSelect(open);
        Game.Do("tap ConnectMenu.CustomPlay");
        Engine.Run(2f);
        // The join button stays disabled until a row is selected.
        string before = Show("joinButton");
        Game.Do("set ConnectMenu.rooms[1] true");
        Engine.Run(0.2f);
        Assert.Equal("isEnabled False, isEnabled True", before + ", " + Show("joinButton"));
        Game.Do("tap ConnectMenu.Join");
        Engine.Run(3f);
        // Joining Room B carries over the kill limit of 50 from its sixth field.
        Assert.Equal("Room B Canyon 50", string.Join(" ", PhotonNetwork.room.Name, Scene(), Prop("KillLimit")));
    }

    [Fact]
    public void MapLoadMakesTheRoomControllerAndDropsTheMenu()
    {
        // Quick create on toggle 2 loads Dust Yard.
        Quick(null, 2, "QuickJoinCreateRoomTDM");
        Engine.Run(3f);
        Assert.Equal("Dust Yard", Scene());
        RoomController rc = GameObject.Find("_RoomController(Clone)").GetComponent<RoomController>();
        SpawnManager points = SpawnManager.Static;
        // The room controller is placed at the welcome camera and holds team A's spawn points,
        // then team B's, in SpawnManager's order.
        Assert.Equal(points.WelcomeCamera.position, rc.transform.position);
        Assert.Equal(points.SpawnPointsA.Concat(points.SpawnPointsB), rc.teamASpawnPoints.Concat(rc.teamBSpawnPoints));
        // No ConnectMenu exists after the map load, and Photon's message queue is running.
        Assert.Equal("no ConnectMenu in this scene", Show("loadingText"));
        Assert.True(PhotonNetwork.isMessageQueueRunning);
    }
}
