/*
 * Drives the level-select screen: menu music, a review button, ad slots and delayed scene changes.
 * Start reads the save data's interstitial flag into a local copy and clears the stored one, so
 * Android's back key cancels that ad once before it acts as the home button. Starting a level or
 * going home plays a sound, spawns a white-out, hides the canvas shortly after and loads the next
 * scene 2 s later through Invoke.
 */
using UnityEngine;
using MadLevelManager;

public class LevelSerectManagerScript : MonoBehaviour {

    //インスペクタ入力
    public GameObject canvas;
    public GameObject reviewButton;
    public GameObject saveData;
    public GameObject whiteOutPrefab;
    public GameObject BGMSpeaker;
    public AudioClip buttonSE;
    public AudioClip startSE;

    // 変数
    MadLevelManager.MadLevelIcon currentIcon = null;
    GameObject soundController;
    private GameObject adfurikun;
    private bool isInterADShown;

    // Use this for initialization
    void Start() {
        soundController = GameObject.Find("SoundController");

        BGMSpeaker.GetComponent<BGMSpeakerScript>().playBGM(BGMSpeakerScript.BGM_NAME.BGM_MENU);

        //クリアしたステージ数、またレビューをしてるか
        if (saveData.GetComponent<SaveDataManager>().numOfAllClear >= 18 && !saveData.GetComponent<SaveDataManager>().isRaviewd) {
            reviewButton.SetActive(true);
        }

        // フルスクリーン広告中だったらレベルセレクト戻りで出力
        isInterADShown = saveData.GetComponent<SaveDataManager>().isInterADShown;
        saveData.GetComponent<SaveDataManager>().setInterADShown(false);

        // アドフリくん広告格納とヌル
        adfurikun = GameObject.Find("AdfurikunUtility");
        if (adfurikun != null) {
            adfurikun.GetComponent<AdfurikunUtility>().showCustomSizeAd(0);
        }
        if (adfurikun != null) {
            adfurikun.GetComponent<AdfurikunUtility>().hideCustomSizeAd(1);
        }
    }

    // Update is called once per frame
    void Update() {
        if (Application.platform == RuntimePlatform.Android) {
            //Escapeキー押下でホームボタン処理
            if (Input.GetKeyDown(KeyCode.Escape)) {
                // The first back press only cancels the interstitial and clears the local flag;
                // later presses go to PushHomeButton.
                if (isInterADShown) {
                    isInterADShown = false;
                    adfurikun.GetComponent<AdfurikunUtility>().cancelIntersAd();
                }else{
                    PushHomeButton();
                }
            }
        }
    }

    /// <summary>
    /// Each call spawns its own white-out copy and schedules that copy's destruction 5 s later.
    /// </summary>
    public void DoWhiteOut() {
        GameObject whiteOut = Instantiate(whiteOutPrefab);
        whiteOut.SetActive(true);
        Destroy(whiteOut, 5.0f);
    }


    //! 関数名OnLevelLoad：レベルセレクト ボタン押下直後実行
    void OnLevelLoad(MadLevelIcon icon) {
        soundController.GetComponent<SoundController>().playSE(startSE);
        // Invoke passes no arguments, so the icon is kept in a field for LevelLoad to read 2 s
        // later; another call before then replaces it.
        currentIcon = icon;
        DoWhiteOut();
        Invoke("LevelLoad", 2.0f);
        Invoke("HideCanvas", 0.5f);

    }
 
    //! 関数名LevelLoad：レベルセレクト ボタン実行2秒後実行(ダブルタップ対策)
    void LevelLoad() {
        // インタースティシャル広告
        if (adfurikun != null) {
            adfurikun.GetComponent<AdfurikunUtility>().showCustomSizeAd(1);
        }
            MadLevel.LoadLevelByName(currentIcon.level.name);
    }

    // ボタン処理 臨時
    public void PushHomeButton() {

        // インタースティシャル広告
        if (adfurikun != null) {
            adfurikun.GetComponent<AdfurikunUtility>().showCustomSizeAd(1);
        }
        soundController.GetComponent<SoundController>().playSE(buttonSE);
        Invoke("HideCanvas", 0.2f);
        DoWhiteOut();
        Invoke("TitleLoad", 2.0f);
    }

    //! 関数名HideCanvas：ホームボタンの予約処理
    void HideCanvas() {
        canvas.SetActive(false);
    }
    void TitleLoad() {
        MadLevel.LoadLevelByName("Title");
    }

    public void PushReviewButton() {

        // GoogleAnalyticsカスタム版でタグ送信
        if (Analytics.gua != null) {
            Analytics.gua.sendAppScreenHit("AppReview_LS");
        }

        // タップSE
        soundController.GetComponent<SoundController>().playSE(buttonSE);

        // レビューした記録(クリア数によるボタン表示条件)
        saveData.GetComponent<SaveDataManager>().setReviewd();

        //レーティングボタン消去
        reviewButton.SetActive(false);

        //レーティング開く
        Application.OpenURL("market://details?id=com.example.aqua");
    }
}
