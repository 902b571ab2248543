using UnityEngine;
using static Build;

/// <summary>Facebook: FB_Manager, FacebookManager and FBscript.</summary>
public static partial class Scenes
{
    static void MenuFacebook(Transform ui, MenuSetup setup)
    {
        Add<FB_Manager>(Make("FB_Manager"));
        Add<FacebookManager>(Make("FacebookManager"));
        Add<FBscript>(Make("Facebook", ui));
        // Three referral icons: FriendCheckIconsDuzenle marks 3 - (target - friends) of them.
        foreach (var (field, size) in new[] { ("arkadasCompletedIcons", 3), ("arkadasProgressIcons", 3) }) setup.sizes[field] = size;
    }
}
