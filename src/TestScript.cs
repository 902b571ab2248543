/*
 * Animates an XP bar at start. The level comes from PlayerPrefs, the cap is level times xpArtis,
 * and a self-restarting coroutine eases the shown XP from gelenXp to gelenXp plus toplananXp. When
 * the bar reaches 0.99, it raises and saves the level, carries the excess XP over and shows the
 * level-up label. UpdateLevelBarProgress is a separate fill loop that zeroes the bar after a
 * level-up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestScript : MonoBehaviour {

	public UISlider levelSlider;

	public UILabel lvlUpLabel;

	public UILabel expLevel;

	public UILabel playerLevelText;

	float sliderValue;

	int playerLevel;


	public float gelenXp = 10f;

	public int toplananXp = 20;

	public int xpArtis;

	bool levelAtladi;

	bool xScaleSifirla;

	float maxlvlEXP;


	float baslangic;
	float bitis;
	float timer;

	// Use this for initialization
	void Start () {
		ResetLevelBar();
	}

	void Update()
	{
	
	}

	void ResetLevelBar()
	{

		playerLevel = PlayerPrefs.GetInt("PlayerLVL",1);
		playerLevelText.text = string.Empty + playerLevel + " LEVEL";

		// With level 1 and xpArtis 25, the cap is 25 and the bar opens at 10 / 25 = 0.4. With
		// xpArtis 0 the cap is 0 and the divisions give infinity or NaN.
		maxlvlEXP = playerLevel * xpArtis;

		sliderValue = (gelenXp / maxlvlEXP);
		levelSlider.value = sliderValue;

		
		expLevel.text = string.Empty + (int)gelenXp +"/"+ maxlvlEXP;

		baslangic = gelenXp;
		bitis = gelenXp + toplananXp;

		StartCoroutine(StartLevelBar());

		// StartCoroutine has already run the first pass up to its first yield, so this discards
		// that pass's time step.
		timer = 0;
	}

	IEnumerator StartLevelBar()
	{

		// Lerp's t grows each pass, so steps get larger. Once timer reaches 1, Lerp clamps to
		// exactly bitis, which ends the loop below.
		timer += Time.deltaTime;
		
		baslangic = Mathf.Lerp(baslangic,bitis,timer);
		expLevel.text = string.Empty + (int)baslangic +"/"+ maxlvlEXP;

		levelSlider.value = (baslangic)/(maxlvlEXP);

		if(levelSlider.value >= 0.99f )
		{
			playerLevel = playerLevel + 1;
			PlayerPrefs.SetInt("PlayerLVL",playerLevel);

			// The rest carries into the next level, less the old cap. For example, 10 + 20 - 25 = 5;
			// a rest past the next cap fills that level too on the next pass.
			gelenXp = Mathf.Max(bitis - maxlvlEXP, 0);
			PlayerPrefs.SetFloat("PlayerXP",gelenXp);

			playerLevelText.text = string.Empty + PlayerPrefs.GetInt("PlayerLVL",1);

			// The bar restarts at 0 for the new level and fills toward the carried XP.
			baslangic = 0;
			bitis = gelenXp;


			// Level 2 with xpArtis 25 gives a cap of 50. The timer is not reset, so the new fill
			// continues with the already grown t.
			maxlvlEXP = playerLevel * xpArtis;

			LvlUP();
		}

		// Exact equality works because the clamped Lerp returns bitis itself.
		if(baslangic == bitis)
		{
			Debug.Log("Donguden cikti");
			yield break;
		}
		else
		{
		Debug.Log("Dongude");
		yield return new WaitForSeconds(0.05f);

		// Chains the next pass 0.05 s later.
		StartCoroutine(StartLevelBar());
		}
	}


	void LvlUP()
	{
		lvlUpLabel.text = "LEVEL UP !\n" + " LVL " + "[00CAFFFF]" + PlayerPrefs.GetInt("PlayerLVL",1) + "[-]";

	}

	/// <summary>
	/// Raises the level once and sets levelAtladi, so the next pass zeroes the bar and stops;
	/// otherwise it repeats every 0.1 s.
	/// </summary>
	IEnumerator UpdateLevelBarProgress() {
		
		sliderValue = ((gelenXp + toplananXp) / (playerLevel * xpArtis));

		if (levelSlider.value >= 0.99f && !levelAtladi)
		{

			playerLevel = playerLevel + 1;
			PlayerPrefs.SetInt("PlayerLVL",playerLevel);

			gelenXp = 0;
			PlayerPrefs.SetFloat("PlayerXP",gelenXp);

			playerLevelText.text = string.Empty + PlayerPrefs.GetInt("PlayerLVL",1);

			levelAtladi =true;

			LvlUP();
		}
		if (sliderValue <= 0)
			sliderValue = 0;


		if (!levelAtladi)
		{

			Debug.Log("sliderValue:" + sliderValue);
			sliderValue = Mathf.Lerp(levelSlider.value, gelenXp+toplananXp, Time.deltaTime);
			levelSlider.value = sliderValue;

		}
		else {
			levelAtladi = false;
			sliderValue = 0;
			levelSlider.value = sliderValue;

			yield break;
		}

		yield return new WaitForSeconds(0.1f);

		StartCoroutine(UpdateLevelBarProgress());
	}
}
