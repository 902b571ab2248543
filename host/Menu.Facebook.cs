using UnityEngine;
using static Build;

/// <summary>Facebook: FB_Manager, FacebookManager and FBscript (J15).</summary>
public static partial class Scenes
{
    static void MenuFacebook(Transform ui, MenuSetup setup)
    {
        Add<FB_Manager>(Make("FB_Manager"));
        Add<FacebookManager>(Make("FacebookManager"));
        Add<FBscript>(Make("Facebook", ui));
        foreach (var (field, size) in new[] { ("arkadasCompletedIcons", 5), ("arkadasProgressIcons", 5) }) setup.sizes[field] = size;
    }
}
