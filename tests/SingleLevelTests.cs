/*
 * Drives the single-player level through the shared Game helpers. Each test resets the engine,
 * sets PlayerPrefs, starts the level through Level or Game.Start, and then moves the player with
 * typed "walk" and "tap" commands. Engine.Run advances simulated time, so assertions hold only
 * after the waits that come before them. State is read back from Photon custom properties,
 * PlayerPrefs, the active skeleton pool and "show" output, often joined into one space-separated
 * string. Tests run one at a time because they share one engine.
 */
using System.Linq;
using DranoVel;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The single-player level's waves, pickups, checkpoints and finish,
/// hazards and tutorial, and the monster.</summary>
public class SingleLevelTests
{
    /// <summary>
    /// Unboxes a value from the local Photon player's custom properties, so the key must hold an
    /// int.
    /// </summary>
    static int Prop(string key) => (int)PhotonNetwork.player.CustomProperties[key];
    /// <summary>
    /// Runs one "show" command per field and joins the answers with single spaces, so Show("a",
    /// "b") compares as "answerA answerB".
    /// </summary>
    static string Show(params string[] fields) => string.Join(" ", fields.Select(f => Game.Do("show " + f)));
    /// <summary>
    /// Unity's PlayerPrefs.GetInt returns 0 for a key never set, which is why an unsaved Checkpoint
    /// or Tutor reads as 0.
    /// </summary>
    static int Pref(string key) => PlayerPrefs.GetInt(key);
    /// <summary>
    /// Counts only active skeletons in the pool, so pooled but inactive objects are ignored.
    /// </summary>
    static int Skeletons() => Enemy_Pooling.Instance.skeleton0.Count(s => s.activeSelf);
    static Vector3 PlayerAt() => GameObject.FindGameObjectWithTag("Player").transform.position;

    /// <summary>From the menu into "Single0"; the player spawns at the saved checkpoint.</summary>
    static void Level(params (string, object)[] prefs)
    {
        // PlayerName "X" is set first, so a caller's own PlayerName entry is applied later and
        // overwrites it.
        Game.Menu(prefs.Prepend(("PlayerName", (object)"X")).ToArray());
        Game.Do("tap SinglePlayer.StartSinglePlayer");
        // Six simulated seconds take the game from the menu tap into the loaded level.
        Engine.Run(6f);
    }

    [Fact]
    public void WavesSpawnTheirEnemiesThenUnlockTheDoor()
    {
        Level();
        // At the start of the level all three spawners are armed and no skeletons exist.
        Assert.Equal("[active, active, active] 0", Show("MonsterSpawnerManager.spawners") + " " + Skeletons());
        // Entering the first wave's area starts it, and walking far back keeps the player out of
        // later triggers while the wave spawns.
        Game.Do("walk 0 0 8");
        Engine.Run(0.6f);
        Game.Do("walk 0 0 -100");
        Engine.Run(2.3f);
        // After 2.3 s two skeletons are out and the door's collider is disabled.
        Assert.Equal("2 False", Skeletons() + " " + Show("BoxCollider[Door0].enabled"));
        // Battle music plays loudly while the wave is on.
        Assert.True(Game.Find<SoundController>().backgroundGameEnd.volume > 0.9f);
        Engine.Run(9f);
        // Nine seconds later the wave has brought four skeletons, the door collider is back on and
        // the first spawner is spent.
        Assert.Equal("4 True [inactive, active, active]", Skeletons() + " " + Show("BoxCollider[Door0].enabled", "MonsterSpawnerManager.spawners"));
        // The battle music has faded out once the wave ends.
        Assert.True(Game.Find<SoundController>().backgroundGameEnd.volume < 0.1f);
        Game.Do("walk 0 0 30");
        Engine.Run(1.5f);
        // The door panel has risen to local height 4, checked to two decimal places.
        Assert.Equal(4f, GameObject.Find("Level/Door0/Panel").transform.localPosition.y, 2);
        // Two spawns of one kind within 0.2 s bring two enemies.
        Enemy_Pooling.Instance.SpawnEnemy(new Vector3(0, 0, 90), 0);
        Enemy_Pooling.Instance.SpawnEnemy(new Vector3(0, 0, 90), 0);
        Engine.Run(0.5f);
        // The four wave skeletons plus the two direct spawns give 6.
        Assert.Equal(6, Skeletons());
    }

    [Fact]
    public void PickupsHealArmorRefillPayAndHideVideoPickupsShowTheirButtons()
    {
        // The player starts with 50 coins so the money pickups show up as an exact sum.
        Level(("TotalCoin", 50));
        // Damage leaves room for healing, so the health pickup's effect shows in PlayerHP.
        Game.Do("tap PlayerNetwork.DamagePlayer 600 0 1");
        // Only the first true flag counts: health before armor and money.
        CollectAmmo first = GameObject.Find("Level/Health0/Trigger").GetComponent<CollectAmmo>();
        // Armor and money are also flagged on the health trigger; armor 0 and coins still at 50
        // after the pickup prove that only health applied.
        first.armor = first.money = true;
        Game.Do("walk 8 0 2");
        Engine.Run(1.5f);
        Assert.Equal("850 0 50 inactive", $"{Prop("PlayerHP")} {Prop("PlayerArmor")} {Pref("TotalCoin")} {Show("Transform[Health0].gameObject")}");
        Game.Do("walk 11 0 2");
        Game.Do("walk -11 0 2");
        Engine.Run(1.5f);
        // The armor and money pickups raise armor to 100 and coins from 50 to 150.
        Assert.Equal("100 150", $"{Prop("PlayerArmor")} {Pref("TotalCoin")}");
        PlayerWeapons w = RoomController.Static.ourPlayer.playerWeapons;
        WeaponSettings primary = w.primaryWeapons[w.selectedPrimary].firstPersonWeapon.wSettings, secondary = w.secondaryWeapons[w.selectedSecondary].firstPersonWeapon.wSettings;
        // Emptying both reserves makes any refill from the ammo pickup visible.
        primary.reserveBullets = secondary.reserveBullets = 0;
        Game.Do("walk -8 0 2");
        Assert.True(primary.reserveBullets > 0 && secondary.reserveBullets > 0);
        Assert.Equal("inactive inactive", Show("Transform[Ammo0].gameObject", "Transform[Money0].gameObject"));
        ProbsPoolManager.Instance.DropMoneyBagVideo(new Vector3(0, 0, -10));
        ProbsPoolManager.Instance.DropHealthKit(new Vector3(0, 0, -20));
        // A video money bag does not pay on contact; it only shows its button.
        Game.Do("walk 0 0 -10");
        Assert.Equal("active", Show("NGUI_Control.moneyBagVideoButton"));
        Game.Do("tap NGUI_Control.MoneyBagVideoIzle");
        Engine.Run(1.5f);
        // Watching the video pays 200 coins (150 to 350) and hides both the bags and the button.
        Assert.Equal("350 inactive inactive", $"{Pref("TotalCoin")} {Show("ProbsPoolManager.moneyBags", "NGUI_Control.moneyBagVideoButton")}");
        Game.Do("walk 0 0 -20");
        string kit = Show("NGUI_Control.healthKitButton");
        Game.Do("walk 0 0 -30");
        // The health kit button shows only while the player stands on the kit and hides once he
        // walks away.
        Assert.Equal("active inactive", kit + " " + Show("NGUI_Control.healthKitButton"));
    }

    [Fact]
    public void ACheckpointSavesFor1000CoinsAndDeathResetsToIt()
    {
        // 500 coins are below the 1000 cost, so the first save leaves coins, Checkpoint 0 and the
        // prompt unchanged.
        Level(("TotalCoin", 500));
        Game.Do("walk 0 0 40");
        Assert.Equal("active", Show("NGUI_Control.checkpointAnswer"));
        Game.Do("tap NGUI_Control.SaveCheckpointWithMoney");
        Assert.Equal("500 0 active", $"{Pref("TotalCoin")} {Pref("Checkpoint")} {Show("NGUI_Control.checkpointAnswer")}");
        PlayerPrefs.SetInt("TotalCoin", 1500);
        Game.Do("tap NGUI_Control.SaveCheckpointWithMoney");
        // With 1500 coins the save takes 1000 (leaving 500), stores Checkpoint 1 and closes the
        // prompt.
        Assert.Equal("500 1 inactive", $"{Pref("TotalCoin")} {Pref("Checkpoint")} {Show("NGUI_Control.checkpointAnswer")}");

        Game.Do("walk 0 0 45");
        Engine.Run(1.5f);
        Assert.True(Skeletons() > 0);
        // 5000 damage kills the player; six seconds later every skeleton and spawner has been
        // cleared.
        Game.Do("tap PlayerNetwork.DamagePlayer 5000 0 1");
        Engine.Run(6f);
        Assert.Equal("0 [inactive, inactive, inactive]", Skeletons() + " " + Show("MonsterSpawnerManager.spawners"));
        Game.Do("tap NGUI_Control.SpawnPlayerNGUI_REPLAY");
        Engine.Run(0.6f);
        // Replay puts the player back at the checkpoint at z 40, with only the first spawner left
        // spent.
        Assert.Equal("(0.0, 0.0, 40.0) [inactive, active, active]", PlayerAt() + " " + Show("MonsterSpawnerManager.spawners"));
    }

    [Fact]
    public void TheEndPointFinishesTheLevelAndUnlocksTheNextMap()
    {
        // Checkpoint 1 lets the level start from the first checkpoint.
        Level(("Checkpoint", 1));
        Game.Do("walk 0 0 80");
        Assert.Equal("True", Show("UIButton[checkpointWithVideo].isEnabled"));
        Game.Do("tap NGUI_Control.SaveCheckpointWithVideo");
        // The video checkpoint saves Checkpoint 2 with no coin cost.
        Assert.Equal(2, Pref("Checkpoint"));
        Game.Do("walk 0 0 90");
        Engine.Run(0.6f);
        Game.Do("walk 0 0 -100");
        Engine.Run(11f);
        // The last wave, followed by an 11 s wait away from it, reveals the end area.
        Assert.Equal("active", Show("Transform[EndArea].gameObject"));
        Game.Do("walk 0 0 120");
        // Reaching the end stores map 1 as the last unlocked map and resets Checkpoint to 0.
        Assert.Equal("1 0", Pref("SingleMapLast") + " " + Pref("Checkpoint"));
        Engine.Run(6f);
        Assert.Equal("active active [active, active, active] LEVEL 1", Show("NGUI_Control.singleplayerEnd", "NGUI_Control.continueToMenu", "NGUI_Control.singleStarParticles", "NGUI_Control.playerLevelTextSingle"));
        Game.Do("tap NGUI_Control.SingleplayerGoToMainMenu");
        Engine.Run(1f);
        Assert.Equal("Menu active", SceneManager.GetActiveScene().name + " " + Show("SinglePlayer.singlePlayerEkrani"));
        // Only the first two map toggles are enabled after finishing, because map 1 is now
        // unlocked.
        Assert.Equal(new[] { true, true, false, false, false }, Game.Find<SinglePlayer>().singleMaps.Select(t => t.enabled));
    }

    [Fact]
    public void TheTutorialRunsItsStepsAmongTheTrapAndTheWater()
    {
        // Game.Start without the Tutor pref loads the tutorial; the saved Checkpoint 2 is reset to
        // 0 there.
        Game.Start(("PlayerName", "X"), ("Checkpoint", 2));
        Engine.Run(7f);
        Assert.Equal("Tutor 0 (0.0, 0.0, 0.0)", SceneManager.GetActiveScene().name + " " + Pref("Checkpoint") + " " + PlayerAt());
        Game.Do("walk 20 0 10");
        // The trap takes 50 HP (to 950) and plays its sound.
        Assert.Equal("950 0", Prop("PlayerHP") + " " + Prop("PlayerArmor"));
        Assert.Contains("[sound] TrapAudio: trapClip (volume 1)", Engine.Log);
        Game.Do("walk 30 0 10");
        string water = Show("PlayerNetwork.onWater");
        Game.Do("walk 40 0 10");
        // onWater is true inside the water at x 30 and false again at x 40.
        Assert.Equal("True False", water + " " + Show("PlayerNetwork.onWater"));
        Game.Do("walk 0 0 10");
        Assert.Equal("active", Show("NGUI_Control.fireTutorInfo"));
        Game.Do("walk 0 0 -100");
        foreach (var (info, button) in new[] { ("reload", "Reload"), ("aim", "Aim"), ("change", "ChangeWeapon"), ("health", "CanVer") })
        {
            // The reload step needs about 11 s and each later step about 10 s, and each step waits
            // for the one before, so the order of this list matters.
            Engine.Run(info == "reload" ? 11.1f : 10.1f);
            Assert.Equal("active", Show("NGUI_Control." + info + "TutorInfo"));
            Game.Do("tap NGUI_Control." + button);
            Assert.Equal("inactive", Show("NGUI_Control." + info + "TutorInfo"));
        }
        Engine.Run(5.1f);
        // The end text shows before Tutor is saved; 3.5 s later the menu loads and Tutor is 1.
        Assert.Equal("active 0", Show("NGUI_Control.tutorEndedText") + " " + Pref("Tutor"));
        Engine.Run(3.5f);
        Assert.Equal("Menu 1", SceneManager.GetActiveScene().name + " " + Pref("Tutor"));
    }

    [Fact]
    public void TheMonsterWandersAndChasesThePlayerInItsEyesAndSight()
    {
        Random.InitState(3);    // a wander that leads out of the stopping distance
        Level();
        Monster monster = Game.Find<Monster>();
        // The monster keeps a reference to the tagged player object.
        Assert.Same(GameObject.FindGameObjectWithTag("Player"), monster.player);
        Vector3 start = monster.transform.position;
        // Polls every 0.5 s for up to 20 s, until the wander ends in "search".
        for (int i = 0; i < 40 && Show("Monster.state") == "walk"; i++) Engine.Run(0.5f);
        Assert.Equal("search", Show("Monster.state"));
        Assert.NotEqual(start, monster.transform.position);
        Engine.Run(2.1f);
        // After about 2 s of searching, the monster walks again.
        Assert.Equal("walk", Show("Monster.state"));
        // Behind it, out of its eyes' trigger, the player goes unseen; 6 ahead, in the trigger and in
        // sight (the line ends at the player's feet, on his CharacterController), it growls and runs.
        Vector3 Ahead(float d) => monster.transform.position + monster.transform.forward * d;
        Game.Do($"walk {Ahead(-3).x} 0 {Ahead(-3).z}");
        Assert.Equal("walk", Show("Monster.state"));
        Game.Do($"walk {Ahead(6).x} 0 {Ahead(6).z}");
        // Seeing the player switches to chasing at NavMeshAgent speed 5.
        Assert.Equal("chase 5", Show("Monster.state", "NavMeshAgent[Monster].speed"));
        Assert.Contains("[sound] Growl: growl (volume 1)", Engine.Log);
        Engine.Run(2f);
        // Two seconds of chasing bring the monster within 1 unit of the player.
        Assert.True(Vector3.Distance(PlayerAt(), monster.transform.position) < 1f);
        // Out of reach it keeps chasing: takipteKal (stay on the chase) is never cleared, so no hunt.
        Game.Do("walk 0 0 -60");
        Engine.Run(1f);
        // The chase destination follows the player to z -60.
        Assert.Equal("chase (0.0, 0.0, -60.0)", Show("Monster.state", "NavMeshAgent[Monster].destination"));
    }
}
