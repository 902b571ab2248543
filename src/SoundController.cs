/*
 * Central sound player reached through Static. Static is set in Start, not Awake, so callers must
 * not use it before this Start has run. Most Play methods pass one Inspector-assigned clip to
 * swithAudioSources, which uses audioSources[1] while audioSources[0] reports it is playing, and
 * audioSources[0] otherwise. The volume saved under "Ses" in PlayerPrefs, default 1, is applied to
 * ayarlanacakKaynaklar at start and is the ceiling for the backgroundGameEnd fade in
 * BackgroundPlay. Several methods turn whole AudioSource components on or off instead of playing a
 * clip.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using System.Collections;
using Facebook.Unity;
using UnityEngine.UI;

public class SoundController : MonoBehaviour {
    public AudioSource backgroundGameEnd;
    public AudioClip negative;
    public AudioClip singleplayerEnd;
    public static SoundController Static;
    public AudioClip ammoPickUp;
    public AudioClip armorPickUp;
    public AudioClip rankStarDown;
    public AudioClip rank;
    public AudioClip casino;
    public AudioClip coinSeveral;
    public AudioClip hitmarker;
    public AudioClip hitmarker_head;
    public AudioClip openingCase;
    public AudioClip spray;
    public AudioClip gem;
    public AudioClip tutor;
    public AudioClip screenshot;
    public AudioClip upgrade;
    public AudioClip upgradeFailed;
    public AudioClip victory;
    public AudioClip defeat;
    public AudioClip draw;
    public AudioClip kill;

    /// <summary>
    /// PlayCombo indexes this directly with its argument, so the argument must be below the array's
    /// length.
    /// </summary>
    public AudioClip[] combolar = new AudioClip[8];
    public AudioClip[] kills;
    public AudioClip[] starts;

    public AudioClip metalHit;
    public AudioClip gorevTamam;
    public AudioClip time;
    public AudioClip health;
    public AudioClip roundEnd;
    public AudioClip gameOver;
    public AudioSource[] audioSources;
    public AudioClip armory;
    public AudioClip equip;
    public AudioClip registerCash;
    public AudioClip lvlUp;
    public AudioClip headShot;
    public AudioClip firstBlood;
    public AudioClip clickSound;
    public AudioClip coinHitSound;
    public AudioClip zafer;
    public AudioClip odul;
    public AudioClip timeIsUp;
    public AudioSource tiktok;
    public GameObject BgSoundsObj;
    public AudioClip hediye;
    public AudioClip spin;
    public AudioSource carEngine;

    /// <summary>
    /// PlaySayac counts this down, so successive calls play sayac[2], sayac[1], then sayac[0];
    /// nothing in this class resets it.
    /// </summary>
    int sayacInt = 2;
    public AudioClip[] sayac = new AudioClip[3];

    public AudioClip youLose;

    bool timeISup = true;
    /// <summary>
    /// Saved volume, used as the fade ceiling and as the level swithAudioSourcesStop restores.
    /// </summary>
    public float kayitliVolume;
    public UISlider sesSlider;
    public AudioSource[] ayarlanacakKaynaklar;
    int gelenKorna;
    /// <summary>
    /// Current fade level, moved 0.01 per step by BackgroundPlay.
    /// </summary>
    float backgroundSoundVolume;

    void Start()
    {
        Static = this;
        kayitliVolume = PlayerPrefs.GetFloat("Ses", 1f);
        backgroundSoundVolume = kayitliVolume;
        for (int i = 0; i < ayarlanacakKaynaklar.Length; i++)
        {
            ayarlanacakKaynaklar[i].volume = kayitliVolume;
        }
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1)
        {
            if (sesSlider != null)
            {
            }

        }
        else
        {
        }
    }

    /// <summary>
    /// Resets to the full saved volume first, so an earlier fade-out does not leave the end music
    /// silent.
    /// </summary>
    public void PlaySingleplayerEndMusic()
    {
        backgroundSoundVolume = kayitliVolume;
        backgroundGameEnd.volume = backgroundSoundVolume;
        backgroundGameEnd.clip = singleplayerEnd;
        backgroundGameEnd.PlayOneShot(singleplayerEnd);
    }

    /// <summary>
    /// true fades backgroundGameEnd in and false fades it out, starting from the current
    /// backgroundSoundVolume.
    /// </summary>
    public void BackgroundMusic_Singleplayer(bool play)
    {
        StartCoroutine(BackgroundPlay(play));
    }

    /// <summary>
    /// Each pass changes the volume by 0.01, waits 0.01 s and starts a new coroutine for the next
    /// step. Going from 0 to a saved volume of 1 takes about 101 steps. The check comes after the
    /// write, so the last step leaves the level 0.01 past the limit, such as -0.01 on a fade-out.
    /// </summary>
    IEnumerator BackgroundPlay(bool play)
    {
        if (play)
        {
            backgroundSoundVolume = backgroundSoundVolume + 0.01f;
            backgroundGameEnd.volume = backgroundSoundVolume;
            if (backgroundSoundVolume > kayitliVolume)
                yield break;
            yield return new WaitForSeconds(0.01f);
            StartCoroutine(BackgroundPlay(play));
        }
        else
        {
            backgroundSoundVolume = backgroundSoundVolume - 0.01f;
            backgroundGameEnd.volume = backgroundSoundVolume;
            if (backgroundSoundVolume < 0)
                yield break;
            yield return new WaitForSeconds(0.01f);
            StartCoroutine(BackgroundPlay(play));
        }
    }

    public void PlayNegative()
    {
        swithAudioSources(negative);
    }

    public void PlayPickUpAmmo()
    {
        swithAudioSources(ammoPickUp);
    }

    public void PlayPickUpArmor()
    {
        swithAudioSources(armorPickUp);
    }

    public void PlayRank()
    {
        swithAudioSources(rank);
    }

    public void PlayRankStartDown()
    {
        swithAudioSources(rankStarDown);
    }

    public void PlayCasino()
    {
        swithAudioSources(casino);
    }

    public void PlayCoinSeveral()
    {
        swithAudioSources(coinSeveral);
    }

    public void PlayHitMarker_Head()
    {
        swithAudioSources(hitmarker_head);
    }

    public void PlayHitMarker()
    {
        swithAudioSources(hitmarker);
    }

    public void PlayGem()
    {
        swithAudioSources(gem);
    }

    public void PlayOpenCase()
    {
        swithAudioSources(openingCase);
    }

    public void PlayTutor()
    {
        swithAudioSources(tutor);
    }

    public void PlayKillAnnouncer()
    {
        // The integer Random.Range excludes its maximum, so any element of kills can be chosen. An
        // empty array makes this index 0 and throw.
        int RndSound = Random.Range(0, kills.Length);

        swithAudioSources(kills[RndSound]);
    }

    public void PlayStart()
    {
        int RndSound = Random.Range(0, starts.Length);

        swithAudioSources(starts[RndSound]);
    }

    public void PlayScreenShot()
    {
        swithAudioSources(screenshot);
    }

    public void PlaySpray()
    {
        swithAudioSources(spray);
    }

    public void PlayUpgrade()
    {
        swithAudioSources(upgrade);
    }

    public void PlayUpgradeFailed()
    {
        swithAudioSources(upgradeFailed);
    }

    public void PlayVictory()
    {
        swithAudioSources(victory);
    }

    public void PlayDefeat()
    {
        swithAudioSources(defeat);
    }

    public void PlayDraw()
    {
        swithAudioSources(draw);
    }

    public void PlayMetalHit()
    {
        swithAudioSources(metalHit);
    }

    public void PlayKill()
    {
        swithAudioSources(kill);
    }

    public void PlayRegisterCash()
    {
        swithAudioSources(registerCash);
    }

    public void PlayArmory()
    {
        swithAudioSources(armory);
    }

    public void PlayEquip()
    {
        swithAudioSources(equip);
    }

    public void PlayRoundEnd()
    {
        swithAudioSources(roundEnd);
    }

    public void EndGameMusicPlay()
    {
        backgroundGameEnd.enabled = true;
    }

    public void EndGameMusicStop()
    {
        backgroundGameEnd.enabled = false;
    }

    /// <summary>
    /// Plays whatever clip the caller passes, as SilahSes does with its own clips.
    /// </summary>
    public void PlaySarjorCikar(AudioClip sarjorCikar) {
        swithAudioSources(sarjorCikar);
    }

    public void PlaySarjorTak(AudioClip sarjorTak) {
        swithAudioSources(sarjorTak);
    }

    public void PlaySarjorKilit(AudioClip sarjorkilit) {
        swithAudioSources(sarjorkilit);
    }

    public void PlayGorevTamam() {
    }

    public void PlayHealth() {
        swithAudioSources(health);
    }

    public void PlayTime() {
        swithAudioSources(time);
    }

    /// <summary>
    /// Sets the volumes directly without saving to PlayerPrefs or changing kayitliVolume, so fades
    /// still use the old saved level.
    /// </summary>
    public void SesAyarlari(float gelenValue) {
        for (int i = 0; i < ayarlanacakKaynaklar.Length; i++)
        {
            ayarlanacakKaynaklar[i].volume = gelenValue;
        }
    }

    public void PlayLvlUp() {
        swithAudioSources(lvlUp);
    }

    public void PlayOdul() {
        swithAudioSources(odul);
    }

    public void PlayHeadShot() {
        swithAudioSources(headShot);
    }

    public void PlayFirstBlood() {
        swithAudioSources(firstBlood);
    }

    public void TicTok() {
        // Disabling the component in TicTokSon stops whatever it is playing.
        tiktok.enabled = true;
    }

    public void TicTokSon() {
        tiktok.enabled = false;
    }

    public void PlaySayac()
    {
        swithAudioSources(sayac[sayacInt]);
        sayacInt--;
    }

    public void PlayHediye() {
        swithAudioSources(hediye);
    }

    public void PlaySpin() {
        swithAudioSources(spin);
    }

    public void PlayCombo(int ComboInt)
    {
        swithAudioSources(combolar[ComboInt]);
    }

    public void PlayWin()
    {
    }

    public void PlayLose()
    {
    }

    public void PlayClickSound() {
        
        swithAudioSources(clickSound);
    }

    public void playCoinHit() {
        // Uses the AudioSource on this GameObject rather than the audioSources pair, so one must
        // be attached.
        GetComponent<AudioSource>().PlayOneShot(coinHitSound);
    }

    public void PlaySlider()
    {
    }

    public void PlayGameOver() {
       // Turns the engine source off so it stops under the result sound.
       carEngine.enabled = false;
        swithAudioSources(gameOver);
    }

    public void PlayZafer() {
        carEngine.enabled = false;
        swithAudioSources(zafer);
    }

    /// <summary>
    /// Ignores clip and stops the same source that swithAudioSources would pick next, after
    /// resetting its volume to the saved level.
    /// </summary>
    void swithAudioSourcesStop(AudioClip clip)
    {
        if (audioSources[0].isPlaying)
        {
            audioSources[1].volume = kayitliVolume;
            audioSources[1].Stop();
        }
        else
        {
            audioSources[0].volume = kayitliVolume;
            audioSources[0].Stop();
        }
    }

    /// <summary>
    /// Needs at least two entries. When both sources are busy, the clip still goes to
    /// audioSources[1].
    /// </summary>
    void swithAudioSources(AudioClip clip)
    {
        if (audioSources[0].isPlaying)
        {
            audioSources[1].PlayOneShot(clip);
        }
        else
        {
            audioSources[0].PlayOneShot(clip);
        }
    }
}
