/*
 * Creates the ConnectMenu object that later menu areas look up by name, so MenuScripts runs this
 * method first. The ConnectMenu gets the map names and bot names, the profile scripts go under the
 * UI, sizes and start-active names are recorded for the fill, and the quality toggles and
 * control-settings screen are wired afterwards.
 */
using UnityEngine;
using static Build;

/// <summary>The menu's hub (ConnectMenu), profile, statistics, settings, version check and shop
/// exchange.</summary>
public static partial class Scenes
{
    static void MenuProfile(Transform ui, MenuSetup setup)
    {
        GameObject menu = Make("ConnectMenu");
        Add<OptionsSettings>(menu, o => o.enabled = false);
        string[] maps = GameData.Maps();
        ConnectMenu cm = Add<ConnectMenu>(menu, c =>
        {
            c.mapsNames = maps;
            // There is one AvailableMaps entry per map, in the same order as mapsNames.
            c.availableMaps = System.Array.ConvertAll(maps, m => new ConnectMenu.AvailableMaps { mapName = m });
            c.dostRakipUlkeIsimleri = GameData.BotNames();
        });
        Add<StatisticManager>(Make("Stats", ui));
        Add<VersionControl>(Make("Version", ui));
        Add<Purchaser>(Make("Purchaser", ui));
        Add<GPS_AKI>(Make("Leaderboards", ui));
        GraphicManager graphics = Add<GraphicManager>(Make("Graphics", ui));
        Add<RankCounter>(Make("Rank", ui));
        // These sizes also give the three quality toggles that the queued step below puts in group
        // 9.
        foreach (var (field, size) in new[] { ("kaliteToggles", 3), ("rankIconlari", 6) }) setup.sizes[field] = size;
        // The quality toggles are one radio group, as the settings screen lays them out.
        setup.after.Add(() => { foreach (UIToggle t in graphics.kaliteToggles) t.group = 9; });
        // The control-settings screen: the HUD's six buttons where the HUD has them by default.
        setup.after.Add(() => Add<KontrolAyarlari>(cm.kontrolSettingEkrani, k =>
        {
            k.cm = cm;
            // Makes a named child UISprite on the KontrolAyarlari object at the given local
            // position.
            UISprite Button(string name, float x, float y)
            {
                UISprite b = Child<UISprite>(k.transform, name);
                b.transform.localPosition = new Vector3(x, y, 0);
                return b;
            }
            k.fireButton = Button("FireButton", 0.8f, -0.3f);
            k.aimButton = Button("AimButton", 0.6f, -0.1f);
            k.reloadButton = Button("ReloadButton", 0.6f, -0.45f);
            k.weaponButton = Button("WeaponButton", 0.4f, -0.45f);
            k.jumpButton = Button("JumpButton", 0.8f, 0f);
            k.healthButton = Button("HealthButton", -0.8f, -0.3f);
        }));
        // These names go to Fill as objects that start active.
        setup.active.AddRange(new[] { "girisEkrani", "gold_money_buttons", "playButton", "maskot" });
    }
}
