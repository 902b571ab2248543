/*
 * Checks the computer-controlled players in team matches, the VS ghost mode and single player.
 * Each test starts a mode from the menu, advances the engine and reads positions, health, Photon
 * room and player properties and the kill feed. Start seeds Random before the mode begins so later
 * draws repeat from run to run. Team modes wait until four objects with a Mob component exist.
 * ShootDown moves our player next to a target and holds fire until its health is gone. Several
 * tests turn the AI off, disable navigation and place objects by hand, then reseed Random to
 * predict the shot and drop draws.
 */
using System.Linq;
using DranoVel;
using UnityEngine;
using Xunit;

/// <summary>Team-match bots, ghost-mode bots, single-player enemies, the AI's rules.</summary>
public class BotsTests
{
    static PlayerNetworkInfo[] Bots() => Engine.Objects().Where(g => g.GetComponent<Mob>() != null).Select(g => g.GetComponent<PlayerNetworkInfo>()).ToArray();
    /// <summary>
    /// A room property that is missing counts as 0, so counters that have not been written yet
    /// compare correctly.
    /// </summary>
    static int Room(string key) => System.Convert.ToInt32(PhotonNetwork.room.CustomProperties[key] ?? 0);
    /// <summary>
    /// Our player's HP plus armor, as kept in the Photon player properties.
    /// </summary>
    static int Life() => (int)PhotonNetwork.player.CustomProperties["PlayerHP"] + (int)PhotonNetwork.player.CustomProperties["PlayerArmor"];
    /// <summary>
    /// Places the object at height 0 with z defaulting to 60, so a row of placements differs only
    /// in x.
    /// </summary>
    static void Place(Component c, float x, float z = 60) => c.transform.position = new Vector3(x, 0, z);
    /// <summary>
    /// True when an action report names the killer on the left and the killed on the right.
    /// </summary>
    static bool Fed(string killer, string killed) => GameSettings.rc.actionReports.Any(r => r.leftText == killer && r.rightText == killed);

    static void Start(string mode, int seed)
    {
        Game.Menu(("PlayerName", "X"));
        Random.InitState(seed);
        Game.Do("tap ConnectMenu.GameSelectEkraniAc");
        Game.Do("tap " + mode);
        // Only modes ending in TDM have the four bots to wait for; the others return right after
        // the tap.
        if (!mode.EndsWith("TDM")) return;
        for (int i = 0; i < 60 && Bots().Length < 4; i++) Engine.Run(1);
        Assert.Equal(4, Bots().Length);
    }

    /// <summary>The player steps up to the target and fires until it is dead (moved as `walk`/`look` do; those
    /// take the first object tagged "Player", which is a bot once the player has respawned in a team match).</summary>
    static void ShootDown(Component target)
    {
        Enemy_Health health = target.GetComponent<Enemy_Health>();
        // Gives up after 200 steps of 0.1 s, 20 simulated seconds; the assertion below then
        // reports the target still alive.
        for (int i = 0; i < 200 && health.enemyHealth > 0; i++)
        {
            PlayerNetwork player = GameSettings.rc.ourPlayer;
            if (player)
            {
                // Three units on the -x side, aimed at the target, each step, since the target or
                // the respawned player may have moved.
                player.transform.position = target.transform.position - new Vector3(3, 0, 0);
                player.transform.LookAt(target.transform.position);
            }
            Game.Do("tap NGUI_Control.AteseBasla");
            Engine.Run(0.1f);
        }
        Game.Do("tap NGUI_Control.AtesiDurdur");
        Assert.True(health.enemyHealth <= 0);
    }

    [Fact]
    public void NamedBotsFightAreListedAndReturn()
    {
        Start("ConnectMenu.QuickJoinTDM", 11);
        foreach (PlayerNetworkInfo info in Bots())
        {
            Mob mob = info.GetComponent<Mob>();
            // Bot IDs are 500 plus their slot in the rakipName/rakipUlke prefs; for example, ID
            // 502 reads rakipName2.
            int slot = info.playerID - 500;
            bool friend = info.teamID == GameSettings.ourTeam;
            Assert.Equal(PlayerPrefs.GetString("rakipName" + slot), info.playerName);
            // Name labels show only over team mates, and the check is made only while the bot is
            // alive.
            if (mob.GetComponent<Enemy_Health>().enemyHealth > 0) Assert.Equal(friend, mob.nameLabelTransform.activeSelf);
            if (!friend) continue;
            Assert.Equal(info.playerName, mob.nameLabel.text);
            // A team mate's flag texture is the entry picked by its rakipUlke index.
            Assert.Same(mob.bayrakTextures[PlayerPrefs.GetInt("rakipUlke" + slot)], mob.playerFlagMeshRenderer.sharedMaterial.mainTexture);
        }

        Engine.Run(30);
        Game.Do("tap NGUI_Control.ScoreboardShow");
        Engine.Run(1);
        PlayerInfo[] rows = Engine.Objects().SelectMany(g => g.GetComponents<PlayerInfo>()).Where(r => Bots().Any(b => b.playerName == r.name.text)).ToArray();
        Assert.Equal(4, rows.Length);
        // After 30 s of play the bots have both scored kills and suffered deaths, so they are
        // fighting each other.
        Assert.True(rows.Sum(r => int.Parse(r.kill.text)) > 0 && rows.Sum(r => int.Parse(r.deaths.text)) > 0);

        PlayerNetworkInfo foe = Bots().First(i => i.teamID != GameSettings.ourTeam && i.GetComponent<Enemy_Health>().enemyHealth > 0);
        int deaths = Room("AIDeaths" + foe.playerID);
        ShootDown(foe);
        Assert.Equal(1, PhotonNetwork.player.CustomProperties["Kills"]);
        // The kill credits our player and adds one death to the foe's room counter.
        Assert.Equal(deaths + 1, Room("AIDeaths" + foe.playerID));
        Assert.True(Fed("X", foe.playerName));
        float killed = Time.time;
        while (foe.GetComponent<Enemy_Health>().enemyHealth <= 0 && Time.time - killed < 8) Engine.Step();
        // Steps frame by frame, capped at 8 s, until the foe's health is restored; the respawn
        // must come about 5 s after the kill.
        Assert.InRange(Time.time - killed, 4.8f, 5.3f);
        // It respawns on a spawn point of its own team: team 1 uses teamASpawnPoints.
        Assert.Contains(foe.teamID == 1 ? GameSettings.rc.teamASpawnPoints : GameSettings.rc.teamBSpawnPoints, p => p.position == foe.transform.position);
    }

    [Fact]
    public void BotRules_NearestFoe_HitRatio_Reload_KillCredit()
    {
        Start("ConnectMenu.QuickJoinTDM", 11);
        foreach (PlayerNetworkInfo bot in Bots()) bot.GetComponent<Enemy_Master>().stopAI = true;
        // At least 80 steps, 8 s, and longer if needed until our player exists, capped at 200.
        for (int i = 0; i < 200 && (GameSettings.rc.ourPlayer == null || i < 80); i++) Engine.Run(0.1f);
        // With navigation off, the positions set by Place are not moved again.
        foreach (PlayerNetworkInfo bot in Bots()) bot.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
        // The bot under test is on the other team from ours, so our player and our team's bots are
        // its foes.
        PlayerNetworkInfo me = Bots().First(i => i.teamID != GameSettings.ourTeam);
        PlayerNetworkInfo mate = Bots().First(i => i != me && i.teamID == me.teamID);
        PlayerNetworkInfo[] foes = Bots().Where(i => i.teamID == GameSettings.ourTeam).ToArray();
        PlayerNetwork player = GameSettings.rc.ourPlayer;
        Enemy_Master brain = me.GetComponent<Enemy_Master>();
        Enemy_Attack gun = me.GetComponent<Enemy_Attack>();
        // The gun is off while targeting is checked, so no shots change health.
        gun.enabled = false;
        brain.stopAI = false;
        // In a row: a team mate nearest, then a dead foe, a living foe, the player; then the player nearer.
        Place(me, 0); Place(mate, 1); Place(foes[0], 2); Place(foes[1], 4); Place(player, 6);
        foes[0].GetComponent<Enemy_Health>().enemyHealth = 0;
        Engine.Run(0.6f);
        // The foe at 4 is the nearest living foe: the mate at 1 and the dead foe at 2 are skipped,
        // and the player at 6 is farther.
        Assert.Same(foes[1].transform, brain.myTarget);
        // At 3 the player is now nearer than the foe at 4 and becomes the target.
        Place(player, 3);
        Engine.Run(0.6f);
        Assert.Same(player.transform, brain.myTarget);
        // Only the mate and the dead foe left in reach: the target is lost, not the last one kept.
        Place(foes[1], 300); Place(player, 300);
        Engine.Run(0.6f);
        Assert.Null(brain.myTarget);

        // 30 shots at the player: a hit does damage when its draw of 0..99 is below 30; the clip empties, reloads in 2.5 s.
        brain.stopAI = true;
        gun.enabled = true;
        // Everyone except the player moves to z 90, out of the line of fire, and the bot faces +x
        // toward the player at x 4.
        Place(mate, 0, 90); Place(foes[0], 2, 90); Place(foes[1], 8, 90); Place(player, 4);
        me.transform.rotation = Quaternion.LookRotation(Vector3.right);
        brain.CallEventEnemySetNavTarget(player.transform);
        Random.InitState(5);
        // The draws are counted under seed 5 and the seed is reset, so the 30 shots see the same
        // draws, one 0..99 draw per shot.
        int hits = Enumerable.Range(0, 30).Count(i => Random.Range(0, 100) < 30), life = Life();
        // Exactly one full clip, so the 30 shots empty it.
        gun.bulletClip = 30;
        Random.InitState(5);
        for (int i = 0; i < 30; i++) gun.ShotRaycast();
        Assert.Equal(life - hits * gun.AttackDamage, Life());
        int empty = gun.bulletClip;
        // At 2.4 s the clip is still empty; at 2.6 s it is full again, so the reload takes 2.5 s.
        Engine.Run(2.4f);
        Assert.Equal((0, 0), (empty, gun.bulletClip));
        Engine.Run(0.2f);
        Assert.Equal(30, gun.bulletClip);

        // A bot's kill: the shooter's kills, the victim's deaths, the shooter's team score, the feed.
        PlayerNetworkInfo victim = foes[1];
        // The victim stands where the player was, in the bot's line of fire, and the player is
        // moved out to z 90.
        Place(player, 4, 90); Place(victim, 4);
        // With health 1, a single hit kills.
        victim.GetComponent<Enemy_Health>().enemyHealth = 1;
        brain.CallEventEnemySetNavTarget(victim.transform);
        // The shooter's team score is TeamAScore for team 1 and TeamBScore otherwise.
        string team = me.teamID == 1 ? "TeamAScore" : "TeamBScore";
        int kills = Room("AIKills" + me.playerID), deaths = Room("AIDeaths" + victim.playerID), score = Room(team);
        // Seed 1 must give the one shot a hitting draw, since the assertion below needs the kill.
        Random.InitState(1);
        gun.ShotRaycast();
        Assert.Equal(new[] { kills + 1, deaths + 1, score + 1 }, new[] { Room("AIKills" + me.playerID), Room("AIDeaths" + victim.playerID), Room(team) });
        Assert.True(Fed(me.playerName, victim.playerName));
    }

    [Fact]
    public void GhostBotsTaggedScoredRespawned()
    {
        Start("ConnectMenu.VS_Mode", 3);
        // The ghost mode has no bots to wait for in Start, so this waits up to 20 s for our
        // player.
        for (int i = 0; i < 200 && GameSettings.rc?.ourPlayer == null; i++) Engine.Run(0.1f);
        Engine.Run(1);
        Spawner spawner = Spawner.Static;
        // With ghostTeamID 0 the rivals are team A's current players and the mates are team B's;
        // otherwise the other way round.
        GameObject[] rivals = spawner.ghostTeamID == 0 ? spawner.teamAplayersCurrent : spawner.teamBplayersCurrent;
        GameObject[] mates = spawner.ghostTeamID == 0 ? spawner.teamBplayersCurrent : spawner.teamAplayersCurrent;
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(PlayerPrefs.GetString("rakipName" + i), rivals[i].GetComponent<RakipIsimB>().nameText.text);
            Assert.Equal(Color.red, rivals[i].GetComponent<RakipIsimB>().nameText.color);
        }
        Assert.Equal(Color.green, mates[0].GetComponent<RakipIsimB>().nameText.color);

        GameObject dead = rivals[0];
        ShootDown(dead.transform);
        Assert.Equal(1, spawner.ghostDeath);
        Engine.Run(1);
        // The kill shows on the scoreboard label of the team opposite to the ghost team: with
        // ghostTeamID 0 that is label B.
        Assert.Equal("1", (spawner.ghostTeamID == 0 ? NGUI_Control.Static.scoreLabel_B : NGUI_Control.Static.scoreLabel_A).text);
        // Waits up to 12 s until the rival's slot holds a new object.
        for (int i = 0; i < 120 && (rivals[0] == null || rivals[0] == dead); i++) Engine.Run(0.1f);
        // The killed object is destroyed, so it compares equal to null, and its replacement is
        // active.
        Assert.True(dead == null && rivals[0] != null && rivals[0].activeSelf);
        Assert.Equal(PlayerPrefs.GetString("rakipName0"), rivals[0].GetComponent<RakipIsimB>().nameText.text);
        // Life below 1150 shows the rivals hit the player during the match.
        Assert.True(Life() < 1150);
    }

    [Fact]
    public void SkeletonStrikesFromTheFrontAndPays()
    {
        Game.Menu(("PlayerName", "X"));
        Random.InitState(5);
        Game.Do("tap SinglePlayer.StartSinglePlayer");
        Engine.Run(8);
        Game.Do("walk 0 0 8");
        Engine.Run(8);
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        // Only active Enemy_Master objects count as living skeletons.
        Enemy_Master[] skeletons = Engine.Objects().Where(g => g.activeSelf).Select(g => g.GetComponent<Enemy_Master>()).Where(m => m != null).ToArray();
        Enemy_Master skeleton = skeletons.First(m => m.myTarget == player);
        Assert.Contains("[sound] Skeleton(Clone): attack (volume 1)", Engine.Log);
        Assert.True(Life() < 1150);

        // Every skeleton stops and moves away to x 30, so only the one placed next is near the
        // player.
        foreach (Enemy_Master m in skeletons) { m.stopAI = true; Place(m, 30); }
        Place(skeleton, 0, 10);
        int life = Life();
        skeleton.transform.rotation = Quaternion.LookRotation(Vector3.forward);
        skeleton.CallEventEnemyAttack();
        // Facing +z the attack does nothing.
        Assert.Equal(life, Life());
        skeleton.transform.rotation = Quaternion.LookRotation(Vector3.back);
        skeleton.CallEventEnemyAttack();
        // Turned to -z, toward the player, the same attack takes 100 from HP plus armor.
        Assert.Equal(life - 100, Life());

        int xp = PlayerPrefs.GetInt("ToplananEXP");
        ShootDown(skeleton);
        Engine.Run(0.5f);
        Assert.Equal("+10", Game.Do("show NGUI_Control.coinPopUpLabel"));
        // The kill pays a +10 coin popup and at least 20 EXP.
        Assert.True(PlayerPrefs.GetInt("ToplananEXP") >= xp + 20);
        xp = PlayerPrefs.GetInt("ToplananEXP");
        skeleton.CallEventEnemyDeductHealth(50, 0, 0, 0, 0); // a hit on the dead skeleton pays nothing more
        Assert.Equal(xp, PlayerPrefs.GetInt("ToplananEXP"));
        // The dismembered part is detached from the skeleton.
        Assert.Null(skeleton.GetComponent<Enemy_Dismemberment>().objectToDismember[0].transform.parent);
        Engine.Run(5);
        // The dead skeleton is deactivated within 5 s.
        Assert.False(skeleton.gameObject.activeSelf);
    }

    [Fact]
    public void DropTable_ByChance()
    {
        Game.Menu(("PlayerName", "X"));
        Game.Do("tap SinglePlayer.StartSinglePlayer");
        Engine.Run(8);
        GameObject skeleton = Enemy_Pooling.Instance.skeleton0[0];
        ProbsPoolManager drops = ProbsPoolManager.Instance;
        // Seeds whose first draw of 0..19 is 4 (money), 5 (ammo), 9 (armor), 15 (health), 16 (nothing).
        foreach (var (seed, pool) in new[] { (1, drops.moneyBoxs), (3, drops.ammoBoxs), (11, drops.armorBoxs), (2, drops.healtBoxs), (4, new GameObject[0]) })
        {
            // z is set to the seed, so each round drops at a different spot.
            Place(skeleton.transform, 5, seed);
            Random.InitState(seed);
            skeleton.SetActive(true);
            // 1000 damage on the first hit box kills the skeleton at once, which rolls the drop.
            skeleton.GetComponent<Enemy_Reset>().hitBox[0].GetComponent<Enemy_TakeDamage>().ProcessDamageAI(1000, 0, 0);
            GameObject[] dropped = drops.moneyBoxs.Concat(drops.ammoBoxs).Concat(drops.armorBoxs).Concat(drops.healtBoxs).Where(b => b.activeSelf).ToArray();
            // Exactly the first box of the expected pool is active; with seed 4 nothing drops.
            Assert.Equal(pool.Take(1), dropped);
            Assert.All(dropped, b => Assert.Equal(skeleton.transform.position, b.transform.position));
            // Boxes and skeleton are switched off so the next seed starts from empty pools.
            foreach (GameObject b in dropped) b.SetActive(false);
            skeleton.SetActive(false);
        }
    }
}
