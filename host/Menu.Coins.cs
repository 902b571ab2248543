using UnityEngine;
using static Build;

/// <summary>Coins, the spin wheel, quests and the free-coin videos.</summary>
public static partial class Scenes
{
    static void MenuCoins(Transform ui, MenuSetup setup)
    {
        Add<CoinController>(Make("Coins", ui));
        Add<VideoAdsController>(Make("VideoAds", ui));

        // The spin: its timers, the spin button, the notice on the menu, and the wheel: a strip of 29
        // prize slots that the TweenPosition slides under the pointer (each slot ticks SpinSound) until
        // the last slot, the one SpinReward awards, stops there; its end pays the prize.
        GameObject spin = Make("Spin", ui);
        Add<IntegrationTimedRewards>(spin);
        NiobiumStudios.TimedRewardsInterface timed = Add<NiobiumStudios.TimedRewardsInterface>(spin);
        Transform wheel = ui.Find("SpinWheel");
        Vector3 pointer = ui.Find("Pointer").localPosition;
        Add<SpinReward>(spin, r =>
        {
            r.internetDurum = true;
            r.bildirimGO = Make("SpinBildirim", ui);
            r.spinButtonGO = Make("SpinButton", spin.transform);
            // The spin button turns the wheel and takes the free spin.
            Add<UIButton>(r.spinButtonGO, b => { b.onClick.Add(new EventDelegate(r, "Spin")); b.onClick.Add(new EventDelegate(timed, "SpinAl")); });
            r.odulTexts = new UILabel[29];
            for (int i = 0; i < r.odulTexts.Length; i++)
            {
                UILabel slot = r.odulTexts[i] = Label(wheel, "Odul" + i);
                slot.transform.localPosition = new Vector3(pointer.x + 1f + i, pointer.y, 0);
                slot.tag = "Spin";
                Add<BoxCollider>(slot.gameObject, c => c.size = new Vector3(0.2f, 0.2f, 0.2f));
                Add<Rigidbody>(slot.gameObject, body => body.isKinematic = true);
            }
            r.tweenPositionSpin = Add<TweenPosition>(wheel.gameObject, t =>
            {
                t.from = wheel.localPosition;
                t.to = wheel.localPosition - new Vector3(r.odulTexts.Length, 0, 0);
                t.duration = 4f;
                t.enabled = false;
                t.onFinished.Add(new EventDelegate(r, "OduluVer"));
            });
        });

        GameObject quests = Make("Quests", ui);
        Add<QuestController>(quests);
        QuestManager manager = Add<QuestManager>(quests, q => { q.questObjeleri = GameData.Quests(); q.bildirimGO = Make("QuestBildirim", ui); });
        setup.after.Add(() =>
        {
            foreach (var (button, method) in new[] { (manager.getButton0, "GetReward0"), (manager.getButton1, "GetReward1"), (manager.getButton2, "GetReward2") })
                button.GetComponent<UIButton>().onClick.Add(new EventDelegate(manager, method));
        });

        // The free-money panel ConnectMenu opens: four video buttons, each passing the turn to the next.
        GameObject free = Build.Screen("FreeMoneyPanel", ui);
        GameObject.Find("ConnectMenu").GetComponent<ConnectMenu>().freeMoneyPanel = free;
        var videos = new TimedVideo[4];
        for (int i = 0; i < videos.Length; i++)
            videos[i] = Child<TimedVideo>(free.transform, "TimedVideo" + i, v =>
            {
                v.id = i;
                v.siradaki = i == 0;
                v.msToWait = 3600000;
                v.videoTimer = Label(v.transform, "VideoTimer");
                v.videoButton = Add<UIButton>(v.gameObject, b => b.onClick.Add(new EventDelegate(v, "WatchVideo")));
            });
        for (int i = 0; i + 1 < videos.Length; i++) videos[i].sonrakiTimedVideo = videos[i + 1];
    }
}
