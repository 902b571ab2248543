using System.Collections.Generic;
using System.Linq;
using DranoVel;
using UnityEngine;
using UnityEngine.AI;
using static Build;

/// <summary>The player prefab.</summary>
public static partial class Scenes
{
    /// <summary>The player: tagged and named "Player", moved by a CharacterController, with a gun
    /// for every weapon of the data (primaries 5-20, secondaries 0-4) and body and head hit boxes.
    /// The root is on the "Player" layer, so the monster's sight line (to his feet) hits it; its
    /// controller is narrower than the hit boxes, so shots at the body hit those first.</summary>
    static GameObject Player()
    {
        GameObject go = Make("Player", null, "Player");
        go.layer = LayerMask.NameToLayer("Player");
        Add<PhotonView>(go);
        Add<CharacterController>(go, c => { c.center = new Vector3(0, 1, 0); c.radius = 0.25f; });
        Add<PlayerNetworkInfo>(go);
        Add<PlayerForAI>(go);
        Add<PlayerNetwork>(go, p => p.recoveryParticle = Child<ParticleSystem>(go.transform, "Recovery"));
        Transform guns = Make("Guns", go.transform).transform;
        WeaponStats[] stats = GameData.Weapons();
        WeaponSet Gun(int index) => new WeaponSet
        {
            firstPersonWeapon = Child<WeaponScript>(guns, stats[index].name, w =>
            {
                Add<AudioSource>(w.gameObject, a => a.clip = new AudioClip("shot"));
                Add<SilahSes>(w.gameObject, Clips);
                w.gameObject.SetActive(false);
            })
        };
        Add<PlayerWeapons>(go, w =>
        {
            w.weaponStats = stats;
            w.primaryWeapons = Enumerable.Range(5, 16).Select(Gun).ToArray();
            w.secondaryWeapons = Enumerable.Range(0, 5).Select(Gun).ToArray();
            w.hitLayers = LayerMask.GetMask("Default", "Enemy", "HitBox");
        });
        foreach (var (box, _, multiplier) in HitBoxes(go.transform))
        {
            box.tag = "Body";
            Add<HitBox>(box, h => h.damageMultiplier = multiplier);
        }
        Fill(go, null, null, RunTime);
        return go;
    }

    /// <summary>The combat parts of a map's HUD as the scene sets them: the combo and headshot
    /// banners fade out (the combo banner's fade ends in ComboLabelKapa), the kill cam names the
    /// killer's gun by its weapon id, the fight buttons and the health kits.</summary>
    static void CombatHud(NGUI_Control hud)
    {
        foreach (GameObject banner in new[] { hud.comboKillGO, hud.comboKill_Headshot })
            Add<TweenAlpha>(banner, t => { t.from = 1f; t.to = 0f; t.duration = 1.5f; t.enabled = false; });
        hud.comboKillGO.GetComponent<TweenAlpha>().onFinished.Add(new EventDelegate(hud, "ComboLabelKapa"));
        hud.gunNames = hud.weaopanStats.Select(w => w.name).ToArray();
        // The fight buttons show (the tutorial hides them at its start); two health kits a match.
        foreach (GameObject button in new[] { hud.fireButtonGO, hud.reloadButtonGO, hud.aimButtonGO, hud.changeButtonGO, hud.healthButtonGO })
            button.SetActive(true);
        hud.toplamCanKutusu = 2;
    }
}
