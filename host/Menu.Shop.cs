using UnityEngine;
using static Build;

/// <summary>The weapon shop and the skins (J05-J10).</summary>
public static partial class Scenes
{
    static void MenuShop(Transform ui, MenuSetup setup)
    {
        SilahSecim shop = Add<SilahSecim>(Make("Shop", ui), s =>
        {
            s.weaopanStats = GameData.Weapons();
            s.armorStat = GameData.Armor();
            s.gunPrices = GameData.GunPrices();
        });
        Add<SkinSistemi>(Make("Skins", ui));
        foreach (var (field, size) in new[] { ("stars", 30), ("starsUpgrade", 30), ("gunLevelText", 21), ("equippedTexts", 21),
            ("pistolToggles", 5), ("smgToggles", 5), ("rifleToggles", 7), ("sniperToggles", 4),
            ("pistols", 5), ("smgs", 5), ("rifles", 7), ("snipers", 4), ("invertoryPistol", 5), ("invertoryPrimary", 16),
            ("SilahSecim.gunMaterials", 21), ("SkinSistemi.gunMaterials", 21), ("gunTextures0", 21), ("skins", 22), ("kilitler", 22),
            ("gun0upgrade0power", 30), ("gun0upgrade1power", 30), ("gun0upgrade2power", 30) })
            setup.sizes[field] = size;
        setup.after.Add(() => shop.yetersizGunLvl.AddComponent<UILabel>());
    }
}
