/*
 * Registers each map scene with the engine and builds a map's objects when the engine calls the
 * registered closure. RegisterMaps hands out consecutive scene indices and one closure per scene;
 * Map then makes the camera, sound, spawn points, the GameManager tree with the HUD and its
 * scripts, the scoreboards and the bot system. It adds the single-player level when asked, hands
 * array sizes and field names to Fill, and only then runs the HUD wiring. That wiring reads fields
 * such as kaliteToggles, whose sizes are among those handed to Fill, so it has to stay after the
 * Fill call.
 */
using System.Collections.Generic;
using System.Linq;
using DranoVel;
using UnityEngine;
using static Build;

/// <summary>The maps: the multiplayer maps, "Ice Town" among them, the single maps "Single0" on
/// and the tutorial "Tutor", each with its spawn points, the "GameManager" tree and its HUD.</summary>
public static partial class Scenes
{
    /// <summary>
    /// The number of single maps. The map scenes take indices from 2 in order: Single0 to Single4
    /// take 2 to 6, Tutor takes 7, and the multiplayer maps start at 8. Menu.Matchmaking also sizes
    /// the menu's singleMaps toggles by this count.
    /// </summary>
    public const int SingleMaps = 5;

    static void RegisterMaps()
    {
        int index = 2;
        for (int i = 0; i < SingleMaps; i++)
        {
            // A C# for-loop shares one variable across its iterations, so the closure needs its
            // own copy; without it every single map would build with singleMap 5.
            int map = i;
            Engine.RegisterScene(index++, "Single" + i, () => Map(true, map));
        }
        // The tutorial goes through the single-player path with singleMap -1.
        Engine.RegisterScene(index++, "Tutor", () => Map(true, -1));
        // Every multiplayer map gets the same builder, so those scenes differ only by their
        // registered name.
        foreach (string name in GameData.Maps()) Engine.RegisterScene(index++, name, () => Map(false, 0));
    }

    /// <summary>
    /// single decides whether SinglePlayerLevel runs; singleMap is only passed on to it.
    /// </summary>
    static void Map(bool single, int singleMap)
    {
        Add<Camera>(Make("Main Camera", null, "MainCamera"));
        SoundControllerObject(null);

        Transform points = Make("SpawnManager").transform;
        Add<SpawnManager>(points.gameObject, s =>
        {
            s.WelcomeCamera = Make("WelcomeCamera", points, new Vector3(0, 10, -20)).transform;
            // Each side gets four points. For SpawnPointA these are (-20,0,0), (-20,0,3),
            // (-20,0,6) and (-20,0,9).
            s.SpawnPointsA = Points(points, "SpawnPointA", new Vector3(-20, 0, 0));
            s.SpawnPointsB = Points(points, "SpawnPointB", new Vector3(20, 0, 0));
            // These are empty arrays, not null, so code that walks them finds nothing to do.
            s.Ladders = new Transform[0];
            s.BuySpots = new Transform[0];
        });

        Transform manager = Make("GameManager").transform;
        Transform ui = Make("UI Root", manager).transform;
        NGUI_Control hud = Add<NGUI_Control>(ui.gameObject, n =>
        {
            n.weaopanStats = GameData.Weapons();
            n.ulkeInfo = GameData.Countries();
            n.xpArtis = 25; // the XP a level adds, as the menu's TestScript
            // The ranks by "RankType" 0-25: tiers of 3, 4, 4, 5, 5 and 5 ranks, as RankCounter counts them.
            n.rankNames = new[] { (3, "Recruit"), (4, "Bronze"), (4, "Silver"), (5, "Gold"), (5, "Platinum"), (5, "Diamond") }
                .SelectMany(r => Enumerable.Range(1, r.Item1).Select(i => r.Item2 + " " + i)).ToArray();
        });
        Add<RewardSystem>(ui.gameObject);
        Add<QuestController>(ui.gameObject);
        GraphicManager graphics = Add<GraphicManager>(ui.gameObject);
        Add<RankCounter>(ui.gameObject);
        // The TDM scoreboard holds a ten-row table per team and two score labels that start at
        // "0"; FFA has a single table.
        Transform tdm = Make("TDM", ui).transform;
        Transform board = Make("Scoreboard", tdm).transform;
        Table(Make("PolicePanel", board).transform);
        Table(Make("RebelPanel", board).transform);
        Label(Make("TeamA", board).transform, "PoliceScore", "0");
        Label(Make("TeamB", board).transform, "RebelScore", "0");
        Table(Make("FFAPanel", Make("FFA", ui).transform).transform);

        Transform bots = Make("BotSystem", manager).transform;
        Add<Spawner>(Make("Spawner", bots), s =>
        {
            s.teamApos = Points(bots, "GhostPointA", new Vector3(-20, 0, 5));
            s.teamBpos = Points(bots, "GhostPointB", new Vector3(20, 0, 5));
            // Each team gets two ghost prefabs, and the "current" arrays of length 2 hold one slot
            // per prefab.
            s.teamAplayers = new[] { Engine.Prefab("GhostA"), Engine.Prefab("GhostA") };
            s.teamBplayers = new[] { Engine.Prefab("GhostB"), Engine.Prefab("GhostB") };
            s.teamAplayersCurrent = new GameObject[2];
            s.teamBplayersCurrent = new GameObject[2];
        });
        Add<Networked_Spawner>(Make("NetworkedSpawner", bots));
        Add<ParticleManager>(Make("ParticleManager", manager));
        ProbsPoolManager probs = Add<ProbsPoolManager>(Make("ProbsPool", manager));

        // The single-player level is added after the bot system and before Fill, so its objects
        // exist when Fill runs.
        if (single) SinglePlayerLevel(manager, hud, probs, singleMap);

        // "checkpoints" is given size 0. The six names in the last argument include the Spawner's
        // current-player arrays made above.
        Fill(new Dictionary<string, int>
        {
            ["weaponIconsForRent"] = 12, ["kaliteToggles"] = 3, ["rankStars"] = 5, ["rankStarsParticles"] = 5, ["rankIconlari"] = 7,
            ["crosshairs"] = 4, ["playerFlags_A"] = 10, ["playerFlags_B"] = 10, ["toDo"] = 6, ["singleStarParticles"] = 3,
            ["chatMessages"] = 5, ["killCamGuns"] = 21, ["hudTexts"] = 5, ["hudTextTweenPos"] = 5,
            ["hudTextTweenAlpha"] = 5, ["hudTextTweenScale"] = 5, ["actionReportsNGUI"] = 3, ["vuranNGUI"] = 3,
            ["vurulanNGUI"] = 3, ["kullanilanSilahNGUI0"] = 22, ["kullanilanSilahNGUI1"] = 22,
            ["kullanilanSilahNGUI2"] = 22, ["kullanilanSilahNGUI3"] = 22, ["kullanilanSilahNGUI4"] = 22,
            ["reportBG"] = 3, ["bloodParticles"] = 3,
            ["ammoBoxs"] = 3, ["healtBoxs"] = 3, ["armorBoxs"] = 3, ["moneyBoxs"] = 3, ["checkpoints"] = 0,
        }, new[] { "inGamePanel", "canvasObje" }, RunTime.Concat(new[] { "playerTransform", "nextToActive", "Monster.player", "playersCurrent", "teamAplayersCurrent", "teamBplayersCurrent" }).ToArray());
        // CombatHud reads HUD objects such as comboKillGO, so it runs after Fill.
        CombatHud(hud);

        // The rank panel's flying star and up/down badges move by a TweenPosition; the quality
        // toggles are one radio group, as the settings screen lays them out.
        foreach (GameObject go in new[] { hud.gidenStar, hud.rankUP, hud.rankDOWN }) Add<TweenPosition>(go, t => t.enabled = false);
        foreach (UIToggle t in graphics.kaliteToggles) t.group = 9;
        // The result screen's coins and XP fly to their counters by a TweenPosition.
        foreach (GameObject go in new[] { hud.coinGidenGo, hud.doubleCoinGidenGo, hud.doubleXpGidenGo, hud.xpGidenGo })
            Add<TweenPosition>(go, t => { t.duration = 0.5f; t.enabled = false; });
        // The chat input shows what is typed in its label, which SendChat reads.
        hud.uiInputChat.label = hud.inputTextChat;
    }

    static Transform[] Points(Transform parent, string name, Vector3 at)
    {
        var list = new Transform[4];
        // Name i runs 0 to 3, and each point sits 3 units further along z than the one before.
        for (int i = 0; i < list.Length; i++) list[i] = Make(name + i, parent, at + new Vector3(0, 0, i * 3)).transform;
        return list;
    }

    /// <summary>A scoreboard table: "Tablo" with a row of PlayerInfo for each player.</summary>
    static void Table(Transform panel)
    {
        Transform table = Make("Tablo", panel).transform;
        // Ten PlayerInfo rows per table, each with Name, Kill and Deaths labels and a Flag sprite.
        for (int i = 0; i < 10; i++)
            Add<PlayerInfo>(Make("Row" + i, table), p =>
            {
                p.name = Label(p.transform, "Name");
                p.kill = Label(p.transform, "Kill");
                p.deaths = Label(p.transform, "Deaths");
                p.flag = Child<UISprite>(p.transform, "Flag");
            });
    }
}
