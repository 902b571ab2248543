using System.Globalization;
using System.Linq;
using DranoVel;
using UnityEngine;
using Xunit;

/// <summary>Shooting from the HUD buttons, kills and rewards, taking damage, death and
/// respawn, health kits and regeneration, in a quick-play match against the bots.</summary>
public class CombatTests
{
    static string Hud(string field) => Game.Do("show NGUI_Control." + field);
    static int Pref(string key) => PlayerPrefs.GetInt(key);
    static PlayerNetwork Me => GameSettings.rc.ourPlayer;
    static string At(string verb, Vector3 p) => Game.Do(string.Create(CultureInfo.InvariantCulture, $"{verb} {p.x} {p.y} {p.z}"));

    /// <summary>A quick-play match with our player spawned and the four bots in it; the bots stand
    /// still (their AI stopped as they come) so that only our shots and hits count. Returns those
    /// of the other team.</summary>
    static Enemy_Health[] Match(params (string, object)[] prefs)
    {
        Game.Menu(("PlayerName", "X"));
        Random.InitState(2);
        foreach (var (key, value) in prefs) Game.Do("set PlayerPrefs." + key + " " + value);
        Game.Do("tap ConnectMenu.GameSelectEkraniAc");
        Game.Do("tap ConnectMenu.QuickJoinTDM");
        Enemy_Health[] bots = new Enemy_Health[0];
        // A bot that has just come is bulletproof for 2.6 s.
        for (int i = 0, wait = 6; i < 120 && wait > 0; i++, wait -= bots.Length == 4 ? 1 : 0)
        {
            Engine.Run(0.5f);
            bots = Engine.Objects().Select(g => g.GetComponent<Enemy_Health>()).Where(h => h).ToArray();
            foreach (Enemy_Health bot in bots) bot.GetComponent<Enemy_Master>().stopAI = true;
        }
        Assert.True(Me && bots.Length == 4);
        return bots.Where(h => h.GetComponent<PlayerNetworkInfo>().teamID != GameSettings.ourTeam).ToArray();
    }

    /// <summary>Stands 4 m from the bot, the other bots behind it (raised by 15 cm to aim at its
    /// head), faces it and holds the fire button until it falls.</summary>
    static void Shoot(Enemy_Health bot, bool head = false)
    {
        Game.Do("tap NGUI_Control.AteseBasla");
        for (int i = 0; i < 60 && bot.enemyHealth > 0; i++)
        {
            Vector3 p = bot.transform.position;
            Vector3 away = p - Engine.Objects().Where(g => g.GetComponent<Enemy_Health>() && g != bot.gameObject)
                .Select(g => g.transform.position).OrderBy(q => (q - p).sqrMagnitude).First();
            away.y = 0;
            At("walk", p + away.normalized * 4 + new Vector3(0, head ? 0.15f : 0, 0));
            At("look", p);
            Engine.Run(0.1f);
        }
        Game.Do("tap NGUI_Control.AtesiDurdur");
    }

    [Fact]
    public void ShootingKillsTwoBotsAsADoubleCountedForTheRewardTable_ReloadRefills_ChangeWeaponSwitches()
    {
        Enemy_Health[] bots = Match();
        Assert.Equal("30 / 120", Hud("WeaponAndAmmoText"));
        Shoot(bots[0]);
        Shoot(bots[1]);
        Engine.Run(1.5f);
        Assert.Equal((0, 0), (bots[0].enemyHealth, bots[1].enemyHealth));
        Assert.Equal("[FF0000]" + bots[1].GetComponent<PlayerNetworkInfo>().playerName + "[-]", Hud("vurulanNGUI[0]"));
        Assert.Equal("[00FF00]X[-]", Hud("vuranNGUI[1]"));
        Assert.Equal("DOUBLE KILL 2 1", Hud("combotext") + " " + RewardSystem.Static.killSayisi + " " + RewardSystem.Static.doubleSayisi);
        Assert.Equal(new[] { 2, 2, 1, 1, 0, 2 * bots[0].unitXp }, new[] { "Kills_Stat", "Kill", "DoubleKillStat", "killDouble_Count", "TotalCoin", "ToplananEXP" }.Select(Pref));
        // The clip lost a bullet a shot; a reload fills it from the reserve, bullet for bullet.
        int[] ammo = Hud("WeaponAndAmmoText").Split(" / ").Select(int.Parse).ToArray();
        Assert.InRange(ammo[0], 1, 29);
        Game.Do("tap NGUI_Control.Reload");
        Engine.Run(2.1f);
        Assert.Equal("30 / " + (ammo[1] - (30 - ammo[0])), Hud("WeaponAndAmmoText"));
        Game.Do("tap NGUI_Control.ChangeWeapon");
        Engine.Run(0.2f);
        Assert.Equal("Glock 20 / 120", Me.playerWeapons.currentSelectedWeapon.name + " " + Hud("WeaponAndAmmoText"));
    }

    [Fact]
    public void HeadHitsDoubleTheDamage_AKillAfterTheComboWindowIsASingleKill()
    {
        Enemy_Health[] bots = Match();
        Shoot(bots[0], head: true);
        Engine.Run(1.2f);
        // MAC-10: 16 a hit, 32 on the head.
        Assert.Equal((0, (bots[0].maxHealth + 31) / 32 * 32), (bots[0].enemyHealth, Pref("damage_Count")));
        Assert.Equal("32 active 1", Hud("hudTexts[0]") + " " + Hud("comboKill_Headshot") + " " + RewardSystem.Static.headshotSayisi);
        Assert.Equal(new[] { 1, 1 }, new[] { "HeadShots_Stat", "headshot_Count" }.Select(Pref));
        Assert.Contains(Game.Sounds(), s => s.Contains("headShot"));
        Engine.Run(5f);
        Shoot(bots[1]);
        Assert.Equal("KILL 0", Hud("combotext") + " " + Pref("DoubleKillStat"));
    }

    [Fact]
    public void HitsTakeArmorThenHp_KitsHealToTheCap_DeathShowsTheKillCamAndRespawns()
    {
        Enemy_Health bot = Match()[0];
        HitBox body = Me.GetComponentInChildren<HitBox>();
        int botId = bot.GetComponent<PlayerNetworkInfo>().playerID;
        // A bot's shot, as its AI lands it on our hit box.
        void Hit(int damage) { body.DamageFromAI(new float[] { damage, 0 }, body.transform.position, botId); Engine.Run(1.1f); }
        Hit(100);
        Assert.Equal("1000 50 active", Hud("hpText") + " " + Hud("armorText") + " " + Hud("energyBarGo"));
        Hit(600);
        Assert.Equal("450 0 active", Hud("hpText") + " " + Hud("armorText") + " " + Hud("kanEffectEkranGo"));
        Game.Do("tap NGUI_Control.CanVer");
        Engine.Run(3.1f);
        Assert.Equal("1000 +1 active inactive", Hud("hpText") + " " + Hud("healthKalanLabel") + " " + Hud("healthButtonGO") + " " + Hud("kanEffectEkranGo"));
        Game.Do("tap NGUI_Control.CanVer");
        Assert.Equal("+0 inactive", Hud("healthKalanLabel") + " " + Hud("healthButtonGO"));
        Hit(1500);
        Assert.Equal("active " + bot.GetComponent<PlayerNetworkInfo>().playerName + " MAC-10 4 Sec.",
            string.Join(" ", Hud("killCamGO"), Hud("killerName"), Hud("gunName"), Hud("respawnTimeTextDeathInGame")));
        Assert.Equal(1, Pref("Deaths_Stat"));
        Assert.False(Me);
        Engine.Run(6.5f);
        Assert.True(Me);
        Assert.Equal("1000 150 inactive", Hud("hpText") + " " + Hud("armorText") + " " + Hud("killCamGO"));
    }

    [Fact]
    public void RegenerationStopsAtTheCaps()
    {
        Match(("healthRegenerationSkill", 1), ("armorRegenenerationSkill", 1), ("ArmorValue", 165));
        Me.DamageAI(new float[] { 195, 0 }, 0);
        Engine.Step();
        Assert.Equal((970, 0), (GameSettings.rc.currentHP, GameSettings.rc.currentArmor));
        Engine.Run(6f);
        Assert.Equal("1000 165", Hud("hpText") + " " + Hud("armorText"));
    }
}

