/*
 * Weapon asset made from the Create menu under "Weapon", holding base combat values, upgrade
 * arrays and boolean skill flags; it has no methods, so other code must read and apply these
 * values.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Weapon")]
public class WeaponStats : ScriptableObject
{
    public string  name;
    public float   damage;
    public float   fireRate;
    public float   moveSpeed;
    public float   capacity;
    public float   maxCapacity;
    public int     level;
    public float   reloadTime;
    /// <summary>
    /// The three upgrade arrays are separate fields, and nothing here checks that their lengths
    /// match.
    /// </summary>
    public int[]   upgradeCost;
    public int[]   upgradeChance;
    public float[] upgradeDamage;
    public int     rentCount;

    // Special Skills
    public bool vampireHitSkill;
    public bool healthRegenerationSkill;
    public bool criticalStrikeChanceSkill;
    public bool criticalBulletSkill;
    public bool armorHitSkill;
    public bool armorRegenenerationSkill;
    public bool zoomSkill;
    public bool headHunterSkill;
    public bool speedMoveSkill;
    public bool chargeShotSkill;
    public bool extraHeathKitSkill;
}
