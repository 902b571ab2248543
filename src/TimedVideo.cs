/*
 * Runs a cooldown for one video button and stores the last watch time in PlayerPrefs as DateTime
 * ticks, under a key ending in id. A coroutine polls every 0.1 s and enables the button only when
 * the cooldown has passed and siradaki is set. Buttons form a chain through sonrakiTimedVideo:
 * watching one passes siradaki on, and IsChestReady also rewrites siradaki on itself and on the
 * next button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimedVideo : MonoBehaviour {
  public UILabel videoTimer;
  public UIButton videoButton;

  ulong lastVideoOpen = 0;
  public float msToWait=5000;
  public int id;
  public bool siradaki;

  public TimedVideo sonrakiTimedVideo;

  void Start()
  {
    // The default "0" means no saved watch time, so elapsed time is huge and the button counts as
    // ready.
    lastVideoOpen = ulong.Parse(PlayerPrefs.GetString("LastVideoSave"+id, "0"));
    if(!IsChestReady())
    {
      videoButton.isEnabled = false;
    }
  }

  void OnEnable()
  {
    StartCoroutine(TimeUpdate());
  }

  /// <summary>
  /// Once the button is enabled this branch is skipped, so nothing is rechecked until WatchVideo
  /// disables it. The coroutine restarts itself at the end, and OnEnable starts a fresh one on each
  /// enable.
  /// </summary>
  IEnumerator TimeUpdate()
  {
    if(UnityAds.Static.gostermeyeHazir==true)
    {
      if(videoButton.isEnabled==false)
      {
        if(IsChestReady())
        {
          if(siradaki)
          {
            videoButton.isEnabled = true;
          }
          else
          {
            videoButton.isEnabled = false;
          }
          yield return null;
        }
        else
        {
          ulong diff = ((ulong)System.DateTime.Now.Ticks - lastVideoOpen);
          // Ticks are 100 ns units, so dividing by TicksPerMillisecond gives elapsed milliseconds.
          // With msToWait 5000 and 2000 ms elapsed, timeLeftMS is 3, which is seconds despite the
          // name, and the label reads 0:00:03.
          ulong m = diff / System.TimeSpan.TicksPerMillisecond;

          float timeLeftMS = (msToWait - m) / 1000;
          string timeLeftText = string.Empty;
          timeLeftText += ((int)timeLeftMS / 3600).ToString()+":";
          timeLeftMS -= ((int)timeLeftMS / 3600) * 3600;
          timeLeftText += ((int)timeLeftMS / 60).ToString("00") + ":";
          timeLeftText += ((int)timeLeftMS % 60).ToString("00") + string.Empty;
          this.videoTimer.text = timeLeftText;
        }
      }
    }
    else
    {
      videoButton.isEnabled = false;
    }

    yield return new WaitForSeconds(0.1f);
    StartCoroutine(TimeUpdate());
  }

  public void WatchVideo()
  {
    lastVideoOpen =  ((ulong)System.DateTime.Now.Ticks);
    PlayerPrefs.SetString("LastVideoSave"+id, lastVideoOpen.ToString());
    videoButton.isEnabled = false;
    siradaki=false;
    UnityAds.Static.VideoReklamiGosterMoney(id);

    if(sonrakiTimedVideo!=null)
    {
      sonrakiTimedVideo.siradaki = true;
    }
  }

  /// <summary>
  /// Has side effects: when ready, id 0 always becomes siradaki and the next button's flag is
  /// cleared; when not ready, this flag is cleared and the next button's flag is set.
  /// </summary>
  public bool IsChestReady()
  {
    ulong diff = ((ulong)System.DateTime.Now.Ticks - lastVideoOpen);
    ulong m = diff / System.TimeSpan.TicksPerMillisecond;

    float timeLeftMS = (msToWait - m) / 1000;
    if(timeLeftMS<0)
    {
      this.videoTimer.text = "WATCH!";
      if(id == 0)
      {
        siradaki = true;
      }
      if(sonrakiTimedVideo!=null)
      {
        sonrakiTimedVideo.siradaki=false;
      }
      return true;
    }
    else
    {
      if(sonrakiTimedVideo!=null)
      {
        sonrakiTimedVideo.siradaki=true;
      }
      siradaki=false;
      return false;
    }
  }

}
