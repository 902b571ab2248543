/*
 * Runs the main-menu Facebook features: login and logout, the player's name and picture, a
 * one-time login reward, a friend referral reward screen and a native Android share. SDK work goes
 * through FacebookManager.Instance, and its ProfileName, ProfilePic and friendNames fields are
 * read here. The referral check compares the static arkadasSayisi with the HedefFriendCount value
 * stored in PlayerPrefs. Awake starts coroutines that refresh the menus once profile data arrives,
 * and Kontrol keeps starting a new copy of itself every 0.2 seconds.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;

public class FBscript : MonoBehaviour {

    public GameObject perde, maskot;

    public GameObject referLogOn;
    public UILabel referDetay;
    /// <summary>
    /// Static, so every instance shares it and it can be written without a reference to this
    /// component; this class only reads it.
    /// </summary>
    public static int arkadasSayisi;
    public GameObject menuLogOn,settingLogOut;
    public UILabel DialogUsername;
    public UITexture DialogProfilePic;
    public UITexture multiProfilePic;
    public Texture2D nullPhoto;
    public UILabel friendNames;

    // Paylaşılacak datalar.
    public string photoLinkSpain;
    public string photoLinkBrazil;
    /// <summary>
    /// Mirrors the FacebookReward PlayerPrefs key, which is 1 once the login reward is paid. It is
    /// read again from PlayerPrefs before each use.
    /// </summary>
    private bool facebookReward;

    public GameObject facebookOffer;

    public string photoLinkUSA = "https://lh3.googleusercontent.com/flWWQb6EzC9ObbcxWrozW-qPbe-U2EkyIZ3QYsw8aysMYosfhrs8DHt7hGsPkDHupRM=w300";
    public string photoLinkTurkey = "https://lh3.googleusercontent.com/flWWQb6EzC9ObbcxWrozW-qPbe-U2EkyIZ3QYsw8aysMYosfhrs8DHt7hGsPkDHupRM=w300";
    /// <summary>
    /// GonderilecekPhoto overwrites this with one of the per-language fields, based on the system
    /// language.
    /// </summary>
    private string photoLinkGonderilecek = "https://lh3.googleusercontent.com/flWWQb6EzC9ObbcxWrozW-qPbe-U2EkyIZ3QYsw8aysMYosfhrs8DHt7hGsPkDHupRM=w300";

    private string subject = "ONLINE STRIKE";
    private string body = "JOIN THE BATTLE! \n https://play.google.com/store/apps/details?id=com.evtenix.fps";

    // REFERAL SİSTEMİ
    private int ilkArkadasSayisi;
    /// <summary>
    /// Read again from the HedefFriendCount key whenever it is needed. It defaults to 0 when the
    /// key is absent, so any friend count meets it.
    /// </summary>
    private int hedefArkadasSayisi;
    public GameObject inviteButton;
    public GameObject getGoldsButton;
    /// <summary>
    /// Paired by index with arkadasProgressIcons, and FriendCheckIconsDuzenle shows exactly one
    /// icon of each pair.
    /// </summary>
    public GameObject[] arkadasCompletedIcons;
    public GameObject[] arkadasProgressIcons;
    public GameObject referPrizeEkrani;
    public GameObject girisEkrani;

    private bool fbOffer;

    void Awake()
    {
        // The SDK is started before DealWithFBMenus reads FB.IsLoggedIn, so the first menu state
        // matches any session that already exists.
        FacebookManager.Instance.InitFB();
        DealWithFBMenus(FB.IsLoggedIn);

		// Both waits are started by name, the same way DealWithFBMenus restarts them. Each one
		// polls until its FacebookManager field is non-null and then calls DealWithFBMenus.
		StartCoroutine("WaitForProfilePic");
        StartCoroutine("WaitForProfileName");

        // One call is enough: Kontrol starts a new copy of itself every 0.2 s.
        StartCoroutine(Kontrol());
        // Runs once, one second after Awake, to decide whether to show the login offer.
        StartCoroutine(FacebookOdulKontrol());
    }

    /// <summary>
    /// Builds an ACTION_SEND intent with the subject and body strings and starts it from Unity's
    /// current activity. It relies on AndroidJavaClass, so it works only in an Android player.
    /// </summary>
    public void ShareNative()
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        currentActivity.Call("startActivity", intentObject);
    }

    // refer ekranından davet gönderme işlemleri.
    public void ReferEkraniAc()
    {
        SoundController.Static.PlayClickSound();

        referPrizeEkrani.SetActive(true);
        referPrizeEkrani.GetComponent<TweenScale>().ResetToBeginning();
        referPrizeEkrani.GetComponent<TweenScale>().enabled = true;

        girisEkrani.SetActive(false);
        perde.SetActive(true);
        maskot.SetActive(false);
        // Friend data is requested only when logged in. Otherwise the screen opens with the counts
        // already shown.
        if(FB.IsLoggedIn)
            FacebookManager.Instance.GetFriendsPlayingTheGame();
    }

    public void ReferEkraniKapa()
    {
        SoundController.Static.PlayClickSound();

        girisEkrani.SetActive(true);
        girisEkrani.GetComponent<TweenScale>().ResetToBeginning();
        girisEkrani.GetComponent<TweenScale>().enabled = true;

        referPrizeEkrani.SetActive(false);
        perde.SetActive(false);

        maskot.SetActive(true);
    }

    public void CheckFriendReferSystem()
    {
        SoundController.Static.PlayClickSound();
        StartCoroutine(CheckFriendCoroutine());
    }

    /// <summary>
    /// Requests the friend list, then waits one second before reading arkadasSayisi. The comparison
    /// uses whatever count is held at that moment. For example, 3 friends with a target of 3 shows
    /// getGoldsButton and hides inviteButton.
    /// </summary>
    IEnumerator CheckFriendCoroutine()
    {
        if (FB.IsLoggedIn)
        {
            FacebookManager.Instance.GetFriendsPlayingTheGame();

            yield return new WaitForSeconds(1);

            hedefArkadasSayisi = PlayerPrefs.GetInt("HedefFriendCount", 0);

            if (arkadasSayisi >= hedefArkadasSayisi)
            {
                getGoldsButton.SetActive(true);
                inviteButton.SetActive(false);
            }
            else
            {
                getGoldsButton.SetActive(false);
                inviteButton.SetActive(true);
            }

            FriendCheckIconsDuzenle(arkadasSayisi, hedefArkadasSayisi);
        }
        else
        {
            // When not logged in, this starts the login flow instead, and the referral screen is
            // not updated in this call.
            FBlogin();
        }
        yield return null;
    }

    /// <summary>
    /// The parameter arkadasSayisi hides the static field of the same name. The icon arrays are
    /// walked by index in pairs.
    /// </summary>
    void FriendCheckIconsDuzenle(int arkadasSayisi, int hedefSayisi)
    {
        referDetay.text = arkadasSayisi + "/" + hedefSayisi;
        if (arkadasSayisi >= hedefSayisi)
        {
            for (int i = 0; i < arkadasCompletedIcons.Length; i++)
            {
                arkadasCompletedIcons[i].SetActive(true);
                arkadasProgressIcons[i].SetActive(false);
            }
            return;
        }
        else
        {
            for (int i = 0; i < arkadasProgressIcons.Length; i++)
            {
                arkadasProgressIcons[i].SetActive(true);
                arkadasCompletedIcons[i].SetActive(false);
            }
            // Assumes three icon pairs. For example, count 1 with target 3 gives k = 1: the first
            // pair shows completed and the other two show progress. A gap of 3 or more makes k 0
            // or less, so none are completed.
            int k = 3 - (hedefSayisi - arkadasSayisi);
            for (int i = 0; i < k; i++)
            {
                arkadasCompletedIcons[i].SetActive(true);
                arkadasProgressIcons[i].SetActive(false);
            }
        }
        

    }

    /// <summary>
    /// Adds 150 gold, marks every pair completed, closes the screen and writes 0 to
    /// FriendSystemRun. It then requests friends and redraws the counter against the stored target.
    /// The redraw uses the arkadasSayisi already held, because the request's result is not awaited.
    /// </summary>
    public void Get150Coins()
    {
        inviteButton.SetActive(true);
        getGoldsButton.SetActive(false);
        for (int i = 0; i < arkadasCompletedIcons.Length; i++)
        {
            arkadasCompletedIcons[i].SetActive(true);
            arkadasProgressIcons[i].SetActive(false);
        }
        ReferEkraniKapa();
        CoinController.Static.AddGold(150);
        PlayerPrefs.SetInt("FriendSystemRun",0);
        FacebookManager.Instance.GetFriendsPlayingTheGame();
        hedefArkadasSayisi = PlayerPrefs.GetInt("HedefFriendCount", 0);
        FriendCheckIconsDuzenle(arkadasSayisi, hedefArkadasSayisi);
    }

    /// <summary>
    /// Shows the offer only to a logged-out player who has no login reward yet and whose RatePopUp
    /// key is 1. Both keys default to 0, so a fresh install sees no offer.
    /// </summary>
    IEnumerator FacebookOdulKontrol()
    {
        yield return  new WaitForSeconds(1);
        if (!FB.IsLoggedIn)
        {
            facebookReward = PlayerPrefs.GetInt("FacebookReward", 0) == 1 ? true : false;
            fbOffer = PlayerPrefs.GetInt("RatePopUp", 0) == 1 ? true : false;

            if (facebookReward == false && fbOffer == true)
            {
                facebookOffer.SetActive(true);
                SoundController.Static.PlayClickSound();
            }
            else
                facebookOffer.SetActive(false);
        }
    }

    public void FacebookLoginWithReward()
    {
        FBlogin();
        SoundController.Static.PlayClickSound();
        facebookOffer.SetActive(false);
    }


    /// <summary>
    /// Each language gets its matching field. English and every unlisted language fall back to
    /// photoLinkUSA, while Spanish and Portuguese use the Spain and Brazil fields.
    /// </summary>
    public void GonderilecekPhoto()
    {
        if (Application.systemLanguage == SystemLanguage.English)
        {
            photoLinkGonderilecek = photoLinkUSA;
        }
        else if (Application.systemLanguage == SystemLanguage.Turkish)
        {
            photoLinkGonderilecek = photoLinkTurkey;
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            photoLinkGonderilecek = photoLinkSpain;
        }
        else if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            photoLinkGonderilecek = photoLinkBrazil;
        }
        else
            photoLinkGonderilecek = photoLinkUSA;
    }

    /// <summary>
    /// Toggles the session based on the current login state.
    /// </summary>
    public void LogInOut()
    {
        if (FB.IsLoggedIn)
        {
            LogoutFB();
        }
        else
            FBlogin();
    }

    public void LogOut()
    {
        // Unlike LogInOut, this never logs in. It only plays the click and logs out when a session
        // exists.
        SoundController.Static.PlayClickSound();
        if (FB.IsLoggedIn)
        {
            LogoutFB();
        }      
    }

    public void LaterOffer()
    {
        facebookOffer.SetActive(false);
        SoundController.Static.PlayClickSound();
    }

    /// <summary>
    /// Read permissions are requested first; publish permissions only once the read login has come
    /// back logged in. The coin reward is paid only from the publish callback.
    /// </summary>
    public void FBlogin()
    {
        FB.LogInWithReadPermissions(new System.Collections.Generic.List<string>() { "public_profile", "user_friends" }, AuthCallBack);
    }

    /// <summary>
    /// Cancelled is checked before Error, and success needs a non-empty RawResult. The 25 gold is
    /// added only while FacebookReward is not 1, and the key is set right after, so later logins
    /// pay nothing.
    /// </summary>
    void PublishActionCallBack(IResult result)
    {
        if (result.Cancelled)
        {
            Debug.Log(" Cancelled");
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error !");

        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Success on login");
            facebookReward = PlayerPrefs.GetInt("FacebookReward", 0) == 1 ? true : false;
            if (facebookReward==false)
            {
                CoinController.Static.AddGold(25);
                PlayerPrefs.SetInt("FacebookReward", 1);
            }
        }

    }

    /// <summary>
    /// After a read login, FacebookManager is marked logged in, the profile is requested and
    /// publish_actions is asked for at once; that callback pays the reward. DealWithFBMenus runs
    /// after any result without an error, so a cancelled login resets the menus to the logged-out
    /// state.
    /// </summary>
    void AuthCallBack(IResult result)
    {
        if (result.Error != null)
            Debug.Log(result.Error);
        else
        {
            if (FB.IsLoggedIn)
            {
                FacebookManager.Instance.IsLoggedIn = true;
                FacebookManager.Instance.GetProfile();
                Debug.Log("FB is logged in");
                FB.LogInWithPublishPermissions(new System.Collections.Generic.List<string>() { "publish_actions" }, PublishActionCallBack);
            }
            else
                Debug.Log("FB is not logged in");

            DealWithFBMenus(FB.IsLoggedIn);
        }
    }

    /// <summary>
    /// When logged in, this copies the name and picture only if FacebookManager already has them,
    /// and saves the name under OyuncuIsim. If either is missing, the matching wait coroutine
    /// starts and calls back here once it arrives. When logged out, both picture slots get
    /// nullPhoto.
    /// </summary>
    void DealWithFBMenus(bool isLoggedIn)
    {
        if (isLoggedIn)
        {
            FacebookManager.Instance.GetFriendsPlayingTheGame();

            menuLogOn.SetActive(false);
            settingLogOut.SetActive(true);
            referLogOn.SetActive(false);

            if (FacebookManager.Instance.ProfileName != null)
            {
                DialogUsername.text = "" + FacebookManager.Instance.ProfileName;

                PlayerPrefs.SetString("OyuncuIsim",FacebookManager.Instance.ProfileName);
            }
            else
                StartCoroutine("WaitForProfileName");

            if (FacebookManager.Instance.ProfilePic != null)
            {
                DialogProfilePic.mainTexture = FacebookManager.Instance.ProfilePic;
                multiProfilePic.mainTexture = FacebookManager.Instance.ProfilePic;
            }
            else
                StartCoroutine("WaitForProfilePic");
        }
        else
        {
            referLogOn.SetActive(true);
            menuLogOn.SetActive(true);
            settingLogOut.SetActive(false);

            DialogProfilePic.mainTexture = nullPhoto;
            multiProfilePic.mainTexture = nullPhoto;
        }
    }

    /// <summary>
    /// Ends each run by starting a new copy of itself, so this logged-out check and the friend name
    /// refresh repeat every 0.2 s.
    /// </summary>
    IEnumerator Kontrol()
    {
        if (!FB.IsLoggedIn)
        {
            menuLogOn.SetActive(true);
            settingLogOut.SetActive(false);
            DialogProfilePic.mainTexture = nullPhoto;
            multiProfilePic.mainTexture = nullPhoto;
        }
        else
        {
            // Concatenation with an empty string turns the value into text, and a null value shows
            // as empty text.
            friendNames.text = "" + FacebookManager.Instance.friendNames;
        }
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(Kontrol());
    }

    IEnumerator WaitForProfileName()
    {

        // Checks once per frame. The menus are refreshed only after ProfileName is set.
        while (FacebookManager.Instance.ProfileName == null)
        {
            yield return null;
        }

        DealWithFBMenus(FB.IsLoggedIn);
        FacebookManager.Instance.GetFriendsPlayingTheGame();

    }

    IEnumerator WaitForProfilePic()
    {
        // Same per-frame poll as WaitForProfileName, but for ProfilePic, and it requests no
        // friends afterwards.
        while (FacebookManager.Instance.ProfilePic == null)
        {
            yield return null;
        }


        DealWithFBMenus(FB.IsLoggedIn);
       


    }

    public void GetFriends()
    {
        FacebookManager.Instance.GetFriendsPlayingTheGame();
    }

    public void Share()
    {
        FacebookManager.Instance.Share();
    }

    public void ShareOG()
    {
        FacebookManager.Instance.ShareViaGraph();
    }

    public void Invite()
    {
        FacebookManager.Instance.Invite();
    }

    public void Request()
    {
        FacebookManager.Instance.ShareWithUsers();
    }

    public void RequestPublishAction()
    {
        FacebookManager.Instance.RequestPublishAction();
    }

    public void ShareWithUsers()
    {
        FacebookManager.Instance.ShareWithUsers();
    }

    public void LogoutFB()
    {
        // DealWithFBMenus reads FB.IsLoggedIn right after LogOut to pick the menu state.
        FB.LogOut();
        DealWithFBMenus(FB.IsLoggedIn);
    }

    public void ScrenShotAl()
    {
        FacebookManager.Instance.ScreenShot();
    }

    public void Achievement()
    {
        FacebookManager.Instance.GiveAchievement();
    }
}
