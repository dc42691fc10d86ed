/*
 * Runs a scripted tutorial: a movie plays in bursts and pauses four times while a help line is
 * shown, then a white cover fades in and level select loads. Start hides two ad slots, adds one to
 * the saved play count and schedules playHowTo at 0.1 s and the music at 0.5 s. playHowTo queues
 * every later step at once through Invoke and iTween delays, so the timeline is fixed once it
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;
using MadLevelManager;

public class HowToPlayScript : MonoBehaviour {

    //インスペクタ入力
    public GameObject saveData;
    public GameObject BGMSpeaker;
    public GameObject helpMess;
    public MediaPlayerCtrl scrMedia;    //ムービープレイヤー
    public GameObject white;            //転換用白フェードエフェクト
    public GameObject logo;             //ロゴ
    public AudioClip waterSE;
    public AudioClip bathWaterDropSE;

    // 変数
    private GameObject soundController;
    private string fileName;
    private GameObject adfurikun;

    // Use this for initialization
    void Start() {

        // サウンドコントローラー
        soundController = GameObject.Find("SoundController");

        // アドフリくん広告格納
        adfurikun = GameObject.Find("AdfurikunUtility");
        if (adfurikun != null) {
            adfurikun.GetComponent<AdfurikunUtility>().hideCustomSizeAd(0);
        }
        if (adfurikun != null) {
            adfurikun.GetComponent<AdfurikunUtility>().hideCustomSizeAd(1);
        }

        // ゲームスタート回数＋１
        saveData.GetComponent<SaveDataManager>().incNumOfAllPlay();

        // Invoke finds methods by their name string, so renaming a scheduled method breaks its
        // step without a compile error.
        Invoke("playHowTo", 0.1f);
        Invoke("StartSound", 0.5f);
    }

    // Update is called once per frame
    void Update() {

    }

    //コマンド実行
    void playHowTo() {
        // invTimes is a running offset in seconds from this call, so changing one gap shifts every
        // later step.
        float tutIntervalSec = 5.0f;
        float invTimes = 0.5f;

        //ムービー停止
        moviePause();

        //ロゴ消す
        iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "delay", invTimes, "time", 1f, "onupdate", "coverFade", "easetype", iTween.EaseType.linear));
        // The cover fades out from 0.5 to 1.5 s and the logo from 4.5 to 5.5 s; the movie resumes
        // at 6.5 s.
        invTimes = invTimes + 4;
        iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "delay", invTimes, "time", 1f, "onupdate", "logoFade", "easetype", iTween.EaseType.linear));
        invTimes = invTimes + 2;

        //一時停止解除
        Invoke("moviePlay", invTimes);
        // Message pauses fall at 12.5, 20.5, 30.5 and 38.5 s, and each is resumed 5 s later. The
        // last pause is at 49.5 s, the cover fades back in from 50.5 to 51.5 s, and level select
        // loads at 52.5 s.
        invTimes = invTimes + 6.0f;
        Invoke("displayMess1", invTimes);
        Invoke("moviePause", invTimes);
        invTimes = invTimes + tutIntervalSec;
        Invoke("moviePlay", invTimes);
        invTimes = invTimes + 3.0f;
        Invoke("displayMess2", invTimes);
        Invoke("moviePause", invTimes);
        invTimes = invTimes + tutIntervalSec;
        Invoke("moviePlay", invTimes);
        invTimes = invTimes + 5.0f;
        Invoke("displayMess3", invTimes);
        Invoke("moviePause", invTimes);
        invTimes = invTimes + tutIntervalSec;
        Invoke("moviePlay", invTimes);
        invTimes = invTimes + 3.0f;
        Invoke("displayMess4", invTimes);
        Invoke("moviePause", invTimes);
        invTimes = invTimes + tutIntervalSec;
        Invoke("moviePlay", invTimes);
        invTimes = invTimes + 6.0f;
        Invoke("moviePause", invTimes);

        invTimes = invTimes + 1.0f;
        //デモ終わり-1.0:1.0sでページ遷移
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "delay", invTimes, "time", 1f, "onupdate", "coverFade", "easetype", iTween.EaseType.linear));
        invTimes = invTimes + 2;
        Invoke("exitToLevelSelect", invTimes);
    }

    //! 関数名moviePause：ムービープレイヤー一時停止
    void moviePause() {
        scrMedia.Pause();
    }
    //! 関数名moviePlay：ムービープレイヤー再生
    void moviePlay() {
        // Clearing the text on each resume keeps every message visible only while the movie is
        // paused.
        helpMess.GetComponent<Text>().text = " ";
        scrMedia.Play();
    }
    //! 関数名displayMess1：テキストを表示
    void displayMess1() {
        helpMess.GetComponent<Text>().text = "オレンジのオブジェクトは動かすことが出来ます。";
    }
    //! 関数名displayMess2：テキストを表示
    void displayMess2() {
        helpMess.GetComponent<Text>().text = "親アヒルでシャボンの中のヒナを助けましょう。";
    }
    //! 関数名displayMess3：テキストを表示
    void displayMess3() {
        helpMess.GetComponent<Text>().text = "水の流れにのせて親アヒルを「GOAL」まで運びましょう。";
    }
    //! 関数名displayMess4：テキストを表示
    void displayMess4() {
        helpMess.GetComponent<Text>().text = "「GOAL」のエリアに3秒間入っているとクリアーです。";
    }
    //! 関数名exitToLevelSelect：レベルセレクトに戻る
    void exitToLevelSelect() {
        MadLevel.LoadLevelByName("Level Select");
    }

    //! 関数名coverFade：白フィルムかぶせ
    void coverFade(float val) {
        // iTween calls this by name with the tweened value; alpha 1 covers the scene in white and
        // alpha 0 reveals it.
        white.GetComponent<Image>().color = new Color(1, 1, 1, val);
    }
    //! 関数名logoFade：ロゴ消し
    void logoFade(float val) {
        logo.GetComponent<Image>().color = new Color(1, 1, 1, val);
    }

    void StartSound() {
        BGMSpeaker.GetComponent<BGMSpeakerScript>().playBGM(BGMSpeakerScript.BGM_NAME.BGM_GAME);

        soundController.GetComponent<SoundController>().playSE(waterSE, 0.08f);
        // 割れたシャボン鳴らす
        soundController.GetComponent<SoundController>().playSE(bathWaterDropSE);
    }
}
