using UnityEngine;
using static Build;

/// <summary>Coins, the spin wheel, quests and the free-coin videos (J11, J12, J14, J17).</summary>
public static partial class Scenes
{
    static void MenuCoins(Transform ui, MenuSetup setup)
    {
        Add<CoinController>(Make("Coins", ui));
        GameObject spin = Make("Spin", ui);
        Add<IntegrationTimedRewards>(spin);
        Add<NiobiumStudios.TimedRewardsInterface>(spin);
        Add<SpinReward>(spin, r => r.internetDurum = true);
        GameObject quests = Make("Quests", ui);
        Add<QuestController>(quests);
        Add<QuestManager>(quests, q => q.questObjeleri = GameData.Quests());

        Transform free = Make("FreeMoney", ui).transform;
        TimedVideo next = null;
        for (int i = 3; i >= 0; i--)
        {
            TimedVideo video = Child<TimedVideo>(free, "TimedVideo" + i, v => { v.id = i; v.siradaki = i == 0; });
            video.sonrakiTimedVideo = next;
            next = video;
        }
        Add<VideoAdsController>(free.gameObject);
        setup.sizes["odulTexts"] = 29;
    }
}
