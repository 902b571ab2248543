using System.Collections.Generic;
using System.Linq;
using DranoVel;
using UnityEngine;
using UnityEngine.AI;
using static Build;

/// <summary>The bots of the matches and the enemies of the single maps.</summary>
public static partial class Scenes
{
    /// <summary>A bot of the match (networked, with Mob) or an enemy of the single maps: the
    /// DranoVel AI on a NavMeshAgent, a body and a head hit box.</summary>
    static GameObject Soldier(string name, int team, bool networked)
    {
        GameObject go = Make(name, null, networked ? "Untagged" : "Enemy");
        go.layer = LayerMask.NameToLayer("Ignore Raycast");
        Add<PhotonView>(go);
        Add<CapsuleCollider>(go, c => c.isTrigger = true);
        Add<Rigidbody>(go, r => r.isKinematic = true);
        Add<NavMeshAgent>(go, a => { a.speed = 3.5f; a.stoppingDistance = 1.5f; });
        Add<Animator>(go);
        AudioSource audio = Add<AudioSource>(go);
        Add<Enemy_Master>(go, m => m.networked = networked);
        Add<PlayerNetworkInfo>(go, p => { p.teamID = team; p.playerName = name; });
        Add<Enemy_Sounds>(go, s => s._audioSource = audio);
        Add<Enemy_Health>(go, h => { h.maxHealth = 1000; h.enemyHealth = 1000; h.prize = 10; h.unitXp = 20; });
        Add<Enemy_Attack>(go, a => { a.attackRate = 1f; a.AttackDamage = 100; a.attackRegularRange = 3.5f; });
        Add<Enemy_Detection>(go, d =>
        {
            d.playerLayer = LayerMask.GetMask("Ignore Raycast");
            d.sightLayer = LayerMask.GetMask("Default", "HitBox");
            d.enabled = !networked;
        });
        Add<Enemy_NavWander>(go, n => n.enabled = !networked);
        Add<Enemy_NavPursue>(go, n => n.enabled = !networked);
        Add<Enemy_DestinationReached>(go, n => n.enabled = !networked);
        Add<Enemy_NavPause>(go);
        var hitBoxes = new List<Collider>();
        foreach (var (part, y, multiplier) in new[] { ("Body", 1f, 1), ("Head", 1.7f, 2) })
        {
            GameObject box = Make(part, go.transform, new Vector3(0, y, 0));
            box.layer = LayerMask.NameToLayer("HitBox");
            hitBoxes.Add(Add<BoxCollider>(box, b => b.size = new Vector3(0.6f, part == "Head" ? 0.3f : 1.4f, 0.6f)));
            Add<Enemy_TakeDamage>(box, t => t.damageMultiplier = multiplier);
            if (networked) Add<HitBox>(box, h => h.damageMultiplier = multiplier);
        }
        Add<Enemy_Reset>(go, r => r.hitBox = hitBoxes.ToArray());
        Add<Enemy_Dismemberment>(go);
        if (networked)
        {
            Add<SoldierAnimation>(go);
            Add<Mob>(go, m => m.teamID = team);
        }
        Fill(go, new Dictionary<string, int> { ["dostFlagMaterial"] = 2, ["bayrakTextures"] = 16 },
            new[] { "nameLabelTransform" }, RunTime);
        go.GetComponent<Enemy_Detection>().head = go.transform.Find("Head");
        return go;
    }
}
