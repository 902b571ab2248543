/*
 * Keeps one persistent object that starts the Facebook SDK, logs the player in and out, and fills
 * UI labels and textures with the account's name and profile picture. Awake starts initialization.
 * When a session exists, InitCallback and AuthCallback both send the same two Graph requests,
 * whose replies reach DispName and GetPicture, and both switch the login and logout buttons.
 * OnHideUnity pauses time while the SDK's own screens cover the game.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class FB_Manager : MonoBehaviour {
	
	/// <summary>
	/// Set by the first instance whose Awake runs; any later instance destroys its own game object.
	/// </summary>
	public static FB_Manager Static;     //Because Instance will make conflict
	public UILabel fbStatu;
	List<string> perms = new List<string>{"public_profile", "email", "user_friends"};
	public UITexture profilResmi;
	public GameObject logInButton, logOutButton;
	public UILabel oyuncuIsmi;

	void Awake () {
		if(Static==null){
			Static = this;
		}else if(Static!=this){
			Destroy(gameObject);
		}
		
		DontDestroyOnLoad(transform.gameObject);
		// Init is called only when the SDK is not yet up. Otherwise ActivateApp is called
		// directly, because InitCallback is passed only to Init.
		if(!FB.IsInitialized){
			FB.Init(InitCallback, OnHideUnity);
		}else{
			FB.ActivateApp();
		}
	}

	void InitCallback(){
		if(FB.IsInitialized){
			FB.ActivateApp();
		}else{
			Debug.Log("Failed to Initialize the Facebook SDK");
			fbStatu.text = "Failed to Initialize the Facebook SDK";
		}
		// This runs even after a failed init, so the buttons are always set. A session the SDK
		// already holds gets the same name and picture requests as a fresh login.
		if(FB.IsLoggedIn){
            FB.API("/me?friends=name", HttpMethod.GET, DispName);
            FB.API("me/picture?type=square&height=128&width=128", HttpMethod.GET, GetPicture);
            logInButton.SetActive(false);
            logOutButton.SetActive(true);
		}else{
			logInButton.SetActive(true);
            logOutButton.SetActive(false);
        }
    }
	
	/// <summary>
	/// The SDK passes false when its UI hides the game. A timeScale of 0 freezes time-based updates
	/// until it passes true again.
	/// </summary>
	void OnHideUnity(bool isGameShown){
		if(!isGameShown){
			Time.timeScale = 0;
		}else{
			Time.timeScale = 1;
		}
	}

	public void FB_Login(){
		FB.LogInWithReadPermissions(new List<string>(){"public_profile"}, AuthCallback);
	}

	/// <summary>
	/// The buttons switch at once because LogOut is given no callback to wait for.
	/// </summary>
	public void FB_Logout(){
		FB.LogOut();
        logInButton.SetActive(true);
        logOutButton.SetActive(false);
    }

	/// <summary>
	/// Only FB.IsLoggedIn is checked, not result, so every outcome that is not logged in, errors
	/// included, is reported as a cancelled login.
	/// </summary>
	void AuthCallback(ILoginResult result){
		if(FB.IsLoggedIn){
			AccessToken token = AccessToken.CurrentAccessToken;
			Debug.Log(token.UserId);
			fbStatu.text = "Your user id is " + token.UserId;
			foreach(string perm in token.Permissions){
				Debug.Log(perm);
			}
			FB.API("/me?friends=name", HttpMethod.GET, DispName);
			FB.API("me/picture?type=square&height=128&width=128", HttpMethod.GET, GetPicture);
			logInButton.SetActive(false);
			logOutButton.SetActive(true);

		}else{
			Debug.Log("User cancelled login");
			fbStatu.text = "User cancelled login";
		}
	}

	/// <summary>
	/// The reply is expected to hold a name key, and it is read only when Error is null.
	/// </summary>
	void DispName(IResult result){
		if(result.Error == null){
			fbStatu.text = "Name: " + result.ResultDictionary["name"];
            oyuncuIsmi.text = "" + result.ResultDictionary["name"];
        }else{
			fbStatu.text = result.Error;
		}
	}

	/// <summary>
	/// A failed reply or one with no texture leaves the previous picture in place.
	/// </summary>
	void GetPicture(IGraphResult result){
        if (result.Error == null && result.Texture != null)
        {
			profilResmi.mainTexture = result.Texture;
        }
    }
}
