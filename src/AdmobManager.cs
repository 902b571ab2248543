/*
 * Keeps one persistent instance that creates an interstitial, a native express view and a banner
 * in Start, and offers methods to show, hide and rebuild them. The native and banner views are
 * hidden by their load callbacks, so they appear only after ShowNative or ShowBanner. reklamHazir
 * turns true when a native view loads and false when AdmobGoster shows the interstitial. A closed
 * interstitial is destroyed and requested again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour {

    /// <summary>
    /// Read only in Start, so it must be set before the first frame; changing it later has no
    /// effect on the ids.
    /// </summary>
    public bool test;

    private string adUnitId = string.Empty;

    InterstitialAd interstitial;
    string adUnitId_Native = "YOUR_NATIVE_AD_UNIT_ID";
    string adUnitId_Banner = "YOUR_BANNER_AD_UNIT_ID";
    string adUnitId_Interstitial = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    NativeExpressAdView nativeExpressAdView;
    float randomDelay=0;

    BannerView bannerView;

    /// <summary>
    /// Set true only by ReklamYuklendiNative and cleared only by AdmobGoster; Showinterstitial
    /// leaves it unchanged.
    /// </summary>
    public bool reklamHazir;

    public static AdmobManager Instance;
    /// <summary>
    /// The first instance is stored in Instance and kept across scene loads; any later copy
    /// destroys its own game object.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // The swap happens before the three requests below because each request reads its id field
        // when it builds the ad.
        if (test)
        {
            adUnitId_Native = "ca-app-pub-3940256099942544/2177258514";
            adUnitId_Banner = "ca-app-pub-3940256099942544/6300978111";
            adUnitId_Interstitial = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        }

        RequestInterstitial();
        RequestNativeExpressAdView();
        RequestBanner();
    }

    IEnumerator ReklamKontrol()
    {
        yield return new WaitForSeconds(2);
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(ReklamKontrol());
    }

    /// <summary>
    /// Each call builds a new InterstitialAd, overwrites the field and attaches both handlers to
    /// the new object only. The previous object is not destroyed here, so callers destroy it first.
    /// </summary>
    private void RequestInterstitial()
    {

        interstitial = new InterstitialAd(adUnitId_Interstitial);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.OnAdLoaded += ReklamYuklendi_interstitial;
        interstitial.OnAdClosed += ReklamKapatildi_interstitial;
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// If the ad has not finished loading, nothing is shown and no retry is queued.
    /// </summary>
    public void Showinterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }

    }

    public void ReklamYuklendi_interstitial(object sender, System.EventArgs args)
    {

        Debug.Log("Reklam Yuklendi interstitial");
    }

    public void ReklamKapatildi_interstitial(object sender, System.EventArgs args)
    {
        // Destroys the closed interstitial and requests a new one now, and the coroutine below
        // replaces it again after one second.
        interstitial.Destroy();
        RequestInterstitial();
        StartCoroutine(ReklamYenile_Interstitial());
        Debug.Log("Reklam Kapatildi interstitial");
    }

    /// <summary>
    /// The field is read after each wait, so it destroys and replaces whichever interstitial is
    /// current at that moment.
    /// </summary>
    IEnumerator ReklamYenile_Interstitial()
    {
        yield return new WaitForSeconds(0.5f);
        interstitial.Destroy();
        yield return new WaitForSeconds(0.5f);
        RequestInterstitial();
        Debug.Log("RequestInterstitial tekrar yapildi");
    }

    /// <summary>
    /// Like Showinterstitial, but clears reklamHazir, and only when the ad was actually shown.
    /// </summary>
    public void AdmobGoster()
    {
        if (interstitial.IsLoaded())
        {
            reklamHazir = false;
            interstitial.Show();
        }
    }


    void RequestNativeExpressAdView()
    {
        StartCoroutine(RequestNativeExpressAdView_Coroutine());
    }
    /// <summary>
    /// The 280 by 250 view is centred on screen; ReklamYuklendiNative hides it once it loads.
    /// </summary>
    IEnumerator RequestNativeExpressAdView_Coroutine()
    {

        this.nativeExpressAdView = new NativeExpressAdView(adUnitId_Native, new AdSize(280, 250), AdPosition.Center);
        nativeExpressAdView.OnAdLoaded += ReklamYuklendiNative;
        nativeExpressAdView.LoadAd(new AdRequest.Builder().Build());

        yield return new WaitForSeconds(0.1f);

    }

    /// <summary>
    /// Also attached to views rebuilt by NativeYenile, so every reload hides the view again and
    /// sets reklamHazir.
    /// </summary>
    void ReklamYuklendiNative(object sender, System.EventArgs args)
    {
        Debug.Log("ReklamYuklendiNative CALLBACK");
        StartCoroutine(HideNative_Coroutine());
        reklamHazir = true;
    }
    /// <summary>
    /// Hide is called three times, 0.5 s apart, over about one second; each call reads the field,
    /// so a view replaced in between is the one hidden.
    /// </summary>
    IEnumerator HideNative_Coroutine()
    {
        nativeExpressAdView.Hide();
        yield return new WaitForSeconds(0.5f);
        nativeExpressAdView.Hide();
        yield return new WaitForSeconds(0.5f);
        nativeExpressAdView.Hide();
        yield return new WaitForSeconds(0.5f);
    }



    public void NativeYenile()
    {
        StartCoroutine(NativeYenile_Coroutine());
    }

    /// <summary>
    /// Destroys the current view and builds a new one 0.1 s later; the new view is hidden again on
    /// load, so ShowNative is needed afterwards.
    /// </summary>
    IEnumerator NativeYenile_Coroutine()
    {
        yield return new WaitForSeconds(0.1f);
        nativeExpressAdView.Destroy();
        yield return new WaitForSeconds(0.1f);
        this.nativeExpressAdView = new NativeExpressAdView(adUnitId_Native, new AdSize(280, 250), AdPosition.Center);
        nativeExpressAdView.OnAdLoaded += ReklamYuklendiNative;   
        nativeExpressAdView.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// Depends on Start having created the view; the field is null before that.
    /// </summary>
    public void ShowNative()
    {
        nativeExpressAdView.Show();
    }

    public void HideNative()
    {
        nativeExpressAdView.Hide();
    }


   

    void RequestBanner()
    {
       
        StartCoroutine(RequestBanner_Coroutine());

    }

    /// <summary>
    /// A standard-size banner at the top of the screen, hidden by BannerYUklendi as soon as it
    /// loads.
    /// </summary>
    IEnumerator RequestBanner_Coroutine()
    {

            bannerView = new BannerView(adUnitId_Banner, AdSize.Banner, AdPosition.Top);
           
            bannerView.OnAdLoaded += BannerYUklendi;
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);

        yield return new WaitForSeconds(0.1f);

    }

    void BannerYUklendi(object sender, System.EventArgs args)
    {
        Debug.Log("BannerYUklendi CALLBACK");
        StartCoroutine(HideBanner_Coroutine());
    }

    IEnumerator HideBanner_Coroutine()
    {
        bannerView.Hide();
        yield return new WaitForSeconds(0.5f);
        bannerView.Hide();
        yield return new WaitForSeconds(0.5f);
        bannerView.Hide();
        yield return new WaitForSeconds(0.5f);
    }

    public void ShowBanner()
    {
        bannerView.Show();
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }

    public void RefreshBanner()
    {
        StartCoroutine(BannerYenile());
    }

    /// <summary>
    /// Hides, destroys and rebuilds the banner with 0.1 s between steps; the new banner is hidden
    /// on load, so ShowBanner must follow to display it.
    /// </summary>
    IEnumerator BannerYenile()
    {
        bannerView.Hide();
        yield return new WaitForSeconds(0.1f);
        bannerView.Destroy();

        yield return new WaitForSeconds(0.1f);


        bannerView = new BannerView(adUnitId_Banner, AdSize.Banner, AdPosition.Top);

        bannerView.OnAdLoaded += BannerYUklendi;
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }


}
