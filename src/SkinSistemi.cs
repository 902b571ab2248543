/*
 * Manages gun decal skins kept in PlayerPrefs: "GunSkin" plus a gun index holds the applied skin
 * index, with -1 meaning none, and "GunSkinAlindi" plus a skin index is 1 once that skin is owned.
 * SkinsUpdate pushes the stored choices onto each gun material's _DecalTex and refreshes the lock
 * icons. The SkinN buttons preview a skin on the gun chosen by SilahSecim.gunIndex, and ApplySkin
 * saves it. Opening a case for 50 gold or after a video ad restarts a tween, and OpenedCase then
 * unlocks a random skin.
 */
using UnityEngine;

public class SkinSistemi : MonoBehaviour {
	
	public static SkinSistemi Static;
	
	public GameObject skinEkrani;
	public GameObject silahEkrani;
	public GameObject caseEkrani;

    public GameObject openBoxButton;
    public GameObject applyButtonGo;

    public Texture[] skins;
    public Material[] gunMaterials;

    /// <summary>
    /// Skin picked in the panel and saved by ApplySkin. DefaultSkin sets it to -1 for no decal; it
    /// stays 0 until a button sets it.
    /// </summary>
    int skinIndexCurrent;
    int lastSkin;
    public ParticleSystem sprayEffect;
    /// <summary>
    /// Random decal offsets in the range 0 to 1, so a skin lands at a different spot on the gun
    /// each time it is applied.
    /// </summary>
    float rndDecalX;
    float rndDecalY;

    public TweenScale caseTweenScale;

    public GameObject caseOpened;
    public GameObject caseClosed;

    int randomSkin;

    public UITexture gelenSkin;

    //Skin Panelindeki kilitler
    public GameObject[] kilitler;
    bool skinAlindi;

    int totalGold;

    /// <summary>
    /// Static is set in Awake, before any Start runs, so other scripts can use it from their own
    /// Start.
    /// </summary>
    void Awake() {
		Static = this;
	}

    void Start()
    {
        SkinsUpdate();
    }

    void Update() {
        
    }

    public void SkinsUpdate()
    {
        // Key suffix i is the gun index. For example, "GunSkin2" = 5 puts skins[5] on
        // gunMaterials[2]. The materials are shared objects, so every renderer using one shows the
        // change.
        for (int i = 0; i < gunMaterials.Length; i++)
        {
            lastSkin = PlayerPrefs.GetInt("GunSkin" + i, -1);

            if (lastSkin == -1)
            {
                // The -1 default means nothing was ever applied, so the decal is cleared.
                gunMaterials[i].SetTexture("_DecalTex", null);
            }
            else
            {
                // The stored index must be valid in skins, or this throws.
                gunMaterials[i].SetTexture("_DecalTex", skins[lastSkin]);
                rndDecalX = Random.Range(0f, 1f);
                rndDecalY = Random.Range(0f, 1f);
                gunMaterials[i].SetTextureOffset("_DecalTex", new Vector2(rndDecalX, rndDecalY));
            }
        }
        UpdateSkinPanel();
    }
    public void CaseEkraniAc()
    {
        SoundController.Static.PlayClickSound();
        skinEkrani.SetActive(false);
        caseEkrani.SetActive(true);
    }

    public void CaseEkraniKapa() {
        SoundController.Static.PlayClickSound();
        skinEkrani.SetActive(true);
        caseEkrani.SetActive(false);
    }


    public void VideoIzle_Case() {
        SoundController.Static.PlayClickSound();
        // The ad starts only when UnityAds reports it is ready; otherwise the click only plays a
        // sound.
        if (UnityAds.Static.gostermeyeHazir)
        {
            UnityAds.Static.VideoReklami_Case();
        }
    }

    public void OpenCaseVideo() {
        // Same tween restart as the gold path, but without charging.
        caseTweenScale.enabled = true;
        caseTweenScale.ResetToBeginning();
    }

    public void OpenCaseGold() {
        totalGold = PlayerPrefs.GetInt("TotalGold", 0);

        // Reads the saved total and charges through CoinController. With 49 gold only the click
        // plays; with 50 the total drops to 0 and the case tween starts.
        if (totalGold >= 50)
        {
            CoinController.Static.DecreaseGold(50);

            caseTweenScale.enabled = true;
            caseTweenScale.ResetToBeginning();
        }
        SoundController.Static.PlayClickSound();
    }

    public void OpenedCase() {

		SoundController.Static.PlayOpenCase();

        // Swaps the closed case for the opened one before granting the skin.
        caseOpened.SetActive(true);
        caseClosed.SetActive(false);

        GiveRandomSkin();
    }

    void GiveRandomSkin() {
        // The integer Random.Range excludes its maximum, giving 0 to skins.Length-1. A skin
        // already owned can come again, and setting its flag to 1 twice changes nothing.
        randomSkin = Random.Range(0, skins.Length);

        PlayerPrefs.SetInt("GunSkinAlindi" + randomSkin, 1);

        gelenSkin.mainTexture = skins[randomSkin];

        UpdateSkinPanel();
    }

    /// <summary>
    /// Restores the closed case for the next opening and returns to the skin screen.
    /// </summary>
    public void Get() {

        SoundController.Static.PlayClickSound();
        caseOpened.SetActive(false);
        caseClosed.SetActive(true);
        skinEkrani.SetActive(true);
        caseEkrani.SetActive(false);
    }

    void UpdateSkinPanel() {

        for (int i = 0; i < skins.Length; i++)
        {
            // A skin whose flag is not 1 keeps its lock icon shown.
            skinAlindi = PlayerPrefs.GetInt("GunSkinAlindi" + i, 0) == 1 ? true : false;

            if (skinAlindi)
            {
                kilitler[i].SetActive(false);
            }
            else {
                kilitler[i].SetActive(true);
            }
        }
    }


	/// <summary>
	/// Previews the skin on the current gun's material at once, even for a locked skin. Nothing is
	/// saved until ApplySkin. The apply button shows for owned skins, the open-box button
	/// otherwise.
	/// </summary>
	public void ChangeSkin(int skinIndex)
	{
        gunMaterials[SilahSecim.gunIndex].SetTexture("_DecalTex", skins[skinIndex]);
		rndDecalX = Random.Range(0f, 1f);
		rndDecalY = Random.Range(0f, 1f);
		gunMaterials[SilahSecim.gunIndex].SetTextureOffset("_DecalTex", new Vector2(rndDecalX, rndDecalY));

        //Skin alindi mi alinmadi mi
        skinAlindi = PlayerPrefs.GetInt("GunSkinAlindi" + skinIndex, 0) == 1 ? true : false;
        if (skinAlindi)
        {
            applyButtonGo.SetActive(true);
            openBoxButton.SetActive(false);
        }
        else
        {
            applyButtonGo.SetActive(false);
            openBoxButton.SetActive(true);
        }

	}
	
	public void ApplySkin()
	{
        // SkinsUpdate reads this key back on the next refresh.
        PlayerPrefs.SetInt("GunSkin" + SilahSecim.gunIndex, skinIndexCurrent);

        SoundController.Static.PlayClickSound();
        skinEkrani.SetActive(false);
        silahEkrani.SetActive(true);
	}

    public void DefaultSkin() {

        // -1 makes ApplySkin store "no decal". Apply is always offered because the default needs
        // no ownership.
        skinIndexCurrent = -1;
        gunMaterials[SilahSecim.gunIndex].SetTexture("_DecalTex", null);
        applyButtonGo.SetActive(true);
        openBoxButton.SetActive(false);
        SoundController.Static.PlaySpray();
    }

    public void SkinEkraniAc() {
        SoundController.Static.PlayClickSound();
        skinEkrani.SetActive(true);
        silahEkrani.SetActive(false);
    }

    public void Back()
    {
        // Reapplying the saved skins undoes any unsaved preview left by ChangeSkin.
        SkinsUpdate();
        SoundController.Static.PlayClickSound();
        skinEkrani.SetActive(false);
        silahEkrani.SetActive(true);
        // Resetting before enabling replays the tween from its start.
        silahEkrani.GetComponent<TweenScale>().ResetToBeginning();
        silahEkrani.GetComponent<TweenScale>().enabled = true;
    }

    void SprayEffect()
    {
        // Stop and Clear before Play, so repeated taps restart the particles from empty instead of
        // stacking them.
        sprayEffect.Stop();
        sprayEffect.Clear();
        sprayEffect.Play();
    }

    /// <summary>
    /// Each handler sets skinIndexCurrent before ChangeSkin so ApplySkin saves the previewed index.
    /// Skin0 to Skin21 differ only in that index, so skins needs 22 entries for every button to
    /// work.
    /// </summary>
    public void Skin0()
    {
        SprayEffect();
        skinIndexCurrent = 0;
        ChangeSkin(0);
        SoundController.Static.PlaySpray();
    }

	public void Skin1()
	{
        SprayEffect();
        skinIndexCurrent = 1;
        ChangeSkin(1);
        SoundController.Static.PlaySpray();
    }

	public void Skin2()
	{
        SprayEffect();
        skinIndexCurrent = 2;
        ChangeSkin(2);
        SoundController.Static.PlaySpray();
    }
	public void Skin3()
	{
        SprayEffect();
        skinIndexCurrent = 3;
        ChangeSkin(3);
        SoundController.Static.PlaySpray();
    }
	
	public void Skin4()
	{
        SprayEffect();
        skinIndexCurrent = 4;
        ChangeSkin(4);
        SoundController.Static.PlaySpray();
    }
	public void Skin5()
	{
        SprayEffect();
        skinIndexCurrent = 5;
        ChangeSkin(5);
        SoundController.Static.PlaySpray();
    }
	public void Skin6()
	{
        SprayEffect();
        skinIndexCurrent = 6;
        ChangeSkin(6);
        SoundController.Static.PlaySpray();
    }
	
	public void Skin7()
	{
        SprayEffect();
        skinIndexCurrent = 7;
        ChangeSkin(7);
        SoundController.Static.PlaySpray();
    }
	
	public void Skin8()
    {
        SprayEffect();
        skinIndexCurrent = 8;
        ChangeSkin(8);
        SoundController.Static.PlaySpray();
    }
	public void Skin9()
	{
        SprayEffect();
        skinIndexCurrent = 9;
        ChangeSkin(9);
        SoundController.Static.PlaySpray();
    }
	public void Skin10()
	{
        SprayEffect();
        skinIndexCurrent = 10;
        ChangeSkin(10);
        SoundController.Static.PlaySpray();
    }
	
	public void Skin11()
	{
        SprayEffect();
        skinIndexCurrent = 11;
        ChangeSkin(11);
        SoundController.Static.PlaySpray();
    }
	
	public void Skin12()
	{
        SprayEffect();
        skinIndexCurrent = 12;
        ChangeSkin(12);
        SoundController.Static.PlaySpray();
    }
	public void Skin13()
	{
        SprayEffect();
        skinIndexCurrent = 13;
        ChangeSkin(13);
        SoundController.Static.PlaySpray();
    }
	public void Skin14()
	{
        SprayEffect();
        skinIndexCurrent = 14;
        ChangeSkin(14);
        SoundController.Static.PlaySpray();
    }
	
	public void Skin15()
	{
        SprayEffect();
        skinIndexCurrent = 15;
        ChangeSkin(15);
        SoundController.Static.PlaySpray();
    }
	
	public void Skin16()
	{
        SprayEffect();
        skinIndexCurrent = 16;
        ChangeSkin(16);
        SoundController.Static.PlaySpray();
    }
	public void Skin17()
	{
        SprayEffect();
        skinIndexCurrent = 17;
        ChangeSkin(17);
        SoundController.Static.PlaySpray();
    }
	public void Skin18()
	{
        SprayEffect();
        skinIndexCurrent = 18;
        ChangeSkin(18);
        SoundController.Static.PlaySpray();
    }
	
	public void Skin19()
	{
        SprayEffect();
        skinIndexCurrent = 19;
        ChangeSkin(19);
        SoundController.Static.PlaySpray();
    }
	public void Skin20()
	{
        SprayEffect();
        skinIndexCurrent = 20;
        ChangeSkin(20);
        SoundController.Static.PlaySpray();
    }
	public void Skin21()
	{
        SprayEffect();
        skinIndexCurrent = 21;
        ChangeSkin(21);
        SoundController.Static.PlaySpray();
    }
}
