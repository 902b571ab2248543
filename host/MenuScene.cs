using System.Collections.Generic;
using UnityEngine;
using static Build;

/// <summary>The menu's scripts with the fields the menu scene fills.</summary>
public static partial class Scenes
{
    static void MenuScripts(Transform ui)
    {
        Add<UnityAds>(Make("UnityAds"));
        Add<AdmobManager>(Make("AdmobManager"));
        Add<FB_Manager>(Make("FB_Manager"));
        Add<FacebookManager>(Make("FacebookManager"));

        GameObject menu = Make("ConnectMenu");
        Add<OptionsSettings>(menu, o => o.enabled = false);
        string[] maps = GameData.Maps();
        Add<ConnectMenu>(menu, c =>
        {
            c.mapsNames = maps;
            c.availableMaps = System.Array.ConvertAll(maps, m => new ConnectMenu.AvailableMaps { mapName = m });
            c.dostRakipUlkeIsimleri = GameData.BotNames();
            c.roomControllerPrefab = Engine.Prefab("_RoomController");
            c.roomObje = Engine.Prefab("RoomRow");
            c.roomObjeParent = Make("RoomGrid", ui);
            Add<UIGrid>(c.roomObjeParent, g => g.cellHeight = 60);
            c.rooms = new GameObject[0];
        });

        Add<CoinController>(Make("Coins", ui));
        Add<StatisticManager>(Make("Stats", ui));
        Add<VersionControl>(Make("Version", ui));
        Add<SilahSecim>(Make("Shop", ui), s =>
        {
            s.weaopanStats = GameData.Weapons();
            s.armorStat = GameData.Armor();
            s.gunPrices = GameData.GunPrices();
        });
        Add<SkinSistemi>(Make("Skins", ui));
        GameObject spin = Make("Spin", ui);
        Add<IntegrationTimedRewards>(spin);
        Add<NiobiumStudios.TimedRewardsInterface>(spin);
        Add<SpinReward>(spin, r => r.internetDurum = true);
        GameObject quests = Make("Quests", ui);
        Add<QuestController>(quests);
        Add<QuestManager>(quests, q => q.questObjeleri = GameData.Quests());
        Add<Purchaser>(Make("Purchaser", ui));
        Add<LigSistemi>(Make("Lig", ui));
        Add<GPS_AKI>(Make("Leaderboards", ui));
        Add<GraphicManager>(Make("Graphics", ui));
        Add<RankCounter>(Make("Rank", ui));
        Add<FBscript>(Make("Facebook", ui));
        Add<SinglePlayer>(Make("SinglePlayer", ui));

        Transform free = Make("FreeMoney", ui).transform;
        TimedVideo next = null;
        for (int i = 3; i >= 0; i--)
        {
            TimedVideo video = Child<TimedVideo>(free, "TimedVideo" + i, v => { v.id = i; v.siradaki = i == 0; });
            video.sonrakiTimedVideo = next;
            next = video;
        }
        Add<VideoAdsController>(free.gameObject);

        Fill(new Dictionary<string, int>
        {
            ["quickMapsDM"] = maps.Length, ["quickMapsTM"] = maps.Length + 1, ["quickMapsVS"] = maps.Length,
            ["quickMapsNation"] = maps.Length, ["customMaps"] = maps.Length, ["SecilenMap"] = maps.Length + 1,
            ["stars"] = 30, ["starsUpgrade"] = 30, ["gunLevelText"] = 21, ["equippedTexts"] = 21,
            ["pistolToggles"] = 5, ["smgToggles"] = 5, ["rifleToggles"] = 7, ["sniperToggles"] = 4,
            ["pistols"] = 5, ["smgs"] = 5, ["rifles"] = 7, ["snipers"] = 4,
            ["invertoryPistol"] = 5, ["invertoryPrimary"] = 16,
            ["SilahSecim.gunMaterials"] = 21, ["SkinSistemi.gunMaterials"] = 21, ["gunTextures0"] = 21,
            ["skins"] = 22, ["kilitler"] = 22, ["odulTexts"] = 29,
            ["singleMaps"] = SingleMaps, ["kaliteToggles"] = 3, ["rankIconlari"] = 7, ["arkadasCompletedIcons"] = 5, ["arkadasProgressIcons"] = 5,
            ["gun0upgrade0power"] = 30, ["gun0upgrade1power"] = 30, ["gun0upgrade2power"] = 30,
        }, new[] { "girisEkrani", "gold_money_buttons", "playButton", "maskot" });
        GameObject.Find("UI Root/Shop").GetComponent<SilahSecim>().yetersizGunLvl.AddComponent<UILabel>();
        ConnectMenu connect = menu.GetComponent<ConnectMenu>();
        int group = 1;
        foreach (UIToggle[] toggles in new[] { connect.quickMapsDM, connect.quickMapsTM, connect.quickMapsVS, connect.quickMapsNation, connect.customMaps })
        {
            foreach (UIToggle t in toggles) t.group = group;
            toggles[0].value = true;
            group++;
        }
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
