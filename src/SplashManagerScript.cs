/*
 * Runs the splash scene on timers: Start schedules the logo voice at 0.2 s, two banner ads at 1.4
 * s and the move to the title scene at 3.0 s. The banner code converts a 320 by 50 size to pixels
 * with the device's display density and places one centered banner at the bottom of the screen and
 * one at the top. Level loading goes through MadLevelManager, falling back to the first level of
 * type Other in the current group.
 */
using System.Linq;
using UnityEngine;
using System;

public class SplashManagerScript : MonoBehaviour {
	
	public AudioClip logoVoice;
	
	private GameObject soundController;
    private string ADFURIKUN_APPID0 = "YOUR_ADFURIKUN_APPID_0";
	private string ADFURIKUN_APPID1 = "YOUR_ADFURIKUN_APPID_1";
	private GameObject adfurikun;

	
	// Use this for initialization
	void Start () {
		
		soundController = GameObject.Find("SoundController");
		// May be null when no such object is in the scene; showBanner then adds no ads.
		adfurikun = GameObject.Find("AdfurikunUtility");
		Invoke("PlayLogoVoice", 0.2f);
		
		Invoke("showBanner", 1.4f);
		
		Invoke("LoadTitleScreen", 3.0f);
		
	}

    void showBanner()
    {

		int AdWidth = 320;			// don't change
		int AdHeight = 50;			// don't change
		
		
		// Stays 1 if the window manager or display cannot be reached, which leaves the size at 320
		// by 50 pixels.
		float ScreenDensity = 1;
		
		AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject windowManager = activity.Call<AndroidJavaObject>("getWindowManager");
		if (windowManager != null) {
			AndroidJavaObject defaultDisplay = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");
			if (defaultDisplay != null) {
				AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");
				defaultDisplay.Call("getMetrics", metrics);
				ScreenDensity = metrics.Get<float>("density");
				metrics.Dispose();
				defaultDisplay.Dispose();
			}
			windowManager.Dispose();
		}
		activity.Dispose();
		unityPlayerClass.Dispose();
		
		// Adding 0.5 before the cast rounds to the nearest pixel: density 1.5 gives 480 by 75, and
		// density 2 gives 640 by 100.
		AdWidth  = (int)(AdWidth  * ScreenDensity + 0.5f);
		AdHeight = (int)(AdHeight * ScreenDensity + 0.5f);
		
		
		// Centers the banner horizontally; a 1080-pixel-wide screen with a 640-pixel banner gives
		// 220. The top margin puts the banner's bottom edge on the screen's bottom edge.
		int leftMargin = (Screen.width - AdWidth) / 2;
		int topMargin = Screen.height - AdHeight;

		
        if (adfurikun != null)
        {
            adfurikun.GetComponent<AdfurikunUtility>().addCustomSizeAd(ADFURIKUN_APPID0, leftMargin, topMargin,
		                                                           AdfurikunUtility.AdSize.W320_H50,
		                                                           AdfurikunBannerAd.AndroidTransition.NONE,
		                                                           true);
        }

		
		if (adfurikun != null)
		{
			// The second banner uses the same left margin with a top of 0, so it sits at the top
			// of the screen.
			adfurikun.GetComponent<AdfurikunUtility>().addCustomSizeAd(ADFURIKUN_APPID1, leftMargin, 0,
			                                                           AdfurikunUtility.AdSize.W320_H50,
			                                                           AdfurikunBannerAd.AndroidTransition.NONE,
			                                                           true);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
	
	void PlayLogoVoice(){
		soundController.GetComponent<SoundController>().playSE(logoVoice, 0.4f);
	}
	
	void LoadTitleScreen(){
		// Prefers a level named Title; otherwise it picks the lowest-ordered level of type Other
		// in the current group, and logs an error if there is none.
		if (MadLevelManager.MadLevel.activeConfiguration.FindLevelByName ("Title") != null) {
			MadLevelManager.MadLevel.LoadLevelByName ("Title");
		} else {
			var groupName = MadLevelManager.MadLevel.currentGroupName;
			
			var group = MadLevelManager.MadLevel.activeConfiguration.FindGroupByName (groupName);
			
			var levels = MadLevelManager.MadLevel.activeConfiguration.levels.Where (level => level.groupId == group.id && level.type == MadLevelManager.MadLevel.Type.Other).OrderBy (level => level.order);
			
			var firstLevel = levels.FirstOrDefault ();
			if (firstLevel != null) {
				MadLevelManager.MadLevel.LoadLevelByName (firstLevel.name);
			} else {
				Debug.LogError ("Cannot found level to get back to :-(");
			}
		}
	}
}
