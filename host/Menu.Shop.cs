/*
 * Builds the weapon shop and the skin screens. One Material is created per weapon, in weapon
 * order, and the same array instance goes to SilahSecim, to the gun models and to SkinSistemi, so
 * all three refer to the same material objects. The weapon scene holds four category groups of
 * models; the skin screen holds a case whose scale tween ends in OpenedCase. The queued wiring
 * then moves each category's toggles into its table, gives each table its own radio group, and
 * reparents the skill icons into the skill grid.
 */
using UnityEngine;
using static Build;

/// <summary>The weapon shop and the skins.</summary>
public static partial class Scenes
{
    static void MenuShop(Transform ui, MenuSetup setup)
    {
        WeaponStats[] weapons = GameData.Weapons();
        // One material a gun (its skin decal and upgrade glow), dragged into both scripts.
        Material[] gunMaterials = System.Array.ConvertAll(weapons, w => new Material { name = w.name });
        GameObject shopGo = Make("Shop", ui);
        // The weapon scene: a model group a category, a model a gun, each glowing by its level.
        GameObject scene = Make("silahSahnesi", shopGo.transform);
        SilahSecim shop = Add<SilahSecim>(shopGo, s =>
        {
            s.weaopanStats = weapons;
            s.armorStat = GameData.Armor();
            s.gunPrices = GameData.GunPrices();
            s.gunMaterials = gunMaterials;
            s.silahSahnesi = scene;
            s.silahSahnesi_TweenPos = Add<TweenPosition>(scene, t => t.enabled = false);
        });
        // Creates a category group under the weapon scene holding count models for weapons first
        // to first+count-1. Each model gets its weapon's material and a _RimPower effect going
        // from 0 to 4, and the group object comes back through the out parameter.
        GameObject[] Models(string group, int first, int count, out GameObject models)
        {
            models = Make(group, scene.transform);
            var guns = new GameObject[count];
            for (int i = 0; i < count; i++)
            {
                // This is declared inside the loop body, so each closure keeps its own index
                // rather than the shared i.
                int index = first + i;
                guns[i] = Make(weapons[index].name, models.transform);
                Add<MeshRenderer>(guns[i], r => r.sharedMaterial = gunMaterials[index]);
                Add<UpgradeMaterialEffect>(guns[i], u => { u.weaponIndex = index; u.propertyName = "_RimPower"; u.floatValues = new[] { 0f, 4f }; });
            }
            return guns;
        }
        // The groups cover pistols 0-4, SMGs 5-9, rifles 10-16 and snipers 17-20: 21 guns. That
        // matches the 21-sized arrays below and the 5/5/7/4 toggle counts; invertoryPrimary's 16
        // is 5+7+4.
        shop.pistols = Models("pistolModels", 0, 5, out shop.pistolModels);
        shop.smgs = Models("smgModels", 5, 5, out shop.smgModels);
        shop.rifles = Models("rifleModels", 10, 7, out shop.rifleModels);
        shop.snipers = Models("sniperModels", 17, 4, out shop.sniperModels);

        // The skin screen: the case screen holds the closed case, whose tween ends in OpenedCase.
        GameObject skinsGo = Make("Skins", ui);
        SkinSistemi skins = Add<SkinSistemi>(skinsGo, k =>
        {
            k.gunMaterials = gunMaterials;
            // There are 22 textures, named Skin0 to Skin21.
            k.skins = new Texture[22];
            for (int i = 0; i < k.skins.Length; i++) k.skins[i] = new Texture2D(1, 1) { name = "Skin" + i };
            k.caseEkrani = Screen("caseEkrani", skinsGo.transform);
            k.caseClosed = Make("caseClosed", k.caseEkrani.transform);
            k.caseOpened = Screen("caseOpened", k.caseEkrani.transform);
            k.gelenSkin = Child<UITexture>(k.caseOpened.transform, "gelenSkin");
            k.caseTweenScale = Add<TweenScale>(k.caseClosed, t => { t.from = Vector3.one; t.to = Vector3.one * 1.2f; t.duration = 1f; t.enabled = false; });
        });
        // The case's scale tween (1 to 1.2 over one second) calls OpenedCase on SkinSistemi when
        // it finishes.
        skins.caseTweenScale.onFinished.Add(new EventDelegate(skins, "OpenedCase"));

        foreach (var (field, size) in new[] { ("stars", 30), ("starsUpgrade", 30), ("gunLevelText", 21), ("equippedTexts", 21),
            ("pistolToggles", 5), ("smgToggles", 5), ("rifleToggles", 7), ("sniperToggles", 4),
            ("invertoryPistol", 5), ("invertoryPrimary", 16), ("gunTextures0", 21), ("kilitler", 22),
            ("gun0upgrade0power", 30), ("gun0upgrade1power", 30), ("gun0upgrade2power", 30) })
            setup.sizes[field] = size;
        setup.active.AddRange(new[] { "pistolTable", "gunStatButtons" });
        setup.after.Add(() =>
        {
            shop.yetersizGunLvl.AddComponent<UILabel>();
            // A category's toggles sit in its table, one group a table, the first on; a change calls the table's method.
            var tables = new (UIToggle[] toggles, GameObject table, string method)[] { (shop.pistolToggles, shop.pistolTable, "UITogglePistol"),
                (shop.smgToggles, shop.smgTable, "UIToggleSMG"), (shop.rifleToggles, shop.rifleTable, "UIToggleRIFLE"), (shop.sniperToggles, shop.sniperTable, "UIToggleSNIPER") };
            // Table g takes radio group 20+g, so the pistols take 20 and the snipers take 23.
            for (int g = 0; g < tables.Length; g++)
            {
                var (toggles, table, method) = tables[g];
                foreach (UIToggle t in toggles)
                {
                    // Passing false keeps each toggle's local position under its new parent.
                    t.transform.SetParent(table.transform, false);
                    t.group = 20 + g;
                }
                // The first toggle is set on before the onChange delegates are added, so this
                // setting calls none of the table methods.
                toggles[0].value = true;
                foreach (UIToggle t in toggles) t.onChange.Add(new EventDelegate(shop, method));
            }
            // The ten skill icons are moved under skillGrid, keeping their local positions.
            foreach (GameObject icon in new[] { shop.vampireHitGO, shop.healthRegeneretionGO, shop.healthKitGO, shop.scopeGO, shop.speedGO,
                shop.criticalChanceGO, shop.criticalBulletGO, shop.armorVampireGO, shop.armoregenerationGO, shop.headHunterGO })
                icon.transform.SetParent(shop.skillGrid.transform, false);
        });
    }
}
