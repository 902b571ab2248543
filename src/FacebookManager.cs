using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// The game's wrapper over the Facebook SDK that FBscript and NGUI_Control call: login state,
/// profile name and picture, the friends who play (for the referral), sharing, invites, the
/// screenshot post and the achievement. Kept across scene loads; Instance finds or makes it.
/// </summary>
public class FacebookManager : MonoBehaviour {

    private static FacebookManager instance;
    public static FacebookManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<FacebookManager>();
                if (instance == null)
                {
                    instance = new GameObject("FacebookManager").AddComponent<FacebookManager>();
                }
            }
            return instance;
        }
    }

    // Null until the Graph API answers: FBscript waits for them (a serialized field would start as "").
    public bool IsLoggedIn;
    public string ProfileName { get; private set; }
    public Texture ProfilePic { get; private set; }
    public string friendNames { get; private set; }

    // Paylaşılacak datalar.
    public string shareLink = "https://play.google.com/store/apps/details?id=com.evtenix.fps";
    public string shareTitle = "ONLINE STRIKE";
    public string shareDescription = "JOIN THE BATTLE!";
    public string sharePhoto = "https://lh3.googleusercontent.com/flWWQb6EzC9ObbcxWrozW-qPbe-U2EkyIZ3QYsw8aysMYosfhrs8DHt7hGsPkDHupRM=w300";
    public string achievementLink = "https://play.google.com/store/apps/details?id=com.evtenix.fps";

    // Referral: after a claimed reward (FriendSystemRun 0) the next target is this many more friends.
    private int referArtis = 3;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public void InitFB()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(SetInit, OnHideUnity);
        }
        else
        {
            SetInit();
        }
    }

    void SetInit()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
        IsLoggedIn = FB.IsLoggedIn;
        if (FB.IsLoggedIn)
        {
            GetProfile();
        }
    }

    void OnHideUnity(bool isGameShown)
    {
        Time.timeScale = isGameShown ? 1 : 0;
    }

    public void GetProfile()
    {
        FB.API("/me?fields=name", HttpMethod.GET, DisplayUsername);
        FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, DisplayProfilePic);
    }

    void DisplayUsername(IResult result)
    {
        if (result.Error == null && result.ResultDictionary != null && result.ResultDictionary.ContainsKey("name"))
        {
            ProfileName = "" + result.ResultDictionary["name"];
        }
        else
        {
            Debug.Log(result.Error);
        }
    }

    void DisplayProfilePic(IGraphResult result)
    {
        if (result.Error == null && result.Texture != null)
        {
            ProfilePic = result.Texture;
        }
        else
        {
            Debug.Log(result.Error);
        }
    }

    /// <summary>
    /// Counts the friends who play into FBscript.arkadasSayisi and lists their names. The first
    /// count after a claimed referral reward (FriendSystemRun 0) sets the next target,
    /// HedefFriendCount, to that count plus three.
    /// </summary>
    public void GetFriendsPlayingTheGame()
    {
        FB.API("/me/friends", HttpMethod.GET, FriendsCallback);
    }

    void FriendsCallback(IGraphResult result)
    {
        if (result.Error != null || result.ResultDictionary == null || !result.ResultDictionary.ContainsKey("data"))
        {
            Debug.Log(result.Error);
            return;
        }
        List<object> friends = result.ResultDictionary["data"] as List<object> ?? new List<object>();
        List<string> names = new List<string>();
        foreach (object friend in friends)
        {
            Dictionary<string, object> f = friend as Dictionary<string, object>;
            if (f != null && f.ContainsKey("name"))
            {
                names.Add("" + f["name"]);
            }
        }
        friendNames = string.Join("\n", names.ToArray());
        FBscript.arkadasSayisi = friends.Count;

        if (PlayerPrefs.GetInt("FriendSystemRun", 1) == 0)
        {
            PlayerPrefs.SetInt("HedefFriendCount", friends.Count + referArtis);
            PlayerPrefs.SetInt("FriendSystemRun", 1);
        }
    }

    public void Share()
    {
        FB.ShareLink(new Uri(shareLink), shareTitle, shareDescription, new Uri(sharePhoto), ShareCallback);
    }

    /// <summary>Posts the link to the player's feed through the Graph API (needs publish_actions).</summary>
    public void ShareViaGraph()
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data["message"] = shareDescription;
        data["link"] = shareLink;
        data["picture"] = sharePhoto;
        data["name"] = shareTitle;
        FB.API("/me/feed", HttpMethod.POST, GraphCallback, data);
    }

    /// <summary>Invites the friends who do not play yet.</summary>
    public void Invite()
    {
        FB.AppRequest(shareDescription + " " + shareLink, null, new List<object>() { "app_non_users" }, null, null, "invite", shareTitle, AppRequestCallback);
    }

    /// <summary>Sends a request to the friends who already play.</summary>
    public void ShareWithUsers()
    {
        FB.AppRequest(shareDescription, null, new List<object>() { "app_users" }, null, null, "request", shareTitle, AppRequestCallback);
    }

    public void RequestPublishAction()
    {
        FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" }, PublishCallback);
    }

    public void ScreenShot()
    {
        StartCoroutine(TakeScreenShot());
    }

    /// <summary>Grabs the frame once it is drawn and posts it to the player's photos.</summary>
    IEnumerator TakeScreenShot()
    {
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        byte[] screenshot = tex.EncodeToPNG();

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "screenshot.png");
        wwwForm.AddField("message", shareTitle + " - " + shareDescription + " " + shareLink);
        FB.API("/me/photos", HttpMethod.POST, GraphCallback, wwwForm);
    }

    public void GiveAchievement()
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data["achievement"] = achievementLink;
        FB.API("/me/achievements", HttpMethod.POST, GraphCallback, data);
    }

    void ShareCallback(IShareResult result)
    {
        LogResult("Share", result);
    }

    void GraphCallback(IGraphResult result)
    {
        LogResult("Graph", result);
    }

    void AppRequestCallback(IAppRequestResult result)
    {
        LogResult("AppRequest", result);
    }

    void PublishCallback(ILoginResult result)
    {
        LogResult("Publish", result);
        IsLoggedIn = FB.IsLoggedIn;
    }

    void LogResult(string what, IResult result)
    {
        if (result.Cancelled)
        {
            Debug.Log(what + " cancelled");
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log(what + " error: " + result.Error);
        }
        else
        {
            Debug.Log(what + " success: " + result.RawResult);
        }
    }
}
