using UnityEngine;
using UnityEngine.Advertisements;
public class UnityAds : MonoBehaviour
{
    public static UnityAds Static; //STATIC SINGLETON

    public bool reklamYuklendi;
    public bool gostermeyeHazir;
    public float bekleme = 5f;

    public bool interstialYuklediHazir;
    float beklemeInsterstial = 100;



    void Awake()
    {
        if (Static == null)
        {
            Static = this;
        }
        else if (Static != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(transform.gameObject);

        if (Advertisement.isSupported)
        {
#if UNITY_ANDROID
            Advertisement.Initialize("YOUR_ANDROID_GAME_ID", false);
#else
            Advertisement.Initialize("YOUR_IOS_GAME_ID", false);
#endif
        }
        else
        {
        }
    }
    void Start()
    {
        PlayerPrefs.SetInt("FromNext", 0);//Reklam aciksada 1 ver (LEVELS MENU)
        PlayerPrefs.SetInt("ServisSordu", 0);//Hesap service secimden sonra reklam icin
    }
    void Update()
    {
        if (Advertisement.IsReady())
        {
            bekleme = bekleme - 1 * Time.deltaTime;
            beklemeInsterstial = beklemeInsterstial - 1 * Time.deltaTime;
        }
        else
        {
            beklemeInsterstial = 100;
            bekleme = 5;
        }

        if (Advertisement.IsReady() && beklemeInsterstial < 0)
        {
            interstialYuklediHazir = true;
        }
        else
        {
            interstialYuklediHazir = false;
        }

        if (Advertisement.IsReady())
        {
            reklamYuklendi = true;
        }
        else
        {
            reklamYuklendi = false;
        }

        if (reklamYuklendi && bekleme < 0)
        {
            gostermeyeHazir = true;
        }
        else
        {
            gostermeyeHazir = false;
        }
    }
    public void VideoReklami_RentInGame()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = result =>
            {
                switch (result)
                {
                    case ShowResult.Finished:
                        NGUI_Control.Static.GiveWeapon();
                        bekleme = 5;
                        beklemeInsterstial = 100;
                        break;
                    case ShowResult.Skipped:
                        bekleme = 5;
                        beklemeInsterstial = 100;
                        break;
                    case ShowResult.Failed:
                        beklemeInsterstial = 100;
                        bekleme = 5;
                        break;
                }
            }
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    public void VideoSkipable()
    {
        if (beklemeInsterstial<0)
        {
            if (Advertisement.IsReady("video"))
            {
                var options = new ShowOptions
                {
                    resultCallback = result =>
                    {
                        beklemeInsterstial = 100;
                        
                    }
                };
                Advertisement.Show("video", options);
                
            }
        }
    }

    public void VideoReklamiGosterMoney(int gelenID)
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = result =>
                {
                    switch (result)
                    {
                        case ShowResult.Finished:
                            switch (gelenID)
                            {
                                case 0:
                                    CoinController.Static.AddCoin(100); 
                                    break;
                                case 1:
                                    CoinController.Static.AddCoin(200);
                                    break;
                                case 2:
                                    CoinController.Static.AddCoin(400);
                                    break;
                                case 3:
                                    CoinController.Static.AddCoin(800);
                                    break;
                            }
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                        case ShowResult.Skipped:
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            Debug.Log("Ad skipped. Son, I am dissapointed in you");
                            break;
                        case ShowResult.Failed:
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            Debug.Log("I swear this has never happened to me before");
                            break;
                    }
                }
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    public void VideoReklami_Rent()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = result =>
                {
                    SilahSecim.Static.yetersizParaEkrani.SetActive(false);
                    switch (result)
                    {
                        case ShowResult.Finished:
                            SilahSecim.Static.Rent();
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                        case ShowResult.Skipped:
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                        case ShowResult.Failed:
                            beklemeInsterstial = 100;
                            bekleme = 5;
                            break;
                    }                    
                }
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    public void VideoReklami_Checkpoint()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = result =>
                {
                    switch (result)
                    {
                        case ShowResult.Finished:
                            NGUI_Control.Static.ApplyCheckpoint_UnityAds();
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                        case ShowResult.Skipped:
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                        case ShowResult.Failed:
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                    }
                }
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    public void VideoReklami_NonSkip()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = result =>
                {
                    switch (result)
                    {
                        case ShowResult.Finished:
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                        case ShowResult.Skipped:
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                        case ShowResult.Failed:
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                    }
                }
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    //Para kasasi icin sonrasý bekleme
    public void VideoReklami_MoneyBag()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = result =>
                {
                    switch (result)
                    {
                        case ShowResult.Finished:
                            NGUI_Control.Static.MoneyBagVideoIzlendi();
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                        case ShowResult.Skipped:
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                        case ShowResult.Failed:
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                    }
                }
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    //Health kasasi icin sonrasý bekleme
    public void VideoReklami_HealthKit()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = result =>
                {
                    switch (result)
                    {
                        case ShowResult.Finished:
                            NGUI_Control.Static.HealthVideoIzlendi();
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                        case ShowResult.Skipped:
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                        case ShowResult.Failed:
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                    }
                }
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    public void VideoReklami_Case()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = result =>
                {
                    switch (result)
                    {
                        case ShowResult.Finished:
                            SkinSistemi.Static.OpenCaseVideo();
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                        case ShowResult.Skipped:
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                        case ShowResult.Failed:
                            bekleme = 5;
                            beklemeInsterstial = 100;
                            break;
                    }
                }
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    public void VideoReklami_Chance()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = result =>
                {
                    switch (result)
                    {
                        case ShowResult.Finished:
                            SilahSecim.Static.IncreaseChance();
                            bekleme = 5;
                            break;
                        case ShowResult.Skipped:
                            bekleme = 5;
                            break;
                        case ShowResult.Failed:
                            bekleme = 5;
                            break;
                    }
                }
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    public void VideoReklami_Chance_1()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = result =>
                {
                    switch (result)
                    {
                        case ShowResult.Finished:
                            SilahSecim.Static.IncreaseChance_1();
                            bekleme = 5;
                            break;
                        case ShowResult.Skipped:
                            bekleme = 5;
                            break;
                        case ShowResult.Failed:
                            bekleme = 5;
                            break;
                    }
                }
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    public void VideoMultiSon()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = result =>
                {
                    bekleme = 5;
                }
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    //Oyun sonu Ciftle reklami
    public void VideoGetDouble()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = result =>
                {
                    switch (result)
                    {
                        case ShowResult.Finished:
                            NGUI_Control.Static.DoubleOdulVer();
                            bekleme = 5;
                            break;
                    }
                }
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }


    public void OyunSonuVideo()
    {
        if (Advertisement.IsReady("video"))
        {
            var options = new ShowOptions {
                resultCallback = result =>
                {
                    beklemeInsterstial = 100;
                }
            };
            Advertisement.Show("video", options);
        }
    }
}
