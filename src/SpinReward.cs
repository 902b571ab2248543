/*
 * Runs a spin-the-wheel reward screen plus a daily gift streak. SpinText polls
 * IntegrationTimedRewards every 0.1 s: it copies its countdown text and, while internetDurum is
 * true, enables or disables the spin button. Spin fills the wheel labels with random coin amounts
 * and replays the wheel tween; OduluVer then pays out the amount drawn for label 28 and plays one
 * flash per coin. StartSayac decides from the saved date and the clock whether a gift is due and
 * whether the streak survives; GetGift hands the streak index to a callback. The NGUI payout
 * methods pass straight through to TimedRewardsInterface and CoinController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using I2.MiniGames;
using NiobiumStudios;

public class SpinReward : MonoBehaviour {

	public static SpinReward Static;

	public MiniGame_Controller miniGameController;

	public UILabel SpenButtonText;
	public UILabel spinBilgilendirmeText;

	public GameObject bildirimGO;


	public GameObject spinButtonGO;

	public UISprite odulEffectSprite;

	public TweenPosition tweenPositionSpin;

	public UILabel[] odulTexts;

	/// <summary>
	/// 31 entries drawn uniformly: 4 ones, 10 threes, 9 fives, 5 sevens and 3 tens. So 3 is the
	/// likeliest prize (10 in 31) and 10 the rarest (3 in 31).
	/// </summary>
	int[] oduller = new int[]{1,1,1,1,3,3,3,3,3,3,3,3,3,3,5,5,5,5,5,5,5,5,5,7,7,7,7,7,10,10,10};
	/// <summary>
	/// The amount OduluVer pays, fixed by the last TextOdulAta call; it is 0 until a call reaches
	/// label 28.
	/// </summary>
	int kazanilanOdul;
	int gelenOdul;

	public UILabel odulText;

	int totalCoin;


	#region yardimci

	[Tooltip("Скрывать информацию о подарках для недоступных дней ?")]
    [Header("Settings")]
    public bool LockeInActiveGifts;
    [Tooltip("Использовать время сервера  (Небходимо подключение к интернету!) ?")]
    public bool UseOnlineTime;
    [Tooltip("Изменять название дней ?")]
    public bool ChangeDayName;
    [Tooltip("Изменять информацию/описание о подарке ?")]
    public bool ChangeGiftInfo;
    /// <summary>
    /// Streak length at which DaysCount wraps to 0; StartSayac overwrites it.
    /// </summary>
    int MaxDayCount = 5;
    string OnlineTimeUrl = "http://www.timeapi.org/utc/now";
    [Header("Others")]
    int DaysCount;
    /// <summary>
    /// Stays at DateTime.MinValue when no date has been saved.
    /// </summary>
    DateTime LastGiftDateTime;

	float sonGun;
	float sonSaat;
	float sonMin;

    bool CanUserGetGift;

    /// <summary>
    /// Receives the streak index from GetGift; StartSayac replaces it only when given a non-null
    /// callback.
    /// </summary>
    public Action<int> OnUserWantGift;

    bool sayacReset = true;

    #endregion





	void Awake()
	{
		Static = this;

		

		// Blank until SpinText's first pass writes the countdown.
		spinBilgilendirmeText.text = string.Empty;

	}



	// Use this for initialization
	void Start () {

		// Keeps the button off from the start until the poll reports the spin is ready.
		SpinBekle();
		TextOdulAta();

		StartCoroutine(SpinText());

		
		
	}

	DateTime now;
	int zamanFarki;

	public bool internetDurum;

	/// <summary>
	/// With internetDurum false, the button keeps whatever state it last had while the text still
	/// updates. Each pass starts the next one after 0.1 s.
	/// </summary>
	IEnumerator SpinText()
	{
		

		spinBilgilendirmeText.text = IntegrationTimedRewards.Static.timeString;

		if(internetDurum)
		{
			if(IntegrationTimedRewards.Static.spinHazir)
			{
				SpinHazir();
			}
			else
			{
				SpinBekle();
			}

		}
	

		yield return new WaitForSeconds(0.1f);

		StartCoroutine(SpinText());
	}


	 public void SpinHazir(){

		spinButtonGO.GetComponent<UIButton>().isEnabled = true;
		bildirimGO.SetActive(true);
		
	}
	public void SpinBekle(){

		spinButtonGO.GetComponent<UIButton>().isEnabled = false;
		bildirimGO.SetActive(false);
		
	}

	void Load()
    {
        // 0 when the key is missing.
        DaysCount = PlayerPrefs.GetInt("DaysCount");
        if (PlayerPrefs.HasKey("LastGiftDateTime"))
        {
            // DateTime.Parse throws FormatException if the saved string can't be read as a date.
            LastGiftDateTime = DateTime.Parse(PlayerPrefs.GetString("LastGiftDateTime"));
			sonGun = PlayerPrefs.GetInt("SonSpinGun",0);
			sonSaat = PlayerPrefs.GetInt("SonSpinSaat",0);
			sonMin = PlayerPrefs.GetInt("SonSpinMin",0);
            
        }
    }

	private void ShowNoInternetPanel()
    {
    }

    private void HideNoInternetPanel()
    {
    }

	 /// <summary>
	 /// Loads the saved state, stores the settings and callback, takes the current time, and sets
	 /// CanUserGetGift and DaysCount from how that time relates to the last gift date.
	 /// </summary>
	 public void StartSayac(Action<int> callback, int _MaxDaysCount = 5, string[] dayNames = null, string[] giftInfos = null)
    {
        
        Load();
        MaxDayCount = _MaxDaysCount;
        this.dayNames = dayNames;
        this.giftInfos = giftInfos;
        if (callback != null)
        {
            OnUserWantGift = callback;
        }


        now = DateTime.Now;
        if (UseOnlineTime)
        {

            var www = new WWW(OnlineTimeUrl);
            // Holds the caller until the request reports done.
            while (!www.isDone) { }
            if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
            {
                // On a failed parse TryParse sets now to DateTime.MinValue, which the next check
                // catches; on a request error or empty text, now keeps the local time.
                DateTime.TryParse(www.text, out now);
                if (now == DateTime.MinValue)
                {
                    ShowNoInternetPanel();
                    DaysCount = 0;
                    CanUserGetGift = false;
                    return;
                }
                else
                {
                    HideNoInternetPanel();
                }

            }

        }

		// Compares only day and month, so the year is ignored. With now on 15 March and the last
		// gift on 14 March, a gift is due and the streak is kept.
		if ((now.AddDays(-1).Day == LastGiftDateTime.Day) && (now.AddDays(-1).Month == LastGiftDateTime.Month))
        {
            CanUserGetGift = true;
            return;
        }
        // Same day means no gift yet. Any other gap resets the streak: last gift on 10 March and
        // now on 15 March gives DaysCount 0 with a gift allowed.
        if (now.Day == LastGiftDateTime.Day && now.Month == LastGiftDateTime.Month)
        {
            CanUserGetGift = false;

        }
        else
        {
            DaysCount = 0;
            CanUserGetGift = true;
        }
    }

	 /// <summary>
	 /// The callback gets the index before the increment. DaysCount wraps to 0 at MaxDayCount (5
	 /// unless StartSayac is given another count).
	 /// </summary>
	 internal void GetGift()
    {
        if (CanUserGetGift)
        {
            if (OnUserWantGift != null)
            {
                OnUserWantGift(DaysCount);
            }
            DaysCount++;
            if (DaysCount == MaxDayCount)
            {
                DaysCount = 0;
            }
            LastGiftDateTime = System.DateTime.Now;
            // Blocks a second gift until StartSayac runs again and allows one.
            CanUserGetGift = false;
        }
    }
    
    /// <summary>
    /// Each label gets its own uniform draw from oduller; the draw for index 28 becomes the payout.
    /// </summary>
    private void TextOdulAta()
	{
		for (var i = 0; i < odulTexts.Length; i++)
		{
			gelenOdul = oduller[UnityEngine.Random.Range(0, oduller.Length)];
			odulTexts[i].text = string.Empty + gelenOdul ;

			if(i == 28)
			{
				kazanilanOdul = gelenOdul;
			}
			
		}
	}

	public void Spin()
	{
		// Redraws the labels before the tween starts, so the payout is fixed before the wheel
		// turns.
		TextOdulAta();
		

		SoundController.Static.PlayClickSound();

		// Rewinding before enabling replays the tween from its start on every spin.
		tweenPositionSpin.ResetToBeginning();
		tweenPositionSpin.enabled = true;
		
	}

	public void OduluVer()
	{
		// Adds the prize to the shared static total and saves it under "TotalCoin".
		totalCoin = SilahSecim.totalCoin;
		totalCoin = totalCoin + kazanilanOdul;

		SilahSecim.totalCoin = totalCoin;
		PlayerPrefs.SetInt("TotalCoin",totalCoin);

		// One flash and sound per coin at 0.1 s each; a 5-coin prize runs for 0.5 s.
		StartCoroutine(OdulSes());
		odulText.text = "You Won " + kazanilanOdul + " Coins !";
		odulText.color = Color.yellow;
		
	}

	public void OduluVerNGUI(int gelenOdul)
	{
		// Reports the spin to the rewards interface first, then credits the coins.
		NiobiumStudios.TimedRewardsInterface.Static.SpinAl();
		CoinController.Static.AddCoin(gelenOdul);
	}

	public void OduluVerNGUIGem(int gelenGem)
	{
		NiobiumStudios.TimedRewardsInterface.Static.SpinAl();
		CoinController.Static.AddGold(gelenGem);
	}

	/// <summary>
	/// Same flash-and-sound loop as OdulSes, for a count passed in.
	/// </summary>
	IEnumerator OdulSesNGUI(int gelenOdul)
	{
		for (int i = 0; i < gelenOdul; i++)
		{
			yield return new WaitForSeconds(0.05f);
		odulEffectSprite.enabled = true;
		SoundController.Static.PlayOdul();
		
		yield return new WaitForSeconds(0.05f);
		odulEffectSprite.enabled = false;
		}
	
	}

	IEnumerator OdulSes()
	{
		for (int i = 0; i < kazanilanOdul; i++)
		{
			yield return new WaitForSeconds(0.05f);
			odulEffectSprite.enabled = true;
			SoundController.Static.PlayOdul();
			
			yield return new WaitForSeconds(0.05f);
			odulEffectSprite.enabled = false;
		}
		
		
	}


    /// <summary>
    /// Stored by StartSayac, null when not given.
    /// </summary>
    string[] dayNames;
    string[] giftInfos;

}
