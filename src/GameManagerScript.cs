/*
 * Runs one stage of a puzzle level: it plays the sounds and banners for each goal count, saves
 * stars and completion, shows the clear or dead panel, and handles the retry, back, next, share
 * and shop buttons. Start reads the play counters and wires up the ad and reward-movie objects.
 * ChangeGameState is the hub: a CLEARED or DEAD state starts a chain of Invoke timers that takes a
 * screenshot, turns it into share-button thumbnails, plays the curtain or death effects and then
 * slides in a result panel. The shared fields numOfGetCoDucky, bonusSwitch and bonusCoins carry
 * the star count and the chosen bonus kind from that panel to the share, upload and movie-reward
 * callbacks that finally pay coins.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;
using MadLevelManager;
using UnityStandardAssets.ImageEffects;
using System;
using System.IO;

public class GameManagerScript : MonoBehaviour {

	public GameObject banner1Prefab;
	public GameObject banner2Prefab;
	public GameObject banner3Prefab;
	public GameObject bannerClearPrefab;
	public GameObject bannerDeadPrefab;
	public GameObject whiteOutPrefab;
	public GameObject bubbleCartinPrefab;
	public GameObject bubbleBokePrefab;

	public GameObject funParticleLPrefab;
	public GameObject funParticleRPrefab;
	public GameObject funParticlePrefab;
	public GameObject starParticlePrefab;

	public GameObject coinParticlePrefab;
	public GameObject bonuscoinParticlePrefab;

	private GameObject banner1;
	private GameObject banner2;
	private GameObject banner3;
	private GameObject bannerClear;
	private GameObject bannerDead;
	private GameObject whiteOut;
	private GameObject bubbleCartin;

	private GameObject StageData;

	public GameObject MainCamera;

	public GameObject saveData;
	private GameObject soundController;
	private GameObject adfurikun;
	private GameObject adfurikunMovie;
	public GameObject levelName;
	public GameObject RetryButtonConer;
	public GameObject BackButtonConer;
	public GameObject NextButtonDead;
	public GameObject PrizeButton;
	public GameObject NextButtonFlash;
	public GameObject shopWindow;
	public GameObject backFade;
	public GameObject LogoSmall;
	public GameObject arrow;
	public GameObject whiteIn;
	public GameObject outCoverUp;
	public GameObject outCoverDown;
	public GameObject clearPanel;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public GameObject messBanner;
	public GameObject messShadow;
	public GameObject picShareButton;
	public GameObject videoShareButton;
	public GameObject picShareButtonSS;
	public GameObject videoShareButtonSS;
	public GameObject picShareButtonText;
	public GameObject videoShareButtonText;
	public GameObject picShareButtonIcon;
	public GameObject videoShareButtonIcon;
	public GameObject deadPanel;
	public GameObject picShareButton2;
	public GameObject videoShareButton2;
	public GameObject picShareButtonSS2;
	public GameObject videoShareButtonSS2;
	public GameObject picShareButtonText2;
	public GameObject videoShareButtonText2;
	public GameObject picShareButtonIcon2;
	public GameObject videoShareButtonIcon2;
	public GameObject coinDisplay;
	public GameObject bonusDisplay;
	public GameObject skipDisplay;
	public GameObject deadPicture;

	public GameObject BGMSpeaker;
	public AudioClip countVoice1;
	public AudioClip countVoice2;
	public AudioClip countVoice3;
	public AudioClip clearVoice;
	public AudioClip buttonSE;
	public AudioClip buttonSE2;
	public AudioClip coinSE;
	public AudioClip bubbleSE;
	public AudioClip clearME;
	public AudioClip waterFalshSE;
	public AudioClip deadME;
	public AudioClip waterSE;
	public AudioClip bathWaterDropSE;
	public AudioClip getCoDuckySE;
	public AudioClip gooseSE;
	public AudioClip goalInSE;
	public AudioClip UnDrugAreaSE;

	public GameObject debugText;

	/// <summary>
	/// Coin amount shown on the current bonus offer; set by ShowClearPanel or ShowDeadPanel and
	/// paid out by GiveBonusCoins.
	/// </summary>
	private int bonusCoins = 0;
	private const int BONUS_VIDEO_AD = 0;
	private const int BONUS_PICTURE_SHARE = 1;
	private const int BONUS_VIDEO_SHARE = 3;
	/// <summary>
	/// Which bonus kind is on offer, from numOfAllPlay % 5; -1 means no share bonus is pending, so
	/// the share callbacks pay nothing.
	/// </summary>
	private int bonusSwitch = -1;

	/// <summary>
	/// Moved only through ChangeGameState; HidePanel, CaputureOn and MovieRewardCallback branch on
	/// it.
	/// </summary>
	public GAME_STATE gameState = GAME_STATE.PLAYING;
	public int numOfGetCoDucky = 0;
	private int numOfPlay;
	/// <summary>
	/// Never set in this class, so the video share buttons stay hidden unless other code assigns
	/// it.
	/// </summary>
	private bool isRecording;
	/// <summary>
	/// Starts false and is set true by CaputureOn one second after Start, so CaptureSS does nothing
	/// before then.
	/// </summary>
	private bool canCaptureSS;
	/// <summary>
	/// True while an interstitial is on screen; the Android back key cancels the ad instead of
	/// leaving the stage.
	/// </summary>
	private bool isShowingInterAd = false;
	/// <summary>
	/// Stops PushBackButton and the panel back buttons from requesting a second interstitial in the
	/// same stage instance.
	/// </summary>
	private bool isAlreadyShownInterAd = false;

	private string twit;

	void Awake(){
	}

	// Use this for initialization
	void Start () {
		// component
		soundController = GameObject.Find ("StageBase/SoundController");
		// Both ad objects are looked up by name and may be missing; every use below checks for
		// null first, except the Update path and the PlayMovie methods.
		adfurikun = GameObject.Find ("AdfurikunUtility");
		//banner
		if ((float)Screen.width / (float)Screen.height > 1.6f && adfurikun != null) {
			adfurikun.GetComponent<AdfurikunUtility> ().hideCustomSizeAd (0);
		}
		if (adfurikun != null) {
			adfurikun.GetComponent<AdfurikunUtility> ().hideCustomSizeAd (1);
		}

		//video
		adfurikunMovie = GameObject.Find ("AdfurikunMovieRewardUtility");
		if (adfurikunMovie != null) {
			// Registers this object as the target that gets MovieRewardCallback when a reward
			// movie starts or finishes.
			adfurikunMovie.GetComponent<AdfurikunMovieRewardUtility> ().setMovieRewardSrcObject (this.gameObject);
			if (!adfurikunMovie.GetComponent<AdfurikunMovieRewardUtility> ().isPreparedMovieReward ()) {
			}
		}

		StageData = GameObject.Find ("StageData");

		// Sound starts after 0.5 s; capture is enabled after 1 s, which also shows the retry and
		// back buttons through CaputureOn.
		Invoke("StartSound",0.5f);
		Invoke ("CaputureOn", 1.0f);

		// UIの定義
		levelName.GetComponent<Text>().text = MadLevel.currentLevelName;
		// The per-level play count is read, increased and written back, so a stored 4 becomes 5
		// and is logged as "(005)".
		numOfPlay = MadLevelManager.MadLevelProfile.GetLevelInteger (MadLevel.currentLevelName, "Number of Play");
		numOfPlay++;
		MadLevelManager.MadLevelProfile.SetLevelInteger (MadLevel.currentLevelName, "Number of Play", numOfPlay);
		Debug.Log(MadLevel.currentLevelName + " ("+numOfPlay.ToString("000")+")");

		// The global play count is bumped here, once per stage load; ShowClearPanel and
		// ShowDeadPanel later take it modulo 5 to pick the bonus kind.
		saveData.GetComponent<SaveDataManager>().incNumOfAllPlay();
		Debug.Log("numOfAllPlay ("+saveData.GetComponent<SaveDataManager>().numOfAllPlay+")");
		Destroy(whiteIn, 1.5f);

		// Hides the shop window and its fade shortly after load, so they can stay active in the
		// scene setup.
		Invoke("shopWindowFalse",0.2f);

		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit("Start : "+MadLevel.currentLevelName+" ("+numOfPlay.ToString("000")+")");
		}
	}

	void StartSound() {
		BGMSpeaker.GetComponent<BGMSpeakerScript>().playBGM(BGMSpeakerScript.BGM_NAME.BGM_GAME);
		soundController.GetComponent<SoundController> ().playSE (waterSE, 0.08f);
		soundController.GetComponent<SoundController> ().playSE (bathWaterDropSE);
	}
	
	// Update is called once per frame
	void Update () {
		
		// AndroidBackkey処理
		if (Application.platform == RuntimePlatform.Android) {
			// The back key is handled in priority order: close an open shop window, else cancel a
			// showing interstitial, else leave the stage.
			if( Input.GetKeyDown(KeyCode.Escape) == true ) {
				if (shopWindow.activeSelf) {
					PushCloseButton ();
				} else if (isShowingInterAd) {
					adfurikun.GetComponent<AdfurikunUtility> ().cancelIntersAd ();
				} else {
					PushBackButton ();
				}
			}
		}
	}

	void OnDestroy(){
	}

	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			Debug.Log ("applicationWillResignActive or onPause");
			// On the build where TGS_VER is set, any pause sends the game back to the Splash
			// scene.
			if (SaveDataManager.TGS_VER) {
				MadLevel.LoadLevelByName ("Splash");
			}
		} else {
			Debug.Log ("applicationDidBecomeActive or onResume");
		}
	}

	public void GetCoDucky(){
		soundController.GetComponent<SoundController> ().playSE (getCoDuckySE, 0.3f);
		// This count decides the stars saved in StageClear, the stars and coins shown in
		// ShowClearPanel, and whether a clear shows an interstitial at once.
		numOfGetCoDucky++;

		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit("GetCoDucky");
		}

	}

	public void PushBackButton(){
		soundController.GetComponent<SoundController> ().playSE (buttonSE);

		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit("PushBackButton");
		}

		// The interstitial is requested before the scene load in the same call; ShowInterAd sets
		// isAlreadyShownInterAd only when the ad object exists.
		if (!isAlreadyShownInterAd) {
			saveData.GetComponent<SaveDataManager> ().setInterADShown (true);
			ShowInterAd ();
		}
		LoadLevelSelectScreen ();
	}

	public void PushPrizeButton(){
		soundController.GetComponent<SoundController> ().playSE (buttonSE);
		shopWindow.SetActive(true);
		backFade.SetActive(true);

		// Shop window grows to 0.4 scale while ValueTo drives ShowBackFade from alpha 0 to 0.6,
		// both over 0.4 s.
		iTween.ScaleTo (shopWindow,iTween.Hash ("scale",new Vector3(0.4f,0.4f,1),"time",0.4f, "easetype", iTween.EaseType.easeOutBack));
		iTween.ValueTo (gameObject,iTween.Hash ("from",0.0f,"to",0.6f,"time",0.4f,"onupdate","ShowBackFade","easetype",iTween.EaseType.linear));
		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit("ShopWindowInGame");
		}
	}

	public void PushCloseButton(){
		soundController.GetComponent<SoundController> ().playSE (buttonSE2);
		// Reverses the open animation; shopWindowFalse runs at 0.5 s, after the 0.4 s tweens have
		// ended, so the window is not cut off mid-shrink.
		iTween.ScaleTo (shopWindow,iTween.Hash ("scale",new Vector3(0.0f,0.0f,1),"time",0.4f, "easetype", iTween.EaseType.easeInBack));
		iTween.ValueTo (gameObject,iTween.Hash ("from",0.6f,"to",0.0f,"time",0.4f,"onupdate","ShowBackFade","easetype",iTween.EaseType.linear));
		Invoke("shopWindowFalse",0.5f);
	}

	void shopWindowFalse(){
		shopWindow.SetActive(false);
		backFade.SetActive(false);
	}

	/// <summary>
	/// iTween onupdate target; val is the alpha of the black backdrop.
	/// </summary>
	void ShowBackFade(float val){
		backFade.GetComponent<Image> ().color = new Color(0,0,0,val);
	} 

	void RetryForDead(){
		MadLevel.ReloadCurrent ();
	}


	public void PushRetryButton(){
		soundController.GetComponent<SoundController> ().playSE (buttonSE);

		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit("PushRetryButton");
		}

		MadLevel.ReloadCurrent ();
	}

	public void PushBackButtonClear(){
		soundController.GetComponent<SoundController> ().playSE (buttonSE);
		HidePanel ();
		// Scene load waits 0.5 s so the panel slide-out in HidePanel can play; the ad is requested
		// at 0.2 s, before the load.
		Invoke ("LoadLevelSelectScreen", 0.5f);

		if (!isAlreadyShownInterAd) {
			saveData.GetComponent<SaveDataManager> ().setInterADShown (true);
			Invoke ("ShowInterAd", 0.2f);
		}
		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit("PushBackButtonClear");
		}
	}

	public void PushBackButtonDead(){
		soundController.GetComponent<SoundController> ().playSE (buttonSE);
		HidePanel ();
		Invoke ("LoadLevelSelectScreen", 0.5f);
		if (!isAlreadyShownInterAd) {
			saveData.GetComponent<SaveDataManager> ().setInterADShown (true);
			Invoke ("ShowInterAd", 0.2f);
		}
		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit("PushBackButtonDead");
		}
	}

	public void PushRetryButtonClear(){
		soundController.GetComponent<SoundController> ().playSE (buttonSE);
		HidePanel ();
		// Delayed by 0.5 s like the other panel buttons so the panel can slide away first.
		Invoke ("ReloadStage", 0.5f);
		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit("PushRetryButtonClear");
		}
	}

	public void PushNextButton(){
		soundController.GetComponent<SoundController> ().playSE (buttonSE);

		HidePanel ();
		// Completion is saved before the delayed load, because LoadNextLevel leaves the scene.
		MarkLevelCompleted ();
		Invoke ("LoadNextLevel", 0.5f);
		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit("PushNextButton");
		}
	}

	public void PushVideoShareButton(){
		soundController.GetComponent<SoundController> ().playSE (buttonSE);
		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit("PushVideoShareButton");
		}
	}

	public void UploadDidCompleteDelegate(int videoId){
		// Reached from the video upload callback; pays only when the offer on the panel was the
		// video-share bonus.
		if (bonusSwitch == BONUS_VIDEO_SHARE){
			GiveBonusCoins ();
		}
	}

	public void PushPicShareButton(){
		twit = "◆";
		if(gameState == GAME_STATE.CLEARED){
	    	// Random.Range with int bounds excludes the upper bound, so any index from 0 to Length
	    	// - 1 can be picked.
	    	twit += "お水のパズル a[Q]ua (アキュア) " + MadLevel.currentLevelName + string.Empty + additionalMesClear[UnityEngine.Random.Range(0,additionalMesClear.Length)] + " \n\nダウンロード: http://download.example/aQua　\n\n#Puzzle_aQua \n";
		}else{
	    	twit += "お水のパズル a[Q]ua (アキュア) " + MadLevel.currentLevelName + string.Empty + additionalMesDead[UnityEngine.Random.Range(0,additionalMesDead.Length)] + " \n\nダウンロード: http://download.example/aQua　\n\n#Puzzle_aQua \n";
		}
		// Shares the screenshot file that CaptureSS wrote under persistentDataPath.
		SocialConnector.SocialConnector.Share(twit,string.Empty,Application.persistentDataPath +"/image.png");
		// The picture bonus is checked one second later without any result from the share call, so
		// opening the share sheet is enough.
		Invoke ("GivePictureShareBonus", 1.0f);
		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit("PushPicShareButton");
		}
	}

	void GivePictureShareBonus(){
		if (bonusSwitch == BONUS_PICTURE_SHARE){
			GiveBonusCoins ();
		}
	}

	void GiveBonusCoins(){
		// All eight bonus icons and labels on both panels are hidden, whichever panel is on
		// screen.
		picShareButtonIcon.SetActive (false);
		picShareButtonText.SetActive (false);
		videoShareButtonIcon.SetActive (false);
		videoShareButtonText.SetActive (false);
		picShareButtonIcon2.SetActive (false);
		picShareButtonText2.SetActive (false);
		videoShareButtonIcon2.SetActive (false);
		videoShareButtonText2.SetActive (false);
		// Resetting to -1 makes later GivePictureShareBonus or UploadDidCompleteDelegate calls pay
		// nothing for this stage.
		bonusSwitch = -1;
		showBonusCoinEffect ();
		soundController.GetComponent<SoundController> ().playSE (coinSE);
		// Pays the amount fixed when the panel was shown, e.g. 140 for a picture bonus rolled as
		// 70 * 2.
		coinDisplay.GetComponent<CoinDisplayScript> ().addCoins (bonusCoins);
	}

	void LoadNextLevel(){
		// When the current level is the last of its type, the "Coming Soon" scene loads instead.
		if (MadLevel.HasNext (MadLevel.Type.Level)){
			MadLevel.LoadNext(MadLevel.Type.Level);
		}else{
			MadLevel.LoadLevelByName("Coming Soon");
		}
	}

	public void ChangeGameState(GAME_STATE state){

		// The state is stored before the switch, so the timed callbacks started below already see
		// the new value.
		gameState = state;

		switch(gameState){
		case GAME_STATE.PLAYING:
			break;
		case GAME_STATE.IN_GOAL1:
			soundController.GetComponent<SoundController> ().playSE (countVoice1,0.6f);
			// Each goal banner is a fresh prefab copy removed after 1.5 s; these locals hide the
			// same-named fields, which stay unassigned.
			var banner1 = Instantiate (banner1Prefab);
			banner1.SetActive (true);
			Destroy(banner1,1.5f);
			break;
		case GAME_STATE.IN_GOAL2:
			soundController.GetComponent<SoundController> ().playSE (countVoice2,0.6f);
			var banner2 = Instantiate (banner2Prefab);
			banner2.SetActive (true);
			Destroy(banner2,1.5f);
			break;
		case GAME_STATE.IN_GOAL3:
			soundController.GetComponent<SoundController> ().playSE (countVoice3,0.6f);
			var banner3 = Instantiate (banner3Prefab);
			banner3.SetActive (true);
			Destroy(banner3,1.5f);
			break;
		case GAME_STATE.CLEARED:
			soundController.GetComponent<SoundController> ().playSE (clearVoice,0.6f);
			// The clear banner is not given a destroy time here, unlike the goal banners.
			var bannerClear = Instantiate (bannerClearPrefab);
			bannerClear.SetActive (true);

			saveData.GetComponent<SaveDataManager>().incNumOfAllClear();
			Debug.Log("numOfAllClear ("+saveData.GetComponent<SaveDataManager>().numOfAllClear+")");

			// Screenshot is taken straight away, while the board is still visible;
			// SetButtonPicture reads the file 4 s later.
			CaptureSS ();

			RetryButtonConer.SetActive (false);
			BackButtonConer.SetActive (false);
			LogoSmall.SetActive (true);
			arrow.SetActive (false);
			StageClear ();
			// Clear timeline after this call: thumbnails at 4.0 s, bubble curtain at 5.0 s,
			// white-out at 6.0 s, logo hidden at 7.2 s, clear panel at 7.3 s.
			Invoke ("SetButtonPicture", 4.0f);
			Invoke ("DisplayBubbleCartin", 5.0f);
			Invoke ("DoWhiteOut", 6.0f);
			Invoke ("VideoReady", 7.2f);
			Invoke ("ShowClearPanel", 7.3f);
			if (Analytics.gua != null) {
				Analytics.gua.sendAppScreenHit("Clear : "+MadLevel.currentLevelName+" ("+numOfPlay.ToString("000")+") [" + numOfGetCoDucky +"]");
			}
			break;
		case GAME_STATE.DEAD:
			RetryButtonConer.SetActive (false);
			BackButtonConer.SetActive (false);
			LogoSmall.SetActive (true);
			// Fades the arrow from alpha 1 to 0 over 1 s through ArrowFade.
			iTween.ValueTo (gameObject,iTween.Hash ("from",1.0f,"to",0.0f,"time",1.0f,"onupdate","ArrowFade","easetype",iTween.EaseType.linear));
			// Dead banner at 1 s; DisplayBannerDead then schedules its own steps, so the dead
			// panel lands at 1 + 6 = 7 s, when VideoReady also runs.
			Invoke ("DisplayBannerDead",1);
			Invoke ("VideoReady",7);

			if (Analytics.gua != null) {
				Analytics.gua.sendAppScreenHit("Dead : "+MadLevel.currentLevelName+" ("+numOfPlay.ToString("000")+")");
			}
			break;
		}
	}

	public void CaptureSS(){
		// Allows at most one capture per second; the flag is restored by CaputureOn.
		if (canCaptureSS) {
			// The corner buttons are hidden and the logo and arrow shown before capturing, so the
			// picture carries the logo and arrow and not the buttons.
			RetryButtonConer.SetActive (false);
			BackButtonConer.SetActive (false);
			LogoSmall.SetActive (true);
			arrow.SetActive (true);
			// A relative file name is written under persistentDataPath on mobile players, which is
			// why SetShareButonThumnail looks there on iOS and Android.
			ScreenCapture.CaptureScreenshot ("image.png");
			canCaptureSS = false;
			Invoke ("CaputureOn", 1.0f);
		}
	}

	void CaputureOn(){
		canCaptureSS = true;
		// Corner buttons come back only while playing; after a clear or death they stay hidden for
		// the result panels.
		if (gameState != GAME_STATE.CLEARED && gameState != GAME_STATE.DEAD) {
			RetryButtonConer.SetActive (true);
			BackButtonConer.SetActive (true);
			LogoSmall.SetActive (false);
			arrow.SetActive (false);
		}
	}

	public void InGoal(){
		soundController.GetComponent<SoundController> ().playSE (goalInSE,0.3f);
	}

	public void InUnDrugArea(){
		soundController.GetComponent<SoundController> ().playSE (UnDrugAreaSE, 0.3f);
	}

	void SetShareButonThumnail(){
		string imagePath = string.Empty;

		// Mirrors where ScreenCapture stored "image.png": persistentDataPath on iOS and Android,
		// the working directory elsewhere.
		switch (Application.platform) {
		case RuntimePlatform.IPhonePlayer:
			imagePath = Application.persistentDataPath +"/image.png";
			break;
		case RuntimePlatform.Android:
			imagePath = Application.persistentDataPath +"/image.png";
			break;
		default:
			imagePath = "image.png";
			break;
		}
		Debug.Log("path:" + imagePath);
		// File.ReadAllBytes throws if no screenshot file exists yet at this path.
		var fileData = File.ReadAllBytes(imagePath);
		// A 0x0 texture is a placeholder; LoadImage resizes it to the decoded image size.
		var texture = new Texture2D(0, 0);
		texture.LoadImage(fileData);
		// Pivot is the centre and pixelsPerUnit is 1; the same sprite feeds four share buttons and
		// the dead picture.
		Sprite sp = Sprite.Create(texture,new Rect(0.0f,0.0f,texture.width,texture.height),new Vector2(0.5f,0.5f),1);
		picShareButtonSS.GetComponent<Image> ().sprite = sp;
		videoShareButtonSS.GetComponent<Image> ().sprite = sp;
		picShareButtonSS2.GetComponent<Image> ().sprite = sp;
		videoShareButtonSS2.GetComponent<Image> ().sprite = sp;
		deadPicture.GetComponent<Image> ().sprite = sp;
		// Keeps the dead picture's current width and scales its height by the image's aspect; a
		// 400-wide box with a 1080x1920 image gives ratio 0.37 and size 400 x 711.
		float fixRatio = deadPicture.GetComponent<RectTransform> ().sizeDelta.x / texture.width;
		deadPicture.GetComponent<RectTransform> ().sizeDelta = new Vector2 (texture.width * fixRatio, texture.height * fixRatio);
	}

	void SetButtonPicture(){
			SetShareButonThumnail ();
	}

	void ShowClearPanel(){

		// Interstitial rule on clear: with no ducks collected it shows at once; otherwise after
		// more than 12 total clears it shows on even counts (14 yes, 15 no), and up to 12 only on
		// multiples of 4 (8 yes, 10 no), delayed 2.2 s on slot 3.
		if (numOfGetCoDucky == 0) {
			ShowInterAd ();
		} else {
			if (saveData.GetComponent<SaveDataManager> ().numOfAllClear > 12) {
				if(saveData.GetComponent<SaveDataManager> ().numOfAllClear % 2 == 0){
					Invoke ("ShowInterAd2", 2.2f);
				}
			} else {
				if(saveData.GetComponent<SaveDataManager> ().numOfAllClear % 4 == 0){
					Invoke ("ShowInterAd2", 2.2f);
				}
			}
		}
		// The stage objects are switched off so they no longer draw behind the result panel.
		StageData.SetActive (false);

		picShareButton.SetActive (true);
		if(isRecording){
			videoShareButton.SetActive (true);
		}

		coinDisplay.SetActive (true);
		coinDisplay.GetComponent<CoinDisplayScript> ().PanelFadeIn ();

		PrizeButton.SetActive (true);

		clearPanel.SetActive(true);
		iTween.MoveTo(clearPanel, iTween.Hash("islocal",true,"position",new Vector3(0.0f, 0.0f, 0.0f),"time",0.5f, "easetype", iTween.EaseType.easeOutBack));

		// Stars add 5, 10 and 15 here, but every branch of the bonusSwitch switch below overwrites
		// bonusCoins; the star coins are paid on their own by the showCoinEffect methods.
		bonusCoins = 0;
		if (numOfGetCoDucky >= 1) {
			// Bloom is switched off once at least one star will show.
			Camera.main.GetComponent<Bloom> ().enabled = false;
			// Stars appear at 0.5, 0.8 and 1.2 s, one per duck collected, up to three.
			Invoke ("ShowStar1", 0.5f);
			bonusCoins += 5;
		} 
		if (numOfGetCoDucky >= 2) {
			Invoke ("ShowStar2", 0.8f);
			bonusCoins += 10;
		}
		if (numOfGetCoDucky >= 3) {
			Invoke ("ShowStar3", 1.2f);
			bonusCoins += 15;
		}
		// Message banner scales in and fades from 0 to 1 after 2 s; its shadow fades to 0.2 after
		// 2.5 s.
		iTween.ScaleTo (messBanner,iTween.Hash ("scale",new Vector3(1.0f, 1.0f, 1.0f),"delay",2.0f, "time",1.0f, "easetype", iTween.EaseType.easeInOutBack));
		iTween.ValueTo (gameObject,iTween.Hash ("from",0.0f,"to",1.0f,"delay",2.0f, "time",1.0f,"onupdate","MessBannerFade","easetype",iTween.EaseType.linear));
		iTween.ValueTo (gameObject,iTween.Hash ("from",0.0f,"to",0.2f,"delay",2.5f, "time",1.0f,"onupdate","MessShadowFade","easetype",iTween.EaseType.linear));

		// Share buttons slide to x = 300 and x = -300 after 2.5 s; bobbing starts at 4 s, once the
		// 1.5 s slide is over.
		iTween.MoveTo(picShareButton, iTween.Hash("x",300.0f, "isLocal",true,"time",1.5f,"delay",2.5f, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(videoShareButton, iTween.Hash("x",-300.0f, "isLocal",true,"time",1.5f,"delay",2.5f, "easetype", iTween.EaseType.easeOutBack));
		Invoke ("FlowShareButton", 4.0f);

		// numOfAllPlay % 5 picks the offer: 1 is picture share, 3 is video share, 0, 2 and 4 fall
		// to the movie bonus panel; a global count of 11 gives 1, a picture bonus.
		bonusSwitch = saveData.GetComponent<SaveDataManager> ().numOfAllPlay % 5;

		switch(bonusSwitch){
		case BONUS_PICTURE_SHARE:
			// Range(0, 21) gives 0 to 20, so the picture bonus is 60 to 100, always even.
			bonusCoins = 30 + UnityEngine.Random.Range (0, 21);
			bonusCoins *= 2;
			picShareButtonIcon.SetActive (true);
			picShareButtonText.SetActive (true);
			picShareButtonText.GetComponent<Text> ().text = "+" + bonusCoins.ToString ();
			break;
		case BONUS_VIDEO_SHARE:
			// Video-share bonus ranges over (60..100) * 2, so 120 to 200.
			bonusCoins = 60 + UnityEngine.Random.Range (0, 41);
			bonusCoins *= 2;
			videoShareButtonIcon.SetActive (true);
			videoShareButtonText.SetActive (true);
			videoShareButtonText.GetComponent<Text> ().text = "+" + bonusCoins.ToString ();
			break;
		default:
			// Movie bonus ranges over (50..200) * 2, so 100 to 400; its panel shows after 3 s only
			// if a reward movie is ready.
			bonusCoins = 50 + UnityEngine.Random.Range (0, 151);
			bonusCoins *= 2;
			bonusDisplay.GetComponent<BonusDisplayScript> ().SetBonusCoin (bonusCoins);
			Invoke ("ShowBonusPanel", 3f);
			break;
		}
		// The TGS_VER build hides every share and bonus element, whatever offer was chosen.
		if (SaveDataManager.TGS_VER) {
			picShareButton.SetActive (false);
			videoShareButton.SetActive (false);
			bonusDisplay.SetActive (false);
		}
		soundController.GetComponent<SoundController> ().playSE (clearME,0.5f);
	}

	/// <summary>
	/// iTween onupdate targets: each gets the current tween value as an alpha.
	/// </summary>
	void MessBannerFade(float val){
		messBanner.GetComponent<Image> ().color = new Color(1,1,1,val);
	}

	void MessShadowFade(float val){
		messShadow.GetComponent<Image> ().color = new Color(0,0,0,val);
	}

	void ArrowFade(float val){
		arrow.GetComponent<SpriteRenderer> ().color = new Color(1,1,1,val);
	}

	void ShowBonusPanel(){
		if (SaveDataManager.TGS_VER) {
			return;
		}

		// The bonus panel is shown only when a reward movie is already prepared; otherwise the
		// movie bonus is never offered.
		if(adfurikunMovie != null && adfurikunMovie.GetComponent<AdfurikunMovieRewardUtility>().isPreparedMovieReward()){
			bonusDisplay.SetActive (true);
			bonusDisplay.GetComponent<BonusDisplayScript> ().PanelMoveIn ();
		}
	}

	void FlowShareButton(){
		// Each button moves 10 units up and back in a pingPong loop; both panels' buttons are
		// started even though only one panel is visible.
		iTween.MoveAdd (picShareButton, iTween.Hash ("y",10f, "time",1.0f,"looptype",iTween.LoopType.pingPong,"easetype",iTween.EaseType.easeInOutQuad));
		iTween.MoveAdd (videoShareButton, iTween.Hash ("y",10f, "time",1.0f,"looptype",iTween.LoopType.pingPong,"easetype",iTween.EaseType.easeInOutQuad));
		iTween.MoveAdd (picShareButton2, iTween.Hash ("y",10f, "time",1.0f,"looptype",iTween.LoopType.pingPong,"easetype",iTween.EaseType.easeInOutQuad));
		iTween.MoveAdd (videoShareButton2, iTween.Hash ("y",10f, "time",1.0f,"looptype",iTween.LoopType.pingPong,"easetype",iTween.EaseType.easeInOutQuad));
	}

	void HidePanel(){
		// Any state other than CLEARED uses the dead panel.
		if (gameState == GAME_STATE.CLEARED) {
			HideClearPanel ();
		} else {
			HideDeadPanel ();
		}
	}

	void HideClearPanel(){
		// The confetti effect is found by its clone name and switched off if it exists.
		var snow = GameObject.Find ("SU Fun Confetti Snow(Clone)");
		if (snow != null) {
			snow.SetActive (false);
		}
		coinDisplay.GetComponent<CoinDisplayScript> ().PanelFadeOut ();
		bonusDisplay.GetComponent<BonusDisplayScript> ().PanelMoveOut ();
		PrizeButton.SetActive (false);
		iTween.MoveTo(clearPanel, iTween.Hash("islocal",true,"position",new Vector3(0.0f, 800.0f, 0.0f),"time",0.5f, "easetype", iTween.EaseType.easeInOutBack));
	}

	void HideDeadPanel(){
		coinDisplay.GetComponent<CoinDisplayScript> ().PanelFadeOut ();
		PrizeButton.SetActive (false);
		// The skip display slides to the bonus display's y and the dead panel moves to y = 800,
		// out of view.
		iTween.MoveTo(skipDisplay, iTween.Hash("islocal",true,"position",new Vector3(0.0f, bonusDisplay.transform.localPosition.y, 0.0f),"time",0.2f, "easetype", iTween.EaseType.easeInBack));
		iTween.MoveTo(deadPanel, iTween.Hash("islocal",true,"position",new Vector3(0.0f, 800.0f, 0.0f),"time",0.5f, "easetype", iTween.EaseType.easeInOutBack));
	}

	void showCoinEffectL(){
		soundController.GetComponent<SoundController> ().playSE (coinSE);
		// The left, right and centre bursts add 5, 10 and 15 coins, matching stars one, two and
		// three.
		coinDisplay.GetComponent<CoinDisplayScript> ().addCoins (5);
		showCoinEffect (new Vector3 (-3.5f, 1f, 0.0f), coinParticlePrefab);
	}
	void showCoinEffectR(){
		soundController.GetComponent<SoundController> ().playSE (coinSE);
		coinDisplay.GetComponent<CoinDisplayScript> ().addCoins (10);
		showCoinEffect (new Vector3 (3.5f, 1f, 0.0f), coinParticlePrefab);
	}
	void showCoinEffectC(){
		soundController.GetComponent<SoundController> ().playSE (coinSE);
		coinDisplay.GetComponent<CoinDisplayScript> ().addCoins (15);
		showCoinEffect (new Vector3 (0.0f, 2f, 0.0f), coinParticlePrefab);
	}

	/// <summary>
	/// Copies the prefab at pos and puts it and each direct child on the "Front" sorting layer at
	/// order 10, so it draws over other renderers on that layer; copies are not destroyed here.
	/// </summary>
	void showCoinEffect(Vector3 pos, GameObject prefab){
		var coinParticle = Instantiate (prefab);
		coinParticle.transform.position = pos;
		coinParticle.SetActive (true);
		// Each copy and each child must carry a ParticleSystem; GetComponent returns null
		// otherwise and the renderer lookup fails.
		var particleSystem = coinParticle.GetComponent<ParticleSystem> ();
		particleSystem.GetComponent<Renderer>().sortingLayerName = "Front";
		particleSystem.GetComponent<Renderer>().sortingOrder = 10;
		for (int i = 0; i < coinParticle.transform.childCount; i++) {
			var coinChild = coinParticle.transform.GetChild (i).gameObject;
			coinChild.SetActive (true);
			var particleSCh = coinChild.GetComponent<ParticleSystem> ();
			particleSCh.GetComponent<Renderer>().sortingLayerName = "Front";
			particleSCh.GetComponent<Renderer>().sortingOrder = 10;
		}
	}

	void showBonusCoinEffect(){
		// Five bursts at 0, 0.15, 0.30, 0.45 and 0.60 s, each at a fresh random spot.
		for (var i = 0; i < 5; i++) {
			Invoke ("showBonusCoinEffectR", 0.15f * i);
		}
	}
	void showBonusCoinEffectR(){
		// Float Range includes both ends: x from -3.5 to 3.5, y from 1 to 4.
		showCoinEffect (new Vector3 (UnityEngine.Random.Range (-3.5f, 3.5f), UnityEngine.Random.Range (1f, 4f), 0.0f), bonuscoinParticlePrefab);
	}

	void showStarEffect(){
		// Star and fun effects set the "Front" layer but keep each renderer's own sorting order.
		var starParticle = Instantiate (starParticlePrefab);
		starParticle.transform.position = new Vector3(0.0f, 0.0f, 0);
		starParticle.SetActive (true);
		var particleSystem = starParticle.GetComponent<ParticleSystem> ();
		particleSystem.GetComponent<Renderer>().sortingLayerName = "Front";
		for (int i = 0; i < starParticle.transform.childCount; i++) {
			var starChild = starParticle.transform.GetChild (i).gameObject;
			starChild.SetActive (true);
			var particleSCh = starChild.GetComponent<ParticleSystem> ();
			particleSCh.GetComponent<Renderer>().sortingLayerName = "Front";
		}
	}

	void showFunEffectL(){
		var funParticle = Instantiate (funParticleLPrefab);
		// Left fun burst comes from (-10, -3), the right one from (10, -3) and the centre one from
		// (0, 12).
		funParticle.transform.position = new Vector3(-10.0f, -3.0f, 0);
		funParticle.SetActive (true);
		var particleSystem = funParticle.GetComponent<ParticleSystem> ();
		particleSystem.GetComponent<Renderer>().sortingLayerName = "Front";
		for (int i = 0; i < funParticle.transform.childCount; i++) {
			var funChild = funParticle.transform.GetChild (i).gameObject;
			funChild.SetActive (true);
			var particleSCh = funChild.GetComponent<ParticleSystem> ();
			particleSCh.GetComponent<Renderer>().sortingLayerName = "Front";
		}
	}
	
	void showFunEffectR(){
		var funParticle = Instantiate (funParticleRPrefab);
		funParticle.transform.position = new Vector3(10.0f, -3.0f, 0);
		funParticle.SetActive (true);
		var particleSystem = funParticle.GetComponent<ParticleSystem> ();
		particleSystem.GetComponent<Renderer>().sortingLayerName = "Front";
		for (int i = 0; i < funParticle.transform.childCount; i++) {
			var funChild = funParticle.transform.GetChild (i).gameObject;
			funChild.SetActive (true);
			var particleSCh = funChild.GetComponent<ParticleSystem> ();
			particleSCh.GetComponent<Renderer>().sortingLayerName = "Front";
		}
	}

	void showFunEffect(){
		var funParticle = Instantiate (funParticlePrefab);
		funParticle.transform.position = new Vector3(0.0f, 12.0f, 0);
		funParticle.SetActive (true);
		var particleSystem = funParticle.GetComponent<ParticleSystem> ();
		particleSystem.GetComponent<Renderer>().sortingLayerName = "Front";
		for (int i = 0; i < funParticle.transform.childCount; i++) {
			var funChild = funParticle.transform.GetChild (i).gameObject;
			funChild.SetActive (true);
			var particleSCh = funChild.GetComponent<ParticleSystem> ();
			particleSCh.GetComponent<Renderer>().sortingLayerName = "Front";
		}
	}

	/// <summary>
	/// Each star plays its fun burst and shows its icon, then pays its coins 0.5 s later.
	/// </summary>
	void ShowStar1(){
		showFunEffectL();
		star1.SetActive (true);
		Invoke ("showCoinEffectL", 0.5f);
	}

	void ShowStar2(){
		showFunEffectR();
		star2.SetActive (true);
		Invoke ("showCoinEffectR", 0.5f);
	}

	void ShowStar3(){
		showFunEffect ();
		star3.SetActive (true);
		Invoke ("showCoinEffectC", 0.5f);
	}
	
	void StageClear(){
		// Star flags only turn on; a run with fewer ducks never clears a star saved by an earlier
		// clear.
		if(numOfGetCoDucky >= 1){
			MadLevelManager.MadLevelProfile.SetLevelBoolean (MadLevel.currentLevelName, "star_1", true);
		}
		if(numOfGetCoDucky >= 2){
			MadLevelManager.MadLevelProfile.SetLevelBoolean (MadLevel.currentLevelName, "star_2", true);
		}
		if(numOfGetCoDucky >= 3){
			MadLevelManager.MadLevelProfile.SetLevelBoolean (MadLevel.currentLevelName, "star_3", true);
		}

		// Completion is saved at clear time, before any panel button is pressed.
		MarkLevelCompleted();
	}
		
	void DisplayBannerDead(){
		// Music fades over 1.5 s while the death jingle plays and the rain effect stops.
		BGMSpeaker.GetComponent<BGMSpeakerScript>().fadeOutBGM(1.5f);
		soundController.GetComponent<SoundController>().playSE(deadME, 0.5f);
		MainCamera.GetComponent<LiquidumManager>().StopRainEffect();
		var bannerDead = Instantiate (bannerDeadPrefab);
		bannerDead.SetActive (true);
		// Relative to this call: water sound and custom ad 0 at 3 s, thumbnails at 5 s, dead panel
		// at 6 s.
		Invoke ("PlayWaterFalshSE",3.0f);
		Invoke ("SetButtonPicture", 5.0f);
		Invoke ("ShowDeadPanel", 6.0f);
	}

	void PlayWaterFalshSE() {
		soundController.GetComponent<SoundController> ().playSE (waterFalshSE, 0.5f);
		if (adfurikun != null) {
			adfurikun.GetComponent<AdfurikunUtility> ().showCustomSizeAd (0);
		}
	}

	void ShowDeadPanel(){
		// On death an interstitial shows on every even play of this level, e.g. the 2nd and 4th
		// try.
		if (numOfPlay % 2 == 0) {
			ShowInterAd ();
		}
		StageData.SetActive (false);

		picShareButton2.SetActive (true);
		if(isRecording){
			videoShareButton2.SetActive (true);
		}

		PreparationOfPanels ();

		coinDisplay.SetActive (true);
		coinDisplay.GetComponent<CoinDisplayScript> ().PanelFadeIn ();

		PrizeButton.SetActive (true);

		deadPanel.SetActive(true);
		iTween.MoveTo(deadPanel, iTween.Hash("islocal",true,"position",new Vector3(0.0f, 0.0f, 0.0f),"time",0.5f, "easetype", iTween.EaseType.easeOutBack));

		iTween.MoveTo(picShareButton2, iTween.Hash("x",300.0f, "isLocal",true,"time",1.5f,"delay",0.3f, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(videoShareButton2, iTween.Hash("x",-300.0f, "isLocal",true,"time",1.5f,"delay",0.3f, "easetype", iTween.EaseType.easeOutBack));
		Invoke ("FlowShareButton", 2.0f);

		bonusSwitch = saveData.GetComponent<SaveDataManager> ().numOfAllPlay % 5;

		// Dead-panel offers: picture share (50..80) * 2 = 100 to 160, video share 120 to 200;
		// other values offer nothing and leave bonusCoins as it was, 0 on a fresh stage.
		switch(bonusSwitch){
		case BONUS_PICTURE_SHARE:
			bonusCoins = 50 + UnityEngine.Random.Range (0, 31);
			bonusCoins *= 2;
			picShareButtonIcon2.SetActive (true);
			picShareButtonText2.SetActive (true);
			picShareButtonText2.GetComponent<Text> ().text = "+" + bonusCoins.ToString ();
			break;
		case BONUS_VIDEO_SHARE:
			bonusCoins = 60 + UnityEngine.Random.Range (0, 41);
			bonusCoins *= 2;
			videoShareButtonIcon2.SetActive (true);
			videoShareButtonText2.SetActive (true);
			videoShareButtonText2.GetComponent<Text> ().text = "+" + bonusCoins.ToString ();
			break;
		default:
			break;
		}

		// The level-skip offer needs at least three plays of this level and a prepared reward
		// movie.
		if (numOfPlay >= 3 && adfurikunMovie != null && adfurikunMovie.GetComponent<AdfurikunMovieRewardUtility> ().isPreparedMovieReward ()) {
			skipDisplay.SetActive (true);
			iTween.MoveTo (skipDisplay, iTween.Hash ("islocal", true, "position", new Vector3 (0.0f, coinDisplay.transform.localPosition.y, 0.0f), "time", 1.5f, "easetype", iTween.EaseType.easeOutBack));
		}
	}

	/// <summary>
	/// Both movie buttons make the same call; MovieRewardCallback decides the reward from
	/// gameState, coins on CLEARED and unlocking Next on DEAD.
	/// </summary>
	public void PlayMovieForLevelSkip(){
		adfurikunMovie.GetComponent<AdfurikunMovieRewardUtility>().playMovieReward();
		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit("PushSkipMovieButton");
		}
	}
	
	public void PlayMovieForBonusCoin(){
		adfurikunMovie.GetComponent<AdfurikunMovieRewardUtility>().playMovieReward();
		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit("PushBonusMovieButton");
		}
	}

	void DoWhiteOut(){
		var whiteOut = Instantiate (whiteOutPrefab);
		whiteOut.SetActive (true);
		// The dead path reaches PreparationOfPanels from ShowDeadPanel; the clear path reaches it
		// here.
		PreparationOfPanels ();
	}

	void PreparationOfPanels(){
		MainCamera.GetComponent<LiquidumManager>().StopRainEffect();
		RetryButtonConer.SetActive (false);
		BackButtonConer.SetActive (false);
		// Two tweens share coverFade: alpha 0.1 to 1 from 1.0 to 1.3 s, then 1 to 0.3 from 1.5 to
		// 2.0 s.
		iTween.ValueTo (gameObject,iTween.Hash ("from",0.1f,"to",1.0f,"delay",1.0f,"time",0.3f,"onupdate","coverFade","easetype",iTween.EaseType.linear));
		iTween.ValueTo (gameObject,iTween.Hash ("from",1.0f,"to",0.3f,"delay",1.5f,"time",0.5f,"onupdate","coverFade","easetype",iTween.EaseType.linear));
	}

	void coverFade(float val){
		outCoverUp.GetComponent<Image> ().color = new Color(1,1,1,val);
		outCoverDown.GetComponent<Image> ().color = new Color(1,1,1,val);
	}

	public void ReloadStage(){
		MadLevel.ReloadCurrent ();
	}

	void DisplayBubbleCartin(){
		// Music fades over 3 s while the curtain plays; the curtain object is removed after 5 s.
		BGMSpeaker.GetComponent<BGMSpeakerScript>().fadeOutBGM(3.0f);
		soundController.GetComponent<SoundController> ().playSE (bubbleSE,0.3f);
		var bubbleCartin = Instantiate (bubbleCartinPrefab);
		bubbleCartin.SetActive (true);
		Destroy (bubbleCartin, 5.0f);

		// Three bokeh bubbles at 0, 0.4 and 0.8 s.
		for (int i = 0; i < 3; i++) {
			Invoke ("DisplayBubbleBoke", 0.4f * i);
		}
		if (adfurikun != null) {
			adfurikun.GetComponent<AdfurikunUtility> ().showCustomSizeAd (0);
		}
	}

	void DisplayBubbleBoke(){
		var bubbleBoke = Instantiate (bubbleBokePrefab);
		// Each bubble gets a random uniform scale from 0.7 to 3.0 and an x from -10 to 10, and is
		// removed after 2.5 s.
		var bokeSize = UnityEngine.Random.Range (0.7f, 3.0f);
		bubbleBoke.transform.localScale = new Vector3 (bokeSize, bokeSize, 1f);
		bubbleBoke.transform.localPosition = new Vector3 (UnityEngine.Random.Range (-10.0f, 10.0f), 0.0f, 0);
		bubbleBoke.SetActive (true);
		Destroy (bubbleBoke, 2.5f);
	}

	public void LoadLevelSelectScreen() {
		// Uses the "Level Select" scene when the configuration has it (Title on the TGS_VER
		// build); otherwise it picks the lowest-order level of type Other in the current group.
		if (MadLevel.activeConfiguration.FindLevelByName("Level Select") != null) {
			if (!SaveDataManager.TGS_VER) {
				MadLevel.LoadLevelByName("Level Select");
			} else {
				MadLevel.LoadLevelByName("Title");
			}
			
		} else {
			// try to mimic level select behavior, so we may get into the same group
			string groupName = MadLevel.currentGroupName;
			// The group found here is used without a null check in the query below.
			var group = MadLevel.activeConfiguration.FindGroupByName(groupName);
			
			var levels = MadLevel.activeConfiguration.levels.Where(level =>
			                                                       level.groupId == group.id &&
			                                                       level.type == MadLevel.Type.Other).OrderBy(level => level.order);
			
			// FirstOrDefault gives null when the group has no Other-type level, which is logged
			// instead of loading.
			MadLevelConfiguration.Level selectedLevel = levels.FirstOrDefault();
			if (selectedLevel != null) {
				MadLevel.LoadLevelByName(selectedLevel.name);
			} else {
				Debug.LogError("Cannot found level to get back to :-(");
			}
		}
	}

	void MarkLevelCompleted() {
		MadLevelProfile.SetCompleted(MadLevel.currentLevelName, true);
	}

	void VideoReady(){
		LogoSmall.SetActive (false);
	}

	public void MovieRewardCallback(ArrayList vars) {
		// vars must hold an int status followed by two strings; the casts throw if the order or
		// types differ.
		int state = (int)vars[0];
		string appID = (string)vars[1];
		string adnetworkKey = (string)vars[2];

		switch ((AdfurikunMovieRewardUtility.ADF_MovieStatus)state) {
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.StartPlaying:
			// When the movie starts, the offer that launched it is slid away: the bonus panel on
			// clear, the skip display on death.
			if (gameState == GAME_STATE.CLEARED) {
				bonusDisplay.GetComponent<BonusDisplayScript> ().PanelMoveOut ();
			}
			if (gameState == GAME_STATE.DEAD) {
				iTween.MoveTo(skipDisplay, iTween.Hash("islocal",true,"position",new Vector3(0.0f, bonusDisplay.transform.localPosition.y, 0.0f),"time",0.2f, "easetype", iTween.EaseType.easeInBack));
			}
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:
			if (gameState == GAME_STATE.CLEARED) {
				bonusDisplay.GetComponent<BonusDisplayScript> ().PanelMoveOut ();
				// After a finished movie on clear, the current bonusCoins is paid, e.g. 300 for a
				// roll of 150 * 2; bonusSwitch is not checked on this path.
				GiveBonusCoins ();
			}
			if (gameState == GAME_STATE.DEAD) {
				iTween.MoveTo(skipDisplay, iTween.Hash("islocal",true,"position",new Vector3(0.0f, bonusDisplay.transform.localPosition.y, 0.0f),"time",0.2f, "easetype", iTween.EaseType.easeInBack));
				// After a finished movie on death, the Next button is unlocked 1 s later.
				Invoke ("enableSkipButton", 1.0f);
			}
			break;
		}
	}

	void enableSkipButton(){
		// NextButtonDead becomes clickable and its flash effect turns on.
		NextButtonDead.GetComponent<Selectable> ().interactable = true;
		NextButtonFlash.SetActive (true);
		soundController.GetComponent<SoundController> ().playSE (bathWaterDropSE);
	}
	
	public enum GAME_STATE{
		/// <summary>
		/// PLAYING, then one state per goal count, then the two final outcomes that start the
		/// result timelines.
		/// </summary>
		PLAYING,IN_GOAL1,IN_GOAL2,IN_GOAL3,CLEARED,DEAD
	};

	public static bool isIPad {
		get {
			// Judged only by whether the device model string contains "iPad".
			return SystemInfo.deviceModel.Contains("iPad");
		}
	}

	//---------------------------------------
	// 広告表示
	//---------------------------------------
	void ShowInterAd() {
		// Sets both flags only when the ad object exists; with no ad object nothing is marked as
		// shown.
		if (adfurikun != null) {
			isShowingInterAd = true;
			isAlreadyShownInterAd = true;
			adfurikun.GetComponent<AdfurikunUtility> ().showIntersAd (this.gameObject, 0);
		}
	}

	void ShowInterAd2() {
		if (adfurikun != null) {
			isShowingInterAd = true;
			isAlreadyShownInterAd = true;
			// Same as ShowInterAd but asks for ad slot 3; used for the delayed ads on the clear
			// panel.
			adfurikun.GetComponent<AdfurikunUtility> ().showIntersAd (this.gameObject, 3);
		}
		
	}

	public void AdfurikunIntersAdClose(int index) {
		// Clears the flag the Android back key checks, so the next press leaves the stage again.
		isShowingInterAd = false;
	}

	/// <summary>
	/// Suffixes put after the level name in the clear share text; one is picked at random per
	/// share.
	/// </summary>
	private string[] additionalMesClear ={
		"をクリア！楽勝！",
		"をクリア！ちょっと考えればわかるよね？",
		"をやっとクリア！これ私以外にわかる人いるのかな？",
		"をなんとかクリア！こんなんわかるわけない！！",
		"をクリア！水の流れに癒される♡",
		"をクリア！悩むより癒されるアプリｗ",
		"をクリア！アヒルちゃんかわいい！",
		"をクリア！指先が濡れたのかと錯覚するリアルな水！",
		"をクリア！水の音で癒される…",
		"をクリア！癒やし系パズルゲームだね！！",
		"をクリア！こんなリアルな水見たこと無い！",
		"をクリア！\n(.•ө•.) ありがとう〜、たすかったガー！！",
		"をクリア！\n(.•ө•.) ありがとう〜、たすかったピヨ！！",
		"をクリア！\n(.•ө•.) ありがとう〜、たすかったｶﾞｰ！！",
		"をクリア！\n(.•ө•.) ありがとう〜、たすかったﾋﾟﾖ！！",
		"をクリア！\n(.•ө•.) つぎもがんばるガー！！",
		"をクリア！\n(.•ө•.) つぎもがんばるピヨ！！",
		"をクリア！\n(.•ө•.) つぎもがんばるｶﾞｰ！！",
		"をクリア！\n(.•ө•.) つぎもがんばるﾋﾟﾖ！！",
		"をクリア！\n(.•ө•.) もっとやさしくあつかってほしいガー！！",
		"をクリア！\n(.•ө•.) もっとやさしくあつかってほしいピヨ！！",
		"をクリア！\n(.•ө•.) もっとやさしくあつかってほしいｶﾞｰ！！",
		"をクリア！\n(.•ө•.) もっとやさしくあつかってほしいﾋﾟﾖ！！",
		"をクリア！\n(.•ө•.) ぬれておなかがひえたガー！！",
		"をクリア！\n(.•ө•.) ぬれておなかがひえたピヨ！！",
		"をクリア！\n(.•ө•.) ぬれておなかがひえたｶﾞｰ！！",
		"をクリア！\n(.•ө•.) ぬれておなかがひえたﾋﾟﾖ！！",
		"をクリア！\n(.•ө•.) アヒルあつかいがあらいガー！！",
		"をクリア！\n(.•ө•.) アヒルあつかいがあらいピヨ！！",
		"をクリア！\n(.•ө•.) アヒルあつかいがあらいｶﾞｰ！！",
		"をクリア！\n(.•ө•.) アヒルあつかいがあらいﾋﾟﾖ！！",
		"をクリア！\n(.•ө•.) かみさま、ほとけさま、アヒルさまガー！！",
		"をクリア！\n(.•ө•.) かみさま、ほとけさま、アヒルさまピヨ！！",
		"をクリア！\n(.•ө•.) かみさま、ほとけさま、アヒルさまｶﾞｰ！！",
		"をクリア！\n(.•ө•.) かみさま、ほとけさま、アヒルさまﾋﾟﾖ！！",
		"をクリア！\n(.•ө•.) すごい水さばきガー！！",
		"をクリア！\n(.•ө•.) すごい水さばきピヨ！！",
		"をクリア！\n(.•ө•.) すごい水さばきｶﾞｰ！！",
		"をクリア！\n(.•ө•.) すごい水さばきﾋﾟﾖ！！",
		"をクリア！\n(.•ө•.) ながれるようなブロックさばきガー！",
		"をクリア！\n(.•ө•.) ながれるようなブロックさばきピヨ！",
		"をクリア！\n(.•ө•.) ながれるようなブロックさばきｶﾞｰ！",
		"をクリア！\n(.•ө•.) ながれるようなブロックさばきﾋﾟﾖ！",
		"をクリア！\n(.•ө•.) おみごとガー！",
		"をクリア！\n(.•ө•.) おみごとピヨ！",
		"をクリア！\n(.•ө•.) おみごとｶﾞｰ！",
		"をクリア！\n(.•ө•.) おみごとﾋﾟﾖ！",
		"をクリア！\n(.•ө•.) さすガー！",
		"をクリア！\n(.•ө•.) さすｶﾞｰ！",
		"をクリア！\n(.•ө•.) さすガァ！",
		"をクリア！\n(.•ө•.) さすｶﾞｧ！",
		"をクリア！\n(.•ө•.) おぼれるかとおもったガー！",
		"をクリア！\n(.•ө•.) おぼれるかとおもったピヨ！",
		"をクリア！\n(.•ө•.) おぼれるかとおもったｶﾞｰ！",
		"をクリア！\n(.•ө•.) おぼれるかとおもったﾋﾟﾖ！",
		"をクリア！\n(.•ө•.) なみによったガー！",
		"をクリア！\n(.•ө•.) なみによったピヨ！",
		"をクリア！\n(.•ө•.) なみによったｶﾞｰ！",
		"をクリア！\n(.•ө•.) なみによったﾋﾟﾖ！",
		"をクリア！\n(.•ө•.) やったガー！",
		"をクリア！\n(.•ө•.) やったピヨ！",
		"をクリア！\n(.•ө•.) やったｶﾞｰ！",
		"をクリア！\n(.•ө•.) やったﾋﾟﾖ！"
	};

	/// <summary>
	/// Suffixes put after the level name in the share text for any state other than CLEARED.
	/// </summary>
	private string[] additionalMesDead ={
		"でつまってる！誰か助けて！！",
		"がわからない…",
		"をクリアできない！これわかる人いるのかな？",
		"が激ムズ！こんなんわかるわけない！！",
		"でつまったｗ　でも、水の流れに癒される♡",
		"が…悩むより癒されるアプリｗ",
		"でアヒルが！！ｗアヒルちゃんかわいい！",
		"はむずいけど、指先が濡れたのかと錯覚するリアルな水！",
		"がわからないけど、水の音で癒される…",
		"でリトライ。癒やし系パズルゲームだね！！",
		"を見て思った、こんなリアルな水見たこと無い！",
		"でアヒルが！！\n(.•ө•.) もっとやさしくあつかってほしいガー！！",
		"でアヒルが！！\n(.•ө•.) もっとやさしくあつかってほしいピヨ！！",
		"でアヒルが！！\n(.•ө•.) もっとやさしくあつかってほしいｶﾞｰ！！",
		"でアヒルが！！\n(.•ө•.) もっとやさしくあつかってほしいﾋﾟﾖ！！",
		"でリトライ。\n(.•ө•.) アヒルあつかいがあらいガー！！",
		"でリトライ。\n(.•ө•.) アヒルあつかいがあらいピヨ！！",
		"でリトライ。\n(.•ө•.) アヒルあつかいがあらいｶﾞｰ！！",
		"でリトライ。\n(.•ө•.) アヒルあつかいがあらいﾋﾟﾖ！！",
		"でリトライ。\n(.•ө•.) あぁぁぁぁ、アヒルガ〜〜〜ぁぁ！！",
		"でリトライ。\n(.•ө•.) あぁぁぁぁ、アヒルｶ〜〜〜〜ぁぁ！！",
		"でアヒルが！！\n(.•ө•.) しんだガー！！",
		"でアヒルが！！\n(.•ө•.) しんだガァ！！",
		"でアヒルが！！\n(.•ө•.) しんだピヨ！！",
		"でアヒルが！！\n(.•ө•.) しんだｶﾞｰ！！",
		"でアヒルが！！\n(.•ө•.) しんだｶﾞｧ！！",
		"でアヒルが！！\n(.•ө•.) しんだﾋﾟﾖ！！",
		"でアヒルが！！\n(.•ө•.) さよならガァ…",
		"でアヒルが！！\n(.•ө•.) さよならピヨ…",
		"でアヒルが！！\n(.•ө•.) さよならｶﾞｧ…",
		"でアヒルが！！\n(.•ө•.) さよならﾋﾟﾖ…",
		"でリトライ！！\n(.•ө•.) もうだめガァ…",
		"でリトライ！！\n(.•ө•.) もうだめピヨ…",
		"でリトライ！！\n(.•ө•.) もうだめｶﾞｧ…",
		"でリトライ！！\n(.•ө•.) もうだめﾋﾟﾖ…",
		"がわからないガァ…(.•ө•.)",
		"がわからないピヨ…(.•ө•.)",
		"がわからないｶﾞｧ…(.•ө•.)",
		"がわからないﾋﾟﾖ…(.•ө•.)",
		"でつまってるガー！だれかたすけてガー！！(.•ө•.)",
		"でつまってるピヨ！だれかたすけてガー！！(.•ө•.)",
		"でつまってるガー！だれかたすけてピヨ！！(.•ө•.)",
		"でつまってるピヨ！だれかたすけてピヨ！！(.•ө•.)",
		"でつまってるｶﾞｰ！だれかたすけてｶﾞｰ！！(.•ө•.)",
		"でつまってるﾋﾟﾖ！だれかたすけてｶﾞｰ！！(.•ө•.)",
		"でつまってるｶﾞｰ！だれかたすけてﾋﾟﾖ！！(.•ө•.)",
		"でつまってるﾋﾟﾖ！だれかたすけてﾋﾟﾖ！！(.•ө•.)",
		"でアヒルが！！\n(.•ө•.) さよならジュピガァ…",
		"でアヒルが！！\n(.•ө•.) さよならｼﾞｭﾋﾟｶﾞｧ…",
		"でリトライ。\n(.•ө•.) あぁぁ、アヒルちゃぁぁぁ〜〜〜ん！！"
	};

}
