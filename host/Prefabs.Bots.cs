using System.Collections.Generic;
using System.Linq;
using DranoVel;
using UnityEngine;
using UnityEngine.AI;
using static Build;

/// <summary>The bots of the matches and the enemies of the single maps.</summary>
public static partial class Scenes
{
    /// <summary>A bot of the match (networked, with Mob), a ghost-mode bot or an enemy of the single
    /// maps: the DranoVel AI on a NavMeshAgent, a body and a head hit box. The match bots are tagged
    /// "Player" on the players' layer, so that the other team's bots find them as they find players;
    /// they shoot by raycast from their gun. The ghost bots fire their one bullet; the skeleton
    /// strikes in melee and falls apart when it dies.</summary>
    static GameObject Soldier(string name, int team, bool networked)
    {
        bool ranged = name != "Skeleton";
        GameObject go = Make(name, null, networked ? "Player" : "Enemy");
        go.layer = LayerMask.NameToLayer("Ignore Raycast");
        Add<PhotonView>(go);
        Add<CapsuleCollider>(go, c => c.isTrigger = true);
        Add<Rigidbody>(go, r => r.isKinematic = true);
        Add<NavMeshAgent>(go, a => { a.speed = 3.5f; a.stoppingDistance = 1.5f; });
        Animator animator = Add<Animator>(go);
        AudioSource audio = Add<AudioSource>(go);
        Add<Enemy_Master>(go, m => m.networked = networked);
        Add<PlayerNetworkInfo>(go, p => { p.teamID = team; p.playerName = name; });
        Add<Enemy_Sounds>(go, s => s._audioSource = audio);
        Add<Enemy_Health>(go, h =>
        {
            h.maxHealth = h.enemyHealth = ranged ? 200 : 150;
            h.prize = 10;
            h.unitXp = 20;
            h.dropRandom = !ranged;
            h.dropChance = 20;
        });
        Add<Enemy_Attack>(go, a =>
        {
            a.rangerClass = ranged;
            a.bulletEmitter = Make("BulletEmitter", go.transform, new Vector3(0, 1.4f, 0.5f)).transform;
            if (networked)
            {
                a.attackRate = 0.3f; a.AttackDamage = 40; a.bulletClip = 30;
                a.randomRange = true; a.minRandomRange = 10; a.maxRandomRange = 20;
            }
            else if (ranged)
            {
                a.attackRate = 1.5f; a.attackRegularRange = 15;
                a.bullet = Make("Bullet", go.transform);
                a.bullet.layer = LayerMask.NameToLayer("Ignore Raycast");
                Add<SphereCollider>(a.bullet, c => { c.isTrigger = true; c.radius = 0.1f; });
                a.bulletRigidBody = Add<Rigidbody>(a.bullet, r => r.useGravity = false);
                a.bulletForwardForce = 40;
                Add<BulletScript>(a.bullet);
                Add<BulletFlight>(a.bullet);
                a.bullet.SetActive(false);
            }
            else { a.attackRate = 1f; a.AttackDamage = 100; a.attackRegularRange = 3.5f; }
        });
        Add<Enemy_Detection>(go, d =>
        {
            d.playerLayer = LayerMask.GetMask("Ignore Raycast", "Player");
            d.sightLayer = LayerMask.GetMask("Default", "Ignore Raycast", "Player");
            d.enabled = !networked;
        });
        Add<Enemy_NavWander>(go, n => n.enabled = !networked);
        Add<Enemy_NavPursue>(go, n => n.enabled = !networked);
        Add<Enemy_DestinationReached>(go, n => n.enabled = !networked);
        Add<Enemy_NavPause>(go);
        Add<AttackClipEvent>(go);
        var hitBoxes = new List<Collider>();
        foreach (var (box, collider, multiplier) in HitBoxes(go.transform))
        {
            hitBoxes.Add(collider);
            Add<Enemy_TakeDamage>(box, t => t.damageMultiplier = multiplier);
            if (networked) Add<HitBox>(box, h => h.damageMultiplier = multiplier);
        }
        Add<Enemy_Reset>(go, r => r.hitBox = hitBoxes.ToArray());
        go.GetComponent<Enemy_Detection>().head = go.transform.Find("Head");
        Add<Enemy_Dismemberment>(go, d =>
        {
            if (ranged) return;
            d.dismembermentActive = true;
            d.objectToDismember = new[] { "Skull", "Arm" }.Select((part, i) => Make(part, go.transform, new Vector3(0.3f * i, 1.7f - i * 0.5f, 0))).ToArray();
            d.parentTransform = d.objectToDismember.Select(o => go.transform).ToArray();
            d.collider = d.objectToDismember.Select(o => (Collider)Add<BoxCollider>(o, b => { b.size = Vector3.one * 0.3f; b.enabled = false; })).ToArray();
            d._rigidbody = d.objectToDismember.Select(o => Add<Rigidbody>(o, r => { r.isKinematic = true; r.useGravity = false; })).ToArray();
        });
        if (networked)
        {
            Add<SoldierAnimation>(go, s => s.anim = animator);
            Add<Mob>(go, m => m.teamID = team);
        }
        Fill(go, new Dictionary<string, int> { ["dostFlagMaterial"] = 4, ["bayrakTextures"] = 16 },
            new[] { "nameLabelTransform" }, RunTime);
        return go;
    }
}

/// <summary>Stands for the attack clip's animation event: when the attack animation that
/// Enemy_Master's attack event starts reaches its hit, the engine calls the method the clip
/// names — Enemy_Attack.OnEnemyAttack for a melee enemy, Enemy_Attack.Shot for an offline ranged
/// one (a networked bot has already shot by raycast).</summary>
public class AttackClipEvent : MonoBehaviour
{
    Enemy_Master master;
    Enemy_Attack attack;

    void OnEnable()
    {
        master = GetComponent<Enemy_Master>();
        attack = GetComponent<Enemy_Attack>();
        master.EventEnemyAttack += Hit;
    }

    void OnDisable() => master.EventEnemyAttack -= Hit;

    void Hit()
    {
        if (!attack.rangerClass) attack.OnEnemyAttack();
        else if (!master.networked) attack.Shot();
    }
}

/// <summary>The physics engine's part for a fired bullet: its Rigidbody, unless kinematic or
/// asleep, carries it along at its velocity.</summary>
public class BulletFlight : MonoBehaviour
{
    void Update()
    {
        Rigidbody body = GetComponent<Rigidbody>();
        if (!body.isKinematic && !body.IsSleeping()) transform.position += body.velocity * Time.deltaTime;
    }
}
