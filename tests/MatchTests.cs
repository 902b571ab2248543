/*
 * Drives multiplayer matches from joining to the round result. Join puts the player into the open
 * room described by the PHOTON_OPEN_ROOMS variable. Engine.Run advances the simulated clock, and
 * the assertions read RoomController.Static, Photon custom properties, HUD fields and saved prefs.
 * A room string splits on '|' into name, map, mode, player count, round seconds and an optional
 * kill limit. Result and Stats each fold several values into one string, so a single equality
 * checks a whole outcome.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Teams and spawning, the HUD, the round and its result.</summary>
public class MatchTests : IDisposable
{
    /// <summary>
    /// xUnit calls this after each test, so a room list set by Join does not carry into the next
    /// test.
    /// </summary>
    public void Dispose() => Environment.SetEnvironmentVariable("PHOTON_OPEN_ROOMS", null);

    static string Hud(string field) => Game.Do("show NGUI_Control." + field);
    static RoomController Rc => RoomController.Static;

    /// <summary>Quick play into the open room given (mode TDM on map toggle 3, 0 for a ranked
    /// game on any map, or FFA), until the map has loaded.</summary>
    static void Join(string room, int toggle = 3, string mode = "TDM")
    {
        Environment.SetEnvironmentVariable("PHOTON_OPEN_ROOMS", room);
        Game.Menu(("PlayerName", "X"), ("ArmorValue", 200));
        if (mode == "FFA")
        {
            Game.Do("tap ConnectMenu.GameSelectEkraniAc");
            Game.Do("tap ConnectMenu.QuickDeathMacth");
            Game.Do("tap ConnectMenu.QuickPlayHazirlik");
            Engine.Run(2f);
            Engine.Run(0.3f);
            Game.Do("tap ConnectMenu.QuickJoinDM");
        }
        else Game.Quick(toggle);
        Game.UntilMap();
        // Field 1 of the room string is the map, so "R|Ice Town|FFA|0/8|60" must load the scene
        // named Ice Town.
        Assert.Equal(room.Split('|')[1], SceneManager.GetActiveScene().name);
    }

    /// <summary>Our player stands on a spawn point of the team.</summary>
    static void AssertSpawnedOn(int team)
    {
        Assert.Equal(team, Rc.ourTeam);
        Assert.Equal(team, (int)PhotonNetwork.player.CustomProperties["Team"]);
        // Team 1 spawns on SpawnPointsA and any other team on SpawnPointsB. The position must
        // equal one of them exactly, so this is checked right after a spawn.
        Transform[] points = team == 1 ? SpawnManager.Static.SpawnPointsA : SpawnManager.Static.SpawnPointsB;
        Assert.Contains(Rc.ourPlayer.transform.position, points.Select(p => p.position));
    }

    /// <summary>
    /// Outcome screens in victory, defeat, draw order, so a win reads "active inactive inactive".
    /// </summary>
    static string Result() => string.Join(" ", new[] { "victoryGO", "defeatGO", "drawGO" }.Select(Hud));
    /// <summary>
    /// Win, loss and draw counts, then win_Count; "1 0 0 1" is one win.
    /// </summary>
    static string Stats() => string.Join(" ", new[] { "Win_Stat", "Lose_Stat", "Draw_Stat", "win_Count" }.Select(k => PlayerPrefs.GetInt(k)));

    [Fact]
    public void QuickRoomPicksATeamCountsDownSpawnsAndFillsTheHud()
    {
        Join("R|Harbor|TDM|0/8|60");
        // At 1.8 s a team is chosen and the respawn countdown runs, but no player exists yet and
        // the hp field is still empty.
        Engine.Run(1.8f);
        int team = Rc.ourTeam;
        Assert.InRange(team, 1, 2);
        Assert.InRange(Rc.currentRespawnTime, 0.1f, 2f);
        Assert.False(Rc.ourPlayer);
        Assert.Equal("", Hud("hpText"));
        Engine.Run(2.2f);
        AssertSpawnedOn(team);
        // Hp 1000, the armor of 200 that Join saves as ArmorValue, then the ammo text and the
        // active canvas.
        Assert.Equal("1000 200 30 / 120 active", string.Join(" ", Hud("hpText"), Hud("armorText"), Hud("WeaponAndAmmoText"), Hud("canvasObje")));
        // A 60 s round about 4 s in reads 0:5x.
        Assert.Matches("^0:5[0-9]$", Hud("timeLabel"));

        // Tapping the other team's button removes our player at once and respawns it about 2 s
        // later on team 3 - team, so 1 becomes 2 and 2 becomes 1.
        Game.Do("tap NGUI_Control.Team" + (team == 1 ? "B" : "A"));
        Engine.Run(0.1f);
        Assert.False(Rc.ourPlayer);
        Engine.Run(2f);
        AssertSpawnedOn(3 - team);

        Join("R|Ice Town|FFA|0/8|60", mode: "FFA");
        Engine.Run(4f);
        Game.Do("tap NGUI_Control.FFF_Join");
        Engine.Run(2.1f);
        // A free-for-all player spawns as team 1, on SpawnPointsA.
        AssertSpawnedOn(1);
        Assert.Equal("1000", Hud("hpText"));
    }

    [Fact]
    public void AutoTeamJoinsTheSmallerTeam()
    {
        // A team A soldier already in the room sends us to team 2, and a team B soldier sends us
        // to team 1.
        foreach (var (present, team) in new[] { ("SoldierA", 2), ("SoldierB", 1) })
        {
            Join("R|Harbor|TDM|0/8|60");
            PhotonNetwork.InstantiateSceneObject(present, new Vector3(0, 0, 50), Quaternion.identity, 0, null);
            Engine.Run(4f);
            AssertSpawnedOn(team);
        }
    }

    [Fact]
    public void RoundTimerScoresRankedVictoryMvpAndNoScoreAfterTheEnd()
    {
        // A 12 s round with toggle 0, the ranked setting.
        Join("R|Harbor|TDM|0/8|12", toggle: 0);
        Engine.Run(4f);
        string before = Hud("timeLabel");
        Engine.Run(1f);
        Assert.Matches("^0:0[0-9]$", before);
        // Substring(2) drops "0:", so "0:07" gives 7, and one second later the label must read
        // 0:06.
        Assert.Equal(int.Parse(before.Substring(2)) - 1, int.Parse(Hud("timeLabel").Substring(2)));
        int ours = Rc.ourTeam;
        // Three points for our team and one for the other make the score 3 to 1.
        for (int i = 0; i < 4; i++) Game.Do("tap RoomController.AddTeamScoreAI " + (i < 3 ? ours : 3 - ours));
        PhotonNetwork.player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "Kills", 2 } });
        Engine.Run(0.2f);
        Assert.Equal(ours == 1 ? "3 1" : "1 3", Hud("scoreLabel_A") + " " + Hud("scoreLabel_B"));
        Assert.Equal("inactive inactive inactive", Result());

        // About 12.4 s in, past the 12 s round, currentGameStatus holds the winning team's number.
        Engine.Run(7f);
        Assert.Equal(ours, Rc.currentGameStatus);
        Assert.Equal("active inactive inactive", Result());
        Assert.Equal("1 0 0 1", Stats());
        Assert.Equal(ours == 1 ? "active inactive" : "inactive active", Hud("mvp_A") + " " + Hud("mvp_B"));
        // A point scored after the end must leave the score unchanged.
        Game.Do("tap RoomController.AddTeamScoreAI " + ours);
        Engine.Run(0.2f);
        Assert.Equal(ours == 1 ? "3 1" : "1 3", Hud("scoreLabel_A") + " " + Hud("scoreLabel_B"));
        Engine.Run(3f);
        Assert.Equal("1 0 0 1", Stats());
        // The ranked win leaves RankStar at 1.
        Assert.Equal(1, PlayerPrefs.GetInt("RankStar"));
    }

    [Fact]
    public void RoundEndsOnTimeAsADrawOrAtTheKillLimitForTheHigherScore()
    {
        Join("R|Harbor|TDM|0/8|8");
        Engine.Run(8.5f);
        // Status 3 marks the draw when the 8 s round runs out with no score.
        Assert.Equal("3 inactive inactive active", Rc.currentGameStatus + " " + Result());
        Assert.Equal("0 0 1 0", Stats());

        // The sixth field sets a kill limit of 3 on a 240 s round, so within this test only the
        // limit can end it.
        Join("R|Harbor|TDM|0/8|240|3");
        Engine.Run(4f);
        int other = 3 - Rc.ourTeam;
        for (int i = 0; i < 3; i++) Game.Do("tap RoomController.AddTeamScoreAI " + other);
        Engine.Run(0.3f);
        // The third point for the other team ends the round at once as our defeat.
        Assert.Equal(other + " inactive active inactive", Rc.currentGameStatus + " " + Result());
        // Draw_Stat is back to 0 after the draw above, so each Join starts again from the prefs
        // Game.Menu is given.
        Assert.Equal("0 1 0 0", Stats());
        Assert.Equal(0, PlayerPrefs.GetInt("RankStar"));
    }
}
