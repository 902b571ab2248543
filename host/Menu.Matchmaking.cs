/*
 * Wires the menu's matchmaking onto the ConnectMenu that MenuProfile created, which is why
 * MenuScripts calls MenuProfile first: GameObject.Find needs the object to exist. The method sets
 * the room prefabs and grid, adds the league and single-player scripts, records the toggle array
 * sizes, and queues the toggle grouping for after the common fill.
 */
using UnityEngine;
using static Build;

/// <summary>The menu's matchmaking: quick play, custom lobby, bot match, single player and the
/// tutorial.</summary>
public static partial class Scenes
{
    static void MenuMatchmaking(Transform ui, MenuSetup setup)
    {
        ConnectMenu connect = GameObject.Find("ConnectMenu").GetComponent<ConnectMenu>();
        connect.roomControllerPrefab = Engine.Prefab("_RoomController");
        connect.roomObje = Engine.Prefab("RoomRow");
        connect.roomObjeParent = Make("RoomGrid", ui);
        Add<UIGrid>(connect.roomObjeParent, g => g.cellHeight = 60);
        Add<LigSistemi>(Make("Lig", ui));
        // The prize of the single campaign: the AK-47.
        SinglePlayer single = Add<SinglePlayer>(Make("SinglePlayer", ui), p => p.gunIndex = 12);
        int maps = connect.mapsNames.Length;
        // For example, with 4 maps: DM, VS and custom get 4 toggles, TM and SecilenMap get 5,
        // nations get 11, and singleMaps gets 5.
        foreach (var (field, size) in new[] { ("quickMapsDM", maps), ("quickMapsTM", maps + 1), ("quickMapsVS", maps),
            ("quickMapsNation", 11), ("customMaps", maps), ("SecilenMap", maps + 1), ("singleMaps", SingleMaps) })
            setup.sizes[field] = size;
        setup.after.Add(() =>
        {
            // The five arrays take radio groups 1 to 5, and each starts with its first toggle on;
            // the single-map toggles share group 6.
            int group = 1;
            foreach (UIToggle[] toggles in new[] { connect.quickMapsDM, connect.quickMapsTM, connect.quickMapsVS, connect.quickMapsNation, connect.customMaps })
            {
                foreach (UIToggle t in toggles) t.group = group;
                toggles[0].value = true;
                group++;
            }
            foreach (UIToggle t in single.singleMaps) t.group = group;
            connect.roomNameLabel.text = "Press here to type";
        });
    }
}
