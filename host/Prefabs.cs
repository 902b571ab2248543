using System.Collections.Generic;
using System.Linq;
using DranoVel;
using UnityEngine;
using UnityEngine.AI;
using static Build;

/// <summary>The prefabs the scripts load by name, and the pooled enemies of the single maps.</summary>
public static partial class Scenes
{
    /// <summary>Fields the scripts set at run time: the prefab leaves them empty.</summary>
    static readonly string[] RunTime = { "myTarget", "pv", "tMin", "ourPlayer", "currentSelectedWeapon", "target" };

    /// <summary>A soldier's body and head hit boxes on the "HitBox" layer, with their damage multipliers.</summary>
    static (GameObject box, BoxCollider collider, int multiplier)[] HitBoxes(Transform owner) =>
        new[] { ("Body", 1f, 1), ("Head", 1.7f, 2) }.Select(p =>
        {
            GameObject box = Make(p.Item1, owner, new Vector3(0, p.Item2, 0));
            box.layer = LayerMask.NameToLayer("HitBox");
            BoxCollider collider = Add<BoxCollider>(box, b => b.size = new Vector3(0.6f, p.Item1 == "Head" ? 0.3f : 1.4f, 0.6f));
            return (box, collider, p.Item3);
        }).ToArray();

    static void Prefabs()
    {
        Engine.RegisterPrefab("_RoomController", () =>
        {
            GameObject go = Make("_RoomController");
            Add<PhotonView>(go);
            Add<RoomController>(go);
            Add<MultiplayerChat>(go);
            Add<BuyMenu>(go);
            Add<OptionsSettings>(go, o => o.enabled = false);
            GameObject board = Make("WindowScoreboard", go.transform);
            Add<Scoreboard>(board);
            Fill(go, null, null, RunTime);
            return go;
        });
        Engine.RegisterPrefab("Player", Player);
        Engine.RegisterPrefab("SoldierA", () => Soldier("SoldierA", 1, true));
        Engine.RegisterPrefab("SoldierB", () => Soldier("SoldierB", 2, true));
        Engine.RegisterPrefab("Skeleton", () => Soldier("Skeleton", 2, false));
        foreach (var (name, team) in new[] { ("GhostA", 1), ("GhostB", 2) })
            Engine.RegisterPrefab(name, () =>
            {
                GameObject go = Soldier(name, team, false);
                Add<RakipIsimB>(go, r => r.nameText = Child<UnityEngine.UI.Text>(go.transform, "NameTag"));
                return go;
            });
    }
}
