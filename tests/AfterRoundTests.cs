using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

/// <summary>J31-J34: after the round, chat, in-game settings, scoreboard and leaving.</summary>
public class AfterRoundTests : IDisposable
{
    readonly ITestOutputHelper output;
    public AfterRoundTests(ITestOutputHelper o) { output = o; }
    public void Dispose() => Environment.SetEnvironmentVariable("PHOTON_OPEN_ROOMS", null);

    static string Hud(string field) => Game.Do("show NGUI_Control." + field);

    static void Join(string room, params (string, object)[] prefs)
    {
        Environment.SetEnvironmentVariable("PHOTON_OPEN_ROOMS", room);
        Game.Menu(prefs.Prepend(("PlayerName", (object)"X")).ToArray());
        Game.Do("tap ConnectMenu.GameSelectEkraniAc");
        Game.Do("set ConnectMenu.quickMapsTM[3] true");
        Engine.Run(0.3f);
        Game.Do("tap ConnectMenu.QuickJoinTDM");
        while (SceneManager.GetActiveScene().buildIndex < 2 && Time.time < 20) Engine.Run(0.02f);
        Engine.Run(4.5f);
        Assert.True(RoomController.Static.ourPlayer);
    }

    [Fact]
    public void Scratch()
    {
        Join("R|Harbor|TDM|0/8|60", ("TotalCoin", 500));
        Engine.Log.Clear();
        Game.Do("tap NGUI_Control.ScoreboardShow");
        Engine.Run(0.7f);
        foreach (var p in new[] { "PolicePanel", "RebelPanel" })
            foreach (PlayerInfo r in GameObject.Find("GameManager/UI Root/TDM/Scoreboard/" + p + "/Tablo").GetComponentsInChildren<PlayerInfo>(true))
                output.WriteLine(p + " " + r.name.text + " " + r.name.color + " " + r.kill.text + " " + r.deaths.text + " " + r.flag.spriteName);
        foreach (var f in new[] { "PanelTDMscoreboard", "inGamePanel", "canvasObje", "scoreboardBack_Ingame", "PanelTDM" }) output.WriteLine(f + " " + Hud(f));
        output.WriteLine(Game.Do("show Scoreboard.policeScore") + " " + Game.Do("show Scoreboard.rebelScore"));
        Game.Do("tap NGUI_Control.ScoreboardClose");
        Game.Do("tap NGUI_Control.Options");
        Game.Do("tap NGUI_Control.LeaveRoom");
        Engine.Run(1f);
        output.WriteLine(Game.Do("scene"));
        foreach (var l in Engine.Log) output.WriteLine(l);
    }
}
