/*
 * Holds the player's coin total, selected character, owned characters, play and clear counts and
 * three flags. Awake loads these from PlayerPrefs, and each setter writes every field back through
 * saveGameData. Awake also turns VSync off so the 60 FPS target takes effect. Coins stay within
 * 0..9999, and character 0 is always owned once Awake has run. Coin, play and clear milestones go
 * to Analytics.gua when it is not null.
 */
using UnityEngine;

public class SaveDataManager : MonoBehaviour {
    public static bool TGS_VER = false;
    public static int NUM_OF_CHAR = 24;

	public int numOfCoin;
	public int currentDucky;
	/// <summary>
	/// Sized from NUM_OF_CHAR when the field is initialized, before Awake fills it.
	/// </summary>
	private bool[] isHaveChar = new bool[NUM_OF_CHAR];

	public int numOfAllPlay;
	public int numOfAllClear;
	public bool isRaviewd;
	public bool isAndroidTest;
    public bool isInterADShown;

	// Use this for initialization

	void Awake(){
		// VSyncを無効にする（targetFrameRateを効かせるため）
		QualitySettings.vSyncCount = 0; 
		// 描画スピードを60FPSに設定する。つまりは、フレームレートを60まで描画する、のに伴い、60を指定しているが、やろうと思えば120もできるのである
		Application.targetFrameRate = 60;

		// A stored value of -1 is treated the same as a missing key, so both give 0.
		if(PlayerPrefs.GetInt("NUMOFCOIN", -1) == -1){
			numOfCoin = 0;
		}else{
			numOfCoin = PlayerPrefs.GetInt("NUMOFCOIN");
		}

		if(PlayerPrefs.GetInt("CURRENTDUCKY", -1) == -1){
			currentDucky = 0;
		}else{
			currentDucky = PlayerPrefs.GetInt("CURRENTDUCKY");
		}

		if(PlayerPrefs.GetInt("NUMOFALLPLAY",-1) == -1){
			numOfAllPlay = 0;
		}else{
			numOfAllPlay = PlayerPrefs.GetInt("NUMOFALLPLAY");
		}

		if(PlayerPrefs.GetInt("NUMOFALLCLEAR", -1) == -1){
			numOfAllClear = 0;
		}else{
			numOfAllClear = PlayerPrefs.GetInt("NUMOFALLCLEAR");
		}

		bool[] haveCharforSave = PlayerPrefsX.GetBoolArray("HAVECHAR",false,NUM_OF_CHAR);
        // A shorter stored array leaves the remaining slots false, and a longer one is cut to
        // NUM_OF_CHAR entries.
        for(int i = 0; i < NUM_OF_CHAR; i++){
			if(i < haveCharforSave.Length){
				isHaveChar[i] = haveCharforSave[i];
			}else{
				isHaveChar[i] = false;
			}
		}


		// The starting character stays owned even if the saved array says otherwise.
		isHaveChar[0] = true;

		if (PlayerPrefsX.GetBool ("ISREVIEWED", false) == false) {
			isRaviewd = false;
		} else {
			isRaviewd = PlayerPrefsX.GetBool ("ISREVIEWED");
		}

		if (PlayerPrefsX.GetBool ("ISANDROIDTEST", false) == false) {
			isAndroidTest = false;
		} else {
			isAndroidTest = PlayerPrefsX.GetBool ("ISANDROIDTEST");
		}

		if (PlayerPrefsX.GetBool ("ISINTERADSHOWN", false) == false) {
			isInterADShown = false;
		} else {
			isInterADShown = PlayerPrefsX.GetBool ("ISINTERADSHOWN");
		}

	}

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	/// <summary>
	/// charNo must lie in 0..NUM_OF_CHAR-1, otherwise the array index throws.
	/// </summary>
	public bool DoesHaveChar(int charNo){
		return isHaveChar [charNo];
	}


	public void addCoins(int val){
		numOfCoin += val;
		// Example: 9950 plus 100 is clamped to 9999, and 30 minus 50 gives 0.
		if (numOfCoin > 9999) {
			numOfCoin = 9999;
		}
		if (numOfCoin < 0) {
			numOfCoin = 0;
		}
		saveGameData();

		// The check runs after clamping, so reaching 0 is reported while 9999 never is.
		if (numOfCoin % 100 == 0) {
			if (Analytics.gua != null) {
				Analytics.gua.sendAppScreenHit ("HavingCoin : " + numOfCoin);
			}
		}
	}

	/// <summary>
	/// charNo is stored without checking its range or whether that character is owned.
	/// </summary>
	public void ChangeDuck(int charNo){
		currentDucky = charNo;
		saveGameData ();
	}

	public void GetDuck(int charNo){
		// An index outside 0..NUM_OF_CHAR-1 throws before anything is saved.
		isHaveChar [charNo] = true;
		saveGameData ();
	}

	public void incNumOfAllPlay(){
		numOfAllPlay += 1;
		saveGameData ();

		// Reports every tenth play below 100 (10, 20, ..., 90), then only every hundredth (100,
		// 200, ...).
		if (numOfAllPlay < 100) {
			if (numOfAllPlay % 10 == 0) {
				if (Analytics.gua != null) {
					Analytics.gua.sendAppScreenHit ("Number of All Play : " + numOfAllPlay);
				}
			}
		} else {
			if (numOfAllPlay % 100 == 0) {
				if (Analytics.gua != null) {
					Analytics.gua.sendAppScreenHit ("Number of All Play : " + numOfAllPlay);
				}
			}
		}
	}

	public void setReviewd(){
		isRaviewd = true;
		saveGameData ();
	}

	public void setAndroidTest(bool flag){
		isAndroidTest = flag;
		saveGameData ();
	}

    public void setInterADShown(bool flag){
        isInterADShown = flag;
        saveGameData();
    }

	public void incNumOfAllClear(){
		numOfAllClear += 1;
		saveGameData ();
		// Uses the same reporting cadence as incNumOfAllPlay.
		if (numOfAllClear < 100) {
			if(numOfAllClear % 10 == 0){
				if (Analytics.gua != null) {
					Analytics.gua.sendAppScreenHit ("Number of All Clear : " + numOfAllClear);
				}
			}
		} else {
			if(numOfAllClear % 100 == 0){
				if (Analytics.gua != null) {
					Analytics.gua.sendAppScreenHit ("Number of All Clear : " + numOfAllClear);
				}
			}
		}
	}

	public void saveGameData(){
		PlayerPrefs.SetInt ("NUMOFCOIN", numOfCoin);
		PlayerPrefs.SetInt ("CURRENTDUCKY",currentDucky);
		PlayerPrefs.SetInt ("NUMOFALLPLAY", numOfAllPlay);
		PlayerPrefs.SetInt ("NUMOFALLCLEAR", numOfAllClear);
		PlayerPrefsX.SetBoolArray ("HAVECHAR", isHaveChar);
		PlayerPrefsX.SetBool ("ISREVIEWED", isRaviewd);
		PlayerPrefsX.SetBool ("ISANDROIDTEST", isAndroidTest);
		PlayerPrefsX.SetBool ("ISINTERADSHOWN", isInterADShown);
	}


}
