using System.Collections.Generic;
using System.Linq;
using DranoVel;
using UnityEngine;
using static Build;

/// <summary>The single-player level of the maps "Single0" on and "Tutor": pooled enemies, checkpoints,
/// proximity spawners with their doors, pickups, and the tutorial's hazards.</summary>
public static partial class Scenes
{
    /// <summary>The single-player level: pooled enemies, a proximity spawner for each checkpoint.</summary>
    static void SinglePlayerLevel(Transform manager, int map)
    {
        Add<Enemy_Pooling>(Make("EnemyPooling", manager), pool =>
        {
            foreach (var f in typeof(Enemy_Pooling).GetFields())
                if (f.FieldType == typeof(GameObject[])) f.SetValue(pool, new GameObject[0]);
            var skeletons = new GameObject[3];
            for (int i = 0; i < skeletons.Length; i++)
            {
                skeletons[i] = Object.Instantiate(Engine.Prefab("Skeleton"));
                skeletons[i].SetActive(false);
            }
            pool.skeleton0 = skeletons;
        });
        const int areas = 3;
        MonsterSpawnerManager spawners = Add<MonsterSpawnerManager>(Make("MonsterSpawnerManager", manager), m => m.spawners = new GameObject[areas]);
        CheckpointManager checkpoints = Add<CheckpointManager>(Make("CheckpointManager", manager), c => c.checkpoints = new Transform[areas + 1]);
        Transform level = Make("Level").transform;
        for (int i = 0; i <= areas; i++)
        {
            int id = i;
            GameObject point = Make("Checkpoint" + i, level, new Vector3(0, 0, i * 40));
            Add<BoxCollider>(point, b => { b.isTrigger = true; b.size = new Vector3(6, 4, 2); });
            Add<Checkpoint>(point, c => { c.checkpointID = id; c.endGamePoint = id == areas; });
            Make("Marker", point.transform);
            checkpoints.checkpoints[i] = point.transform;
            if (i == areas) break;

            GameObject doorway = Make("Door" + i, level, new Vector3(0, 0, i * 40 + 30));
            DoorManager door = Add<DoorManager>(doorway, d =>
            {
                d.collider = Add<BoxCollider>(doorway, b => { b.isTrigger = true; b.size = new Vector3(6, 4, 4); b.enabled = false; });
                d.door = Make("Panel", doorway.transform).transform;
                Add<BoxCollider>(d.door.gameObject, b => b.size = new Vector3(6, 4, 0.5f));
                d._audioSource = Add<AudioSource>(doorway);
                d.openSound = new AudioClip("doorOpen");
                d.enabled = false;
            });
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
                sp.isDoor = true;
                sp.doorScript = door;
            });
            spawner.SetActive(false);
            spawners.spawners[i] = spawner;

            Pickup(level, "Health" + i, new Vector3(3, 0, i * 40 + 5), c => { c.health = true; c.count = 200; });
            Pickup(level, "Ammo" + i, new Vector3(-3, 0, i * 40 + 5), c => c.ammo = true);
        }
        if (map < 0)
        {
            Add<TutorBox>(Make("TutorBox", level, new Vector3(0, 0, 10)), t => t.boxColider = Add<BoxCollider>(t.gameObject, b => { b.isTrigger = true; b.size = new Vector3(6, 4, 2); }));
            GameObject trap = Make("Trap", level, new Vector3(0, 0, 20));
            Add<BoxCollider>(trap, b => { b.isTrigger = true; b.size = new Vector3(2, 1, 2); });
            Add<TrapSound>(trap, t => t.audioSource = Source(trap.transform, "TrapAudio", new AudioClip("trapClip")));
            Add<Trap>(trap);
            GameObject water = Make("Water", level, new Vector3(10, 0, 20));
            Add<BoxCollider>(water, b => { b.isTrigger = true; b.size = new Vector3(6, 2, 6); });
            Add<Water>(water);
        }
    }

    static void Pickup(Transform parent, string name, Vector3 at, System.Action<CollectAmmo> kind)
    {
        GameObject box = Make(name, parent, at);
        GameObject trigger = Make("Trigger", box.transform);
        Add<BoxCollider>(trigger, b => { b.isTrigger = true; b.size = new Vector3(1.5f, 2, 1.5f); });
        Add<CollectAmmo>(trigger, c => { c.parent = box; kind(c); });
    }
}
