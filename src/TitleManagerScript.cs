/*
 * Runs the title screen. On start it randomly keeps or removes decorative physics objects and
 * schedules voice clips and background music. Its buttons cover play, the shop window, mail,
 * sharing and a store page. Play fades to white and, two seconds later, loads a tutorial or
 * level-select scene depending on the saved play count. UrawazaOn, called from outside, enables
 * stroke recognition for up to 15 seconds; a recognised gesture ends it and grants a shop item.
 */
using MadLevelManager;
using System.Linq;
using UnityEngine;

public class TitleManagerScript : MonoBehaviour {

	public GameObject whiteOutPrefab;
	public GameObject canvas;
	public GameObject saveData;
    public GameObject logo;
	public GameObject multiStriokeRecognizer;
    public GameObject duck1;
	public GameObject duck2;
	public GameObject duck3;
	public GameObject sub;
	public GameObject boat;
	public GameObject football;

	public GameObject shopWindow;
	public GameObject backFade;

	public GameObject BGMSpeaker;

	public AudioClip titleVoice1;
	public AudioClip titleVoice2;
	public AudioClip titleVoice3;
	public AudioClip startSE;
	public AudioClip buttonSE;
	public AudioClip buttonSE2;

	private GameObject whiteOut;

	private GameObject soundController;
    private GameObject adfurikun;

	public GameObject debugText;

	private LPManager lpman;

	/// <summary>
	/// When the TGS_VER flag is set, every load of this scene wipes all PlayerPrefs and the level
	/// profile, so progress never carries over between visits.
	/// </summary>
	void Awake()
	{
		if (SaveDataManager.TGS_VER) {
			PlayerPrefs.DeleteAll ();
			MadLevelProfile.Reset ();
		}
	}

	void Start()
	{
		debugText.GetComponent<UnityEngine.UI.Text>().text = "deviceModel [" + SystemInfo.deviceModel + "]";

		soundController = GameObject.Find ("SoundController");
        adfurikun = GameObject.Find("AdfurikunUtility");

        // showCustomSizeAd(0) and hideCustomSizeAd(1) run only when the ad object exists in the
        // scene; PushPLayButton shows ad 1 again.
        if (adfurikun != null)
        {
            adfurikun.GetComponent<AdfurikunUtility>().showCustomSizeAd(0);
        }
        if (adfurikun != null)
        {
            adfurikun.GetComponent<AdfurikunUtility>().hideCustomSizeAd(1);
        }
        
        // Hides the shop window and its backdrop half a second in, the same delay PushCloseButton
        // uses.
        Invoke("shopWindowFalse",0.5f);

		lpman = FindObjectOfType<LPManager>();

		// Random.Range on ints excludes the upper bound, so _num is 0..100 (101 values); the
		// football survives only for 0, 1 or 2, about 3 starts in 101.
		int _num = Random.Range (0, 101);
		if (_num > 2) {
			LPFixtureCircle _football_fcircle = football.GetComponent<LPFixtureCircle>();
			_football_fcircle.Delete();
			football.SetActive (false);
		}
			
		// Each later draw uses the same scheme: sub is kept 11/101, boat 21/101, duck3 and duck2
		// 31/101 each, duck1 71/101. A removed object has its fixture components deleted before it
		// is deactivated.
		_num = Random.Range (0, 101);
		if (_num > 10) {
			LPFixturePoly _sub_fp = sub.GetComponent<LPFixturePoly>();
			_sub_fp.Delete();
			LPFixtureCircle _sub_fcircle = sub.GetComponent<LPFixtureCircle>();
			_sub_fcircle.Delete();
			sub.SetActive (false);
		}

		_num = Random.Range (0, 101);
		if (_num > 20) {
			LPFixturePoly _boat_fp = boat.GetComponent<LPFixturePoly>();
			_boat_fp.Delete();
			LPFixtureCircle _boat_fcircle = boat.GetComponent<LPFixtureCircle>();
			_boat_fcircle.Delete();
			boat.SetActive (false);
		}

		_num = Random.Range (0, 101);
		if (_num > 30) {
			LPFixturePoly _duck3_fp = duck3.GetComponent<LPFixturePoly>();
			_duck3_fp.Delete();
			LPFixtureCircle _duck3_fcircle = duck3.GetComponent<LPFixtureCircle>();
			_duck3_fcircle.Delete();
			duck3.SetActive (false);
		}
		_num = Random.Range (0, 101);
		if (_num > 30) {
			LPFixturePoly _duck2_fp = duck2.GetComponent<LPFixturePoly>();
			_duck2_fp.Delete();
			LPFixtureCircle _duck2_fcircle = duck2.GetComponent<LPFixtureCircle>();
			_duck2_fcircle.Delete();
			duck2.SetActive (false);
		}
		_num = Random.Range (0, 101);
		if (_num > 70) {
			LPFixturePoly _duck1_fp = duck1.GetComponent<LPFixturePoly> ();
			_duck1_fp.Delete ();
			LPFixtureCircle _duck1_fcircle = duck1.GetComponent<LPFixtureCircle> ();
			_duck1_fcircle.Delete ();
			duck1.SetActive (false);
		}

		// Three voice clips at 1.0, 2.5 and 3.7 s, then title music at 5.5 s, all timed from
		// Start.
		Invoke("PlayTitleVoice1", 1.0f);
		Invoke("PlayTitleVoice2", 2.5f);
		Invoke("PlayTitleVoice3", 3.7f);
		Invoke("PlayTitleBGM", 5.5f);

	}


	void Update()
	{
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {
			if (shopWindow.activeSelf) {
				PushCloseButton ();
			} else {
				Application.Quit ();
			}
		}
	}

	/// <summary>
	/// Removing the handler here stops the static event from calling into this destroyed object;
	/// removing one that was never added does nothing.
	/// </summary>
	void OnDestroy() {
		MultiStrokeBehaviour.OnRecognition -= this.OnMultiStrokeRecognition;
	}

	void PlayTitleVoice1()
	{
		soundController.GetComponent<SoundController>().playSE (titleVoice1);
	}

	void PlayTitleVoice2()
	{
		soundController.GetComponent<SoundController>().playSE (titleVoice2);
	}

	void PlayTitleVoice3()
	{
		soundController.GetComponent<SoundController>().playSE (titleVoice3);
	}

	void PlayTitleBGM()
	{
		BGMSpeaker.GetComponent<BGMSpeakerScript> ().playBGM (BGMSpeakerScript.BGM_NAME.BGM_TITLE);
	}


	/// <summary>
	/// Timeline from the press: the white-out appears at once and is destroyed after 5 s, the
	/// canvas is hidden at 0.5 s, and the next scene loads at 2 s.
	/// </summary>
	public void PushPLayButton ()
	{
		soundController.GetComponent<SoundController>().playSE (startSE);
        if (adfurikun != null)
        {
            adfurikun.GetComponent<AdfurikunUtility>().showCustomSizeAd(1);
        }
        Invoke ("CanvasFalse", 0.5f);
		DoWhiteOut();
		Invoke("LoadLevelSelectScreen", 2.0f);

		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit ("PushPlayButton");
		}
	}

	void CanvasFalse(){
		canvas.SetActive (false);
	}

	void DoWhiteOut()
	{
		GameObject _whiteOut = Instantiate(whiteOutPrefab);
		_whiteOut.SetActive(true);
		Destroy(_whiteOut, 5.0f);
	}

	/// <summary>
	/// A save with zero plays goes to the tutorial scene, any other count to level select. If that
	/// name is missing from the active configuration, the lowest-ordered level of type Other in the
	/// current group loads instead, and an error is logged when none exists.
	/// </summary>
	void LoadLevelSelectScreen()
	{    
		string _select_stage_name;
        if ( saveData.GetComponent<SaveDataManager> ().numOfAllPlay == 0 ) 
		{
			_select_stage_name = "How To Play";
		}else{
			_select_stage_name = "Level Select";
		}

		if (MadLevel.activeConfiguration.FindLevelByName (_select_stage_name) != null) {
			MadLevel.LoadLevelByName (_select_stage_name);
		} else {
			string groupName = MadLevel.currentGroupName;
			MadLevelConfiguration.Group group = MadLevel.activeConfiguration.FindGroupByName(groupName);
			IOrderedEnumerable<MadLevelConfiguration.Level> levels = MadLevelManager.MadLevel.activeConfiguration.levels
				.Where(level => level.groupId == group.id &&
					level.type == MadLevel.Type.Other)
				.OrderBy(level => level.order);
			MadLevelConfiguration.Level firstLevel = levels.FirstOrDefault();
			if (firstLevel != null) {
				MadLevel.LoadLevelByName (firstLevel.name);
			} else {
				Debug.LogError("Cannot found level to get back to :-(");
			}
		}
	}

	public void PushCaldaviaButton ()
	{
		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit ("CaldaviaPage");
		}
		soundController.GetComponent<SoundController>().playSE (buttonSE);
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Caldavia");
	}

	/// <summary>
	/// Grows the shop window to scale 0.4 and fades the backdrop alpha from 0 to 0.6, both over 0.4
	/// s; ShowBackFade receives each tweened value.
	/// </summary>
	public void PushPrizeButton ()
	{
		soundController.GetComponent<SoundController>().playSE (buttonSE);
		shopWindow.SetActive (true);
		backFade.SetActive (true);
		iTween.ScaleTo( shopWindow, iTween.Hash( "scale", new Vector3(0.4f, 0.4f,1f), "time", 0.4f, "easetype", iTween.EaseType.easeOutBack ) );
		iTween.ValueTo( gameObject, iTween.Hash( "from", 0f, "to", 0.6f, "time", 0.4f, "onupdate", "ShowBackFade", "easetype", iTween.EaseType.easeInOutSine ) );
		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit ("ShopWindow");
		}
	}

	/// <summary>
	/// Reverses the opening tweens to scale 0 and alpha 0; the 0.5 s delay lets the 0.4 s tweens
	/// finish before both objects are deactivated.
	/// </summary>
	public void PushCloseButton ()
	{
		soundController.GetComponent<SoundController>().playSE (buttonSE2);
		iTween.ScaleTo( shopWindow, iTween.Hash( "scale", new Vector3(0f, 0f,1f), "time", 0.4f, "easetype", iTween.EaseType.easeInQuad ) );
		iTween.ValueTo( gameObject, iTween.Hash( "from", 0.6f, "to", 0.0f, "time", 0.4f, "onupdate", "ShowBackFade", "easetype", iTween.EaseType.easeInOutSine ) );
		Invoke ("shopWindowFalse", 0.5f);
	}

	void shopWindowFalse(){
		shopWindow.SetActive (false);
		backFade.SetActive (false);
	}

	/// <summary>
	/// Paints the backdrop black at alpha val, which the tweens keep between 0 and 0.6.
	/// </summary>
	void ShowBackFade( float val ) {
		backFade.GetComponent<UnityEngine.UI.Image>().color = new Color( 0, 0, 0, val );
	}

	/// <summary>
	/// Gesture mode is switched off before granting, so one activation yields at most one item;
	/// unsubscribing inside the event does not stop the current call, since a delegate's invocation
	/// list is fixed when it is raised. Unlisted names grant nothing.
	/// </summary>
	void OnMultiStrokeRecognition (GestureRecognizer.Result r)
	{
		Debug.Log ("Multi stroke is " + r.Name + " and scored:" + r.Score);

		UrawazaOff ();

		if (r.Name == "GUEST_A") {
			shopWindow.GetComponent<ShopWindowScript>().GetItem(15);
		} else if (r.Name == "GUEST_B") {
			shopWindow.GetComponent<ShopWindowScript>().GetItem(17);
		}else if (r.Name == "GUEST_C") {
			shopWindow.GetComponent<ShopWindowScript>().GetItem(19);
		}else if (r.Name == "GUEST_D") {
			shopWindow.GetComponent<ShopWindowScript>().GetItem(21);
		}else if (r.Name == "HAZURE") {
			shopWindow.GetComponent<ShopWindowScript>().GetItem(12);
		}else if (r.Name == "GACHA") {
			shopWindow.GetComponent<ShopWindowScript>().GetItem(13);
		}

	}

	public void UrawazaOn(){
        logo.SetActive(false);
        multiStriokeRecognizer.GetComponent<MultiStrokeBehaviour> ().isEnabled = true;
		MultiStrokeBehaviour.OnRecognition += this.OnMultiStrokeRecognition;

		// The gesture mode ends by itself 15 s after its latest activation if nothing is
		// recognised; an earlier activation's timer is dropped.
		CancelInvoke("UrawazaOff");
		Invoke("UrawazaOff", 15.0f);

	}


	/// <summary>
	/// Ends gesture mode, from the 15 s timer or from a recognition, restoring the logo and
	/// detaching the handler.
	/// </summary>
	public void UrawazaOff(){
        logo.SetActive(true);
		multiStriokeRecognizer.GetComponent<MultiStrokeBehaviour> ().isEnabled = false;
		MultiStrokeBehaviour.OnRecognition -= this.OnMultiStrokeRecognition;
	}

	/// <summary>
	/// Sets the Android test flag in the save data, then reloads the current scene so Awake and
	/// Start run again with it.
	/// </summary>
	public void AndroidTestOn(){

		saveData.GetComponent<SaveDataManager> ().setAndroidTest (true);
        MadLevel.ReloadCurrent();

	}

	/// <summary>
	/// Builds a mailto link whose body ends with the OS and device model; subject and body are
	/// percent-encoded so the Japanese text and line breaks survive in the URL.
	/// </summary>
	public void PushMailButton ()
	{
		soundController.GetComponent<SoundController>().playSE (buttonSE);
		string to = "support@aqua-puzzle.example";
		string subject = "お水のパズル a[Q]ua ユーザーサポート 問い合わせ";
		string body = "問い合わせ内容をご入力ください。\n\n\n--------\n"+SystemInfo.operatingSystem+"\n";
		body += SystemInfo.deviceModel;
		body = System.Uri.EscapeDataString (body);
		subject = System.Uri.EscapeDataString (subject);

		Application.OpenURL("mailto:" + to + "?subject=" + subject + "&body=" + body);
		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit ("PushMailButton");
		}
	}

	private string twit;
	/// <summary>
	/// Seven alternative messages; PushPresentButton picks one at random for each share, the int
	/// Range keeping the index within 0..6.
	/// </summary>
	private string[] additionalMesPresent = {"このアプリかわいくてオススメだよ！", "このアプリ水の動きがリアルで凄い！！", "このアプリ水の音で癒されるよ。オススメ！", "このアプリ、オススメ！", "このアプリおもしろいよ！", "ダウンロードしてみ、面白いから！", "ダウンロードしてみ、おどろくよ！"};

	public void PushPresentButton ()
	{
		twit = "◆";
		twit = twit + "お水のパズル a[Q]ua (アキュア) ＜ー" + additionalMesPresent[Random.Range(0, additionalMesPresent.Length)] + " \n\nダウンロード: http://aqua-puzzle.example/aQua　\n\n#Puzzle_aQua  \nhttp://twitter.com/Caldavia/status/659629374258348036/video/1";
		SocialConnector.SocialConnector.Share (twit, string.Empty, null);

		if (Analytics.gua != null) {
			Analytics.gua.sendAppScreenHit ("PushPresentButton");
		}
	}
}
