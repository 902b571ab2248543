using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

public class MatchmakingTests
{
    readonly ITestOutputHelper output;
    public MatchmakingTests(ITestOutputHelper o) { output = o; }

    [Fact]
    public void Explore()
    {
        Environment.SetEnvironmentVariable("PHOTON_OPEN_ROOMS", "Room A|Harbor|TDM|3/8;Room B|Ice Town|TDM|1/8");
        try
        {
            Game.Menu(("PlayerName", "Ali"));
            Game.Do("tap ConnectMenu.GameSelectEkraniAc");
            Game.Do("set ConnectMenu.quickMapsTM[3] true");
            Engine.Run(0.5f);
            Game.Do("tap ConnectMenu.QuickJoinTDM");
            for (int i = 0; i < 80; i++)
            {
                Engine.Run(0.1f);
                output.WriteLine(Time.time + " " + SceneManager.GetActiveScene().name + " " + PhotonNetwork.connectionState + " room=" + PhotonNetwork.room?.Name + " " + Engine.Log.Count(l => l.Contains("availableRooms")));
            }
            foreach (var l in Engine.Log.Where(l => !l.Contains("Dongude"))) output.WriteLine(l);
            foreach (var e in Engine.Exceptions) output.WriteLine(e.ToString());
            var rc = GameObject.Find("_RoomController(Clone)");
            output.WriteLine(rc.transform.position + " " + string.Join(",", rc.GetComponent<RoomController>().teamASpawnPoints.Select(t => t.name)));
        }
        finally { Environment.SetEnvironmentVariable("PHOTON_OPEN_ROOMS", null); }
    }
}
public class MatchmakingExplore2
{
    readonly ITestOutputHelper output;
    public MatchmakingExplore2(ITestOutputHelper o) { output = o; }
    [Fact]
    public void DM()
    {
        Environment.SetEnvironmentVariable("PHOTON_OPEN_ROOMS", "Room A|Ice Town|TDM|3/8;Room B|Ice Town|FFA|2/8");
        try
        {
            Game.Menu(("PlayerName", "Ali"));
            Game.Do("tap ConnectMenu.GameSelectEkraniAc");
            Game.Do("tap ConnectMenu.QuickDeathMacth");
            Game.Do("tap ConnectMenu.QuickPlayHazirlik");
            Engine.Run(2f);
            Game.Do("tap ConnectMenu.QuickJoinDM");
            Engine.Run(4f);
            output.WriteLine(SceneManager.GetActiveScene().name + " room=" + PhotonNetwork.room?.Name + " " + PhotonNetwork.room?.CustomProperties["GameMode"]);
            foreach (var e in Engine.Exceptions) output.WriteLine(e.ToString());
        }
        finally { Environment.SetEnvironmentVariable("PHOTON_OPEN_ROOMS", null); }
    }
}
