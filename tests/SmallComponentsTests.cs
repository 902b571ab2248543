/*
 * Checks small components in the menu: the weapon upgrade glow for each band of the saved weapon
 * level, the spinning showroom log, the FPS label, the hidden cursor, input reaching the animator,
 * the sound triggers, console logging and list rows filling their labels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SmallComponentsTests
{
    static Material GunAtLevel(int level)
    {
        // Each call restarts the game into the menu with SilahSeviye0 set, so the material comes
        // from a fresh scene.
        Game.Menu(("SilahSeviye0", level));
        return Game.Find<UpgradeMaterialEffect>().gunMaterial;
    }

    [Fact]
    public void UpgradeGlowFollowsTheWeaponLevelBands()
    {
        Assert.Equal(0f, GunAtLevel(3).GetColor("_RimColor").a);
        Engine.Run(0.5f);
        // At level 3 the rim stays transparent and its power does not animate.
        Assert.Equal(0f, Game.Find<UpgradeMaterialEffect>().gunMaterial.GetFloat("_RimPower"));

        Material four = GunAtLevel(4);
        Assert.Equal(new Color(1f, 1f, 1f, 0.4f), four.GetColor("_RimColor"));
        Engine.Run(0.5f);
        // From level 4 the rim is translucent white and its power rises over time.
        Assert.True(four.GetFloat("_RimPower") > 1f);

        Assert.Equal(new Color(0.94f, 0f, 0f, 0.4f), GunAtLevel(10).GetColor("_RimColor"));
        // Level 10 glows red at 0.4 alpha, and level 11 switches to opaque white.
        Assert.Equal(Color.white, GunAtLevel(11).GetColor("_RimColor"));
    }

    [Fact]
    public void SmallComponentsDoTheirWorkInTheMenu()
    {
        Game.Menu();
        Transform log = GameObject.Find("Showroom/Log").transform;
        float y = log.eulerAngles.y;
        Engine.Run(0.5f);
        // A 50 degree turn in 0.5 s is a rate of 100 degrees per second.
        Assert.Equal(50f, log.eulerAngles.y - y, 1);
        Engine.Run(1.5f);
        // 20 ms per frame is 1000 / 20 = 50 fps.
        Assert.Equal("20.0 ms (50 fps)", Game.Do("show FPSDisplay.fpsLabel"));
        Assert.False(Cursor.visible);

        Input.Axes["Vertical"] = 1f;
        Engine.Step();
        Assert.Equal(1f, Game.Find<Animator>().GetFloat("Vertical"));

        // Clearing the log leaves only the three sounds below, in the order they play.
        Engine.Log.Clear();
        Game.Do("tap SilahSes.PlaySarjorTak");
        Game.Do("tap TrapSound.PlayTrapSound");
        GameObject.Find("UI Root/SpinWheel").transform.Rotate(0, 0, 22.5f);
        Engine.Step();
        Assert.Equal(new[] { "[sound] Source0: sarjorTak (volume 1)", "[sound] TrapAudio: trapClip (volume 1)", "[sound] Source1: spin (volume 1)" }, Game.Sounds());

        Debug.Log("shown in the console");
        Engine.Step();
        Assert.Contains("[log] shown in the console", GUI.Drawn);
    }

    [Fact]
    public void ListRowsShowTheirValues()
    {
        Game.Menu();
        var row = Game.Find<TELSALIA.ListItemLeaderboard>();
        // Arguments go to id, name, score and rank in that order.
        row.AssignValues("42", "Ayse", "1200", "3");
        Assert.Equal(("42", "Ayse", "1200", "3"), (row.fId, row.txtName.text, row.txtScore.text, row.txtRank.text));
        row.SetObjectState(false);
        Assert.False(row.gameObject.activeSelf);
        var item = Game.Find<GameScoreItem>();
        item.AssignValues("Deathmatch", "15");
        Assert.Equal(("Deathmatch", "15"), (item.txtName.text, item.txtScore.text));
    }
}
