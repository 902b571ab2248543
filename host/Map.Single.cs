using System.Collections.Generic;
using System.Linq;
using DranoVel;
using UnityEngine;
using UnityEngine.AI;
using static Build;

/// <summary>The single-player level of the maps "Single0" on and "Tutor": pooled enemies, checkpoints,
/// proximity spawners with their doors, pickups and the enemies' drops, the monster, and the
/// tutorial's box and hazards.</summary>
public static partial class Scenes
{
    /// <summary>Three areas along +z, 40 apart: checkpoint i at z = 40i (the player starts at the
    /// saved one), its pickups beside it (x = 8, 11, -8, -11), its spawner at z = 40i + 15 (two waves of two
    /// skeletons), whose last wave unlocks door i at z = 40i + 30; the last area's spawner instead
    /// activates the end area with the end point at z = 120. The end point carries ID 0, so the
    /// next map starts at its first checkpoint.</summary>
    static void SinglePlayerLevel(Transform manager, NGUI_Control hud, ProbsPoolManager probs, int map)
    {
        Add<Enemy_Pooling>(Make("EnemyPooling", manager), pool =>
        {
            pool.skeleton0 = Enumerable.Range(0, 8).Select(i =>
            {
                GameObject skeleton = Object.Instantiate(Engine.Prefab("Skeleton"));
                skeleton.SetActive(false);
                return skeleton;
            }).ToArray();
        });
        // The save question's video button is an NGUI button inside its popup.
        hud.checkpointAnswer = Screen("checkpointAnswer", hud.transform);
        hud.checkpointWithVideo = Make("checkpointWithVideo", hud.checkpointAnswer.transform);
        Add<UIButton>(hud.checkpointWithVideo);
        // The finish screen's XP bar flies its "+XP" sprite in (a plain object, not a screen).
        hud.xpGidenGo = Hidden(Make("xpGidenGo", hud.transform));
        const int areas = 3;
        MonsterSpawnerManager spawners = Add<MonsterSpawnerManager>(Make("MonsterSpawnerManager", manager), m => m.spawners = new GameObject[areas]);
        CheckpointManager checkpoints = Add<CheckpointManager>(Make("CheckpointManager", manager), c => c.checkpoints = new Transform[areas]);
        Transform level = Make("Level").transform;
        GameObject endArea = Make("EndArea", level);
        CheckpointObject(endArea.transform, "EndPoint", new Vector3(0, 0, areas * 40), 0, true);
        endArea.SetActive(false);
        for (int i = 0; i < areas; i++)
        {
            checkpoints.checkpoints[i] = CheckpointObject(level, "Checkpoint" + i, new Vector3(0, 0, i * 40), i, false);

            DoorManager door = null;
            if (i < areas - 1)
            {
                GameObject doorway = Make("Door" + i, level, new Vector3(0, 0, i * 40 + 30));
                door = Add<DoorManager>(doorway, d =>
                {
                    d.collider = Add<BoxCollider>(doorway, b => { b.isTrigger = true; b.size = new Vector3(6, 4, 4); b.enabled = false; });
                    d.door = Make("Panel", doorway.transform).transform;
                    Add<BoxCollider>(d.door.gameObject, b => b.size = new Vector3(6, 4, 0.5f));
                    d._audioSource = Add<AudioSource>(doorway);
                    d.openSound = new AudioClip("doorOpen");
                    d.enabled = false;
                });
            }
            GameObject spawner = Make("Spawner" + i, spawners.transform, new Vector3(0, 0, i * 40 + 15));
            Add<SpawnerProximity>(spawner, sp =>
            {
                sp.enemy = new[] { SpawnerProximity.EnemyType.Skeleton_0, SpawnerProximity.EnemyType.Skeleton_0 };
                sp.numberToSpawn = 2;
                sp.repeatTime = 2;
                sp.proximity = 12;
                sp.minDelay = 0.5f;
                sp.maxDelay = 1f;
                sp.nextActiveDelay = 2f;
                sp.spawnPoints = Points(spawner.transform, "EnemyPoint", new Vector3(-4, 0, 4));
                sp.isDoor = door != null;
                sp.doorScript = door;
                sp.nextToActive = door != null ? null : endArea;
            });
            spawner.SetActive(false);
            spawners.spawners[i] = spawner;

            Pickup(level, "Health" + i, new Vector3(8, 0, i * 40 + 2), c => { c.health = true; c.count = 300; });
            Pickup(level, "Armor" + i, new Vector3(11, 0, i * 40 + 2), c => { c.armor = true; c.count = 100; });
            Pickup(level, "Ammo" + i, new Vector3(-8, 0, i * 40 + 2), c => c.ammo = true);
            Pickup(level, "Money" + i, new Vector3(-11, 0, i * 40 + 2), c => { c.money = true; c.count = 100; });
        }
        Drops(probs, level);

        if (map < 0)
        {
            Add<TutorBox>(Make("TutorBox", level, new Vector3(0, 0, 10)), t => t.boxColider = Add<BoxCollider>(t.gameObject, b => { b.isTrigger = true; b.size = new Vector3(6, 4, 2); }));
            GameObject trap = Make("Trap", level, new Vector3(20, 0, 10));
            Add<BoxCollider>(trap, b => { b.isTrigger = true; b.size = new Vector3(2, 1, 2); });
            Add<Trap>(trap, t => t.trapDamage = 200);
            // The trap's looping animation (2 s) calls TrapSound.PlayTrapSound from its event.
            Add<TrapSound>(trap, t => t.audioSource = Source(trap.transform, "TrapAudio", new AudioClip("trapClip"))).InvokeRepeating("PlayTrapSound", 1f, 2f);
            GameObject water = Make("Water", level, new Vector3(30, 0, 10));
            Add<BoxCollider>(water, b => { b.isTrigger = true; b.size = new Vector3(6, 2, 6); });
            Add<Water>(water);
        }
        else Monster(level, new Vector3(25, 0, 60));
    }

    static Transform CheckpointObject(Transform parent, string name, Vector3 at, int id, bool end)
    {
        GameObject point = Make(name, parent, at);
        Add<BoxCollider>(point, b => { b.isTrigger = true; b.size = new Vector3(6, 4, 2); });
        Add<Checkpoint>(point, c => { c.checkpointID = id; c.endGamePoint = end; });
        Make("Marker", point.transform);
        return point.transform;
    }

    /// <summary>A pickup: the box (parent, hidden when taken) and its trigger with CollectAmmo.</summary>
    static GameObject Pickup(Transform parent, string name, Vector3 at, System.Action<CollectAmmo> kind)
    {
        GameObject box = Make(name, parent, at);
        GameObject trigger = Make("Trigger", box.transform);
        Add<BoxCollider>(trigger, b => { b.isTrigger = true; b.size = new Vector3(1.5f, 2, 1.5f); });
        Add<CollectAmmo>(trigger, c => { c.parent = box; kind(c); });
        return box;
    }

    /// <summary>The enemies' drops: hidden pickups that ProbsPoolManager moves to where an enemy fell,
    /// and the two video pickups (money bag, health kit).</summary>
    static void Drops(ProbsPoolManager probs, Transform level)
    {
        GameObject[] Boxes(string name, System.Action<CollectAmmo> kind) => Enumerable.Range(0, 3).Select(i => Hidden(Pickup(level, name + i, Vector3.zero, kind))).ToArray();
        probs.healtBoxs = Boxes("HealthDrop", c => { c.health = true; c.count = 150; });
        probs.armorBoxs = Boxes("ArmorDrop", c => { c.armor = true; c.count = 50; });
        probs.ammoBoxs = Boxes("AmmoDrop", c => c.ammo = true);
        probs.moneyBoxs = Boxes("MoneyDrop", c => { c.money = true; c.count = 25; });
        probs.moneyBags = Hidden(Pickup(level, "MoneyBag", new Vector3(14, 0, 2), c => c.moneyBagVideo = true));
        probs.healthKit = Hidden(Pickup(level, "HealthKit", new Vector3(-14, 0, 2), c => c.healthKitVideo = true));
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>The monster: it wanders on its NavMeshAgent; its "eyes" (a child, so that
    /// PlayerForAI finds the Monster as the eyes' parent) hold the sight trigger that reaches 12
    /// ahead. The trigger is on "Ignore Raycast", so the sight line starts clear of it.</summary>
    static void Monster(Transform level, Vector3 at)
    {
        GameObject go = Make("Monster", level, at);
        Add<NavMeshAgent>(go, a => a.stoppingDistance = 0.5f);
        Add<Animator>(go);
        Add<AudioSource>(go);
        GameObject eyes = Make("eyes", go.transform, new Vector3(0, 1.8f, 0));
        eyes.layer = LayerMask.NameToLayer("Ignore Raycast");
        Add<BoxCollider>(eyes, b => { b.isTrigger = true; b.center = new Vector3(0, 0, 6); b.size = new Vector3(8, 3, 12); });
        Add<Monster>(go, m =>
        {
            m.eyes = eyes.transform;
            m.growl = Source(go.transform, "Growl", new AudioClip("growl"));
            m.regularSpeed = 3.5f;
            m.runSpeed = 5f;
            m.regularAnimSpeed = 1f;
            m.runAnimSpeed = 1.5f;
            m.maxNavDistance = 60f;
            Clips(m);
        });
    }
}
