/*
 * Loads the game's data from the JSON files in the Data folder beside the program and turns it
 * into the objects the scripts expect: weapon and armor stats, gun prices, quests, countries with
 * their bot names, and map names. Read keeps each parsed root by file name, so each file is read
 * from disk once per run and later calls reuse it. Weapon expands every upgrade series from a few
 * numbers into one entry per level. Skill names and quest types choose fields by reflection, so a
 * name with no matching field throws instead of being ignored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The data the scenes hand to the scripts, read from the JSON files in src/Data (copied beside the
/// program as Data/): weapon stats, the armor, gun prices, quests, countries with their bot names, maps.
/// </summary>
public static class GameData
{
    /// <summary>
    /// Every weapon gets 30 upgrade levels; the armor takes its count from its own "levels" value
    /// instead.
    /// </summary>
    const int WeaponLevels = 30;

    static readonly Dictionary<string, JsonElement> files = new Dictionary<string, JsonElement>();

    /// <summary>A data file, read and parsed once.</summary>
    static JsonElement Read(string file) => files.TryGetValue(file, out JsonElement root) ? root
        : files[file] = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file))).RootElement;

    /// <summary>SilahSecim.weaopanStats / NGUI_Control.weaopanStats, in gunIndex order.</summary>
    public static WeaponStats[] Weapons() =>
        Read("weapons.json").GetProperty("weapons").EnumerateArray().Select(w => Weapon(w, WeaponLevels)).ToArray();

    /// <summary>SilahSecim.armorStat.</summary>
    public static WeaponStats Armor()
    {
        // The armor is built like a weapon, from the "armor" object of weapons.json.
        JsonElement a = Read("weapons.json").GetProperty("armor");
        return Weapon(a, a.GetProperty("levels").GetInt32());
    }

    /// <summary>SilahSecim.gunPrices, by gunIndex.</summary>
    public static int[] GunPrices() =>
        Read("weapons.json").GetProperty("weapons").EnumerateArray().Select(w => w.GetProperty("price").GetInt32()).ToArray();

    /// <summary>QuestManager.questObjeleri.</summary>
    public static QuestObject[] Quests() =>
        Read("quests.json").GetProperty("quests").EnumerateArray().Select(q =>
        {
            QuestObject quest = ScriptableObject.CreateInstance<QuestObject>();
            quest.questType = Enum.Parse<QuestObject.QuestType>(q.GetProperty("questType").GetString());
            quest.name = "Quest " + quest.questType;
            int[] goals = q.GetProperty("goals").EnumerateArray().Select(g => g.GetInt32()).ToArray();
            // The goals go into the QuestObject field named exactly as the quest type's enum
            // value.
            typeof(QuestObject).GetField(quest.questType.ToString()).SetValue(quest, goals);
            quest.odul = q.GetProperty("odul").GetSingle();
            return quest;
        }).ToArray();

    /// <summary>NGUI_Control.ulkeInfo: country names and flag sprite names by country index.</summary>
    public static UlkeInfo Countries()
    {
        JsonElement[] countries = Read("countries.json").GetProperty("countries").EnumerateArray().ToArray();
        UlkeInfo info = ScriptableObject.CreateInstance<UlkeInfo>();
        ((UnityEngine.Object)info).name = "Countries";
        info.name = countries.Select(c => c.GetProperty("name").GetString()).ToArray();
        info.spriteName = countries.Select(c => c.GetProperty("sprite").GetString()).ToArray();
        return info;
    }

    /// <summary>ConnectMenu.dostRakipUlkeIsimleri: each country's bot names, by country index.</summary>
    public static Names[] BotNames() =>
        Read("countries.json").GetProperty("countries").EnumerateArray()
            .Select(c => new Names { names = c.GetProperty("names").EnumerateArray().Select(n => n.GetString()).ToArray() }).ToArray();

    /// <summary>ConnectMenu.mapsNames (and the names of availableMaps).</summary>
    public static string[] Maps() =>
        Read("maps.json").GetProperty("maps").EnumerateArray().Select(m => m.GetString()).ToArray();

    /// <summary>Builds one WeaponStats; the upgrade series are expanded from their base and step.</summary>
    static WeaponStats Weapon(JsonElement e, int levels)
    {
        WeaponStats w = ScriptableObject.CreateInstance<WeaponStats>();
        // WeaponStats' own name field hides the object's name; the cast on the next line sets the
        // object name to the same text.
        w.name = e.GetProperty("name").GetString();
        ((UnityEngine.Object)w).name = w.name;
        w.damage = Number(e, "damage");
        w.fireRate = Number(e, "fireRate");
        w.moveSpeed = Number(e, "moveSpeed");
        w.capacity = Number(e, "capacity");
        w.maxCapacity = Number(e, "maxCapacity");
        w.level = (int)Number(e, "level");
        w.reloadTime = Number(e, "reloadTime");
        w.rentCount = (int)Number(e, "rentCount");

        // Each series needs at least two numbers (base, step), and upgradeChance needs three
        // (base, step, floor); fewer throw when the loop indexes them.
        float[] cost = Series(e, "upgradeCost"), chance = Series(e, "upgradeChance"), dmg = Series(e, "upgradeDamage");
        w.upgradeCost = new int[levels];
        w.upgradeChance = new int[levels];
        w.upgradeDamage = new float[levels];
        for (int i = 0; i < levels; i++)
        {
            // Example: cost [100, 50] gives 100 at level 0 and 200 at level 2; the cast drops any
            // fraction.
            w.upgradeCost[i] = (int)(cost[0] + cost[1] * i);
            // Example: chance [90, 5, 20] gives 90 at level 0 and 40 at level 10, and stays at 20
            // from level 14 on.
            w.upgradeChance[i] = (int)Math.Max(chance[2], chance[0] - chance[1] * i);
            // Example: damage [10, 0.5] gives 11 at level 3 (10 + floor(1.5)). The 1e-4 keeps a
            // product that should be whole, such as 0.1 × 30, from flooring one too low.
            w.upgradeDamage[i] = dmg[0] + (float)Math.Floor(dmg[1] * i + 1e-4);
        }

        // Skills are optional; each names a bool field of WeaponStats that is set to true.
        if (e.TryGetProperty("skills", out JsonElement skills))
            foreach (JsonElement skill in skills.EnumerateArray())
                typeof(WeaponStats).GetField(skill.GetString()).SetValue(w, true);
        return w;
    }

    /// <summary>
    /// A missing stat reads as 0.
    /// </summary>
    static float Number(JsonElement e, string property) =>
        e.TryGetProperty(property, out JsonElement v) ? v.GetSingle() : 0f;

    static float[] Series(JsonElement e, string property) =>
        e.GetProperty(property).EnumerateArray().Select(v => v.GetSingle()).ToArray();
}
