using System.Collections.Generic;
using UnityEngine;
using static Build;

/// <summary>The menu's scripts with the fields the menu scene fills.</summary>
public static partial class Scenes
{
    /// <summary>What an area of the menu asks of the common fill: array sizes, objects that start
    /// active, and wiring to do once every field is filled.</summary>
    sealed class MenuSetup
    {
        public readonly Dictionary<string, int> sizes = new Dictionary<string, int>();
        public readonly List<string> active = new List<string>();
        public readonly List<System.Action> after = new List<System.Action>();
    }

    static void MenuScripts(Transform ui)
    {
        var setup = new MenuSetup();
        Add<UnityAds>(Make("UnityAds"));
        Add<AdmobManager>(Make("AdmobManager"));
        MenuProfile(ui, setup);
        MenuMatchmaking(ui, setup);
        MenuCoins(ui, setup);
        MenuShop(ui, setup);
        MenuFacebook(ui, setup);
        Fill(setup.sizes, setup.active.ToArray());
        foreach (System.Action wire in setup.after) wire();
    }

    /// <summary>A row of the custom lobby's room list.</summary>
    static GameObject RoomRow()
    {
        GameObject row = Make("RoomRow");
        Add<UIWidget>(row);
        Add<UIToggle>(row, t => t.group = 7);
        foreach (string label in new[] { "RoomNameText", "GameModeText", "PlayersText", "Map" }) Label(row.transform, label);
        return row;
    }
}
