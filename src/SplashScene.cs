/*
 * Records the native resolution, clears FromSingle, waits one second, then loads build scene 1
 * asynchronously, showing its progress on a slider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashScene : MonoBehaviour {

	bool tutor;
	AsyncOperation ao;

	public UISlider sliderDegeri;
	// Use this for initialization
	IEnumerator Start () {

		PlayerPrefs.SetInt("FromSingle",0);

		
		PlayerPrefs.SetInt("NativeResolutionX", Screen.currentResolution.width);
       PlayerPrefs.SetInt("NativeResolutionY", Screen.currentResolution.height);

	   
	   yield return new WaitForSeconds(1f);

		// Index 1 is the second scene in the build list.
		ao = SceneManager.LoadSceneAsync(1);
		while(!ao.isDone)
		{
			sliderDegeri.value = ao.progress;
			yield return null;
		}
		
	}
}
