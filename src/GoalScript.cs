/*
 * Times how long the duck stays inside this goal trigger and turns that time into game progress.
 * Entering records a UTC start time and sets goalState to 0. While the duck stays, each physics
 * step may advance goalState and send IN_GOAL1, IN_GOAL2, IN_GOAL3 and then CLEARED to the game
 * manager at 1, 2, 3 and 4 seconds. Update uses the same start time every frame to fill a
 * countdown circle drawn over the duck, and leaving resets the state to -1 unless the goal was
 * cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoalScript : MonoBehaviour {

    // インスペクタ入力
    [SerializeField] private GameObject goalFlash;  //ゴーリング中にヘルプメッセージを表示

    private GameObject gameManager;
    private GameObject ducky;
    private GameObject countCircleBase;     //カウントダウンを囲う丸ベース
    private GameObject countCircle;         //カウント丸、ステート毎に回転で最初の位置に戻してカウンターを制御
    /// <summary>
    /// UTC wall-clock time is used, so the elapsed time is not scaled by Time.timeScale.
    /// </summary>
    private System.DateTime goalDateTime;   //ゴール開始時刻

    private int goalState = -1;             //クリア可否状態ステップ用変数 ※ステート
                                            // 初期:-1  ゴール進入:0  1秒以上:1  2秒以上:2  3秒以上:3  脱出:-1　4秒以上:4(クリア)

    // Use this for initialization
    void Start() {
        // These lookups happen once, by scene path, so the handlers below assume the paths exist
        // when Start runs.
        gameManager = GameObject.Find("StageBase/GameManager");
        ducky = GameObject.Find("StageData/ducky");
        countCircleBase = GameObject.Find("StageBase/OffForEdit/Canvas/CountCircleBase");
        countCircle = GameObject.Find("StageBase/OffForEdit/Canvas/CountCircleBase/CountCircle");
    }

    // Update is called once per frame
    void Update() {

        // ゴール中のカウントダウン処理
        if (goalState != -1) {
            //カウントダウンベースをアヒルのポジションにセット
            Vector3 screenPos = Camera.main.WorldToScreenPoint(ducky.transform.position);
            // The screen-pixel point goes straight into the UI position, so the circle moves with
            // the duck every frame.
            countCircleBase.transform.position = screenPos;

            // DateTime取得-第三者基準時刻、TimeSpan時刻間の経過時間
            System.TimeSpan timeSpan = System.DateTime.UtcNow - goalDateTime;
            // TimeSpan.ToString gives "hh:mm:ss.fffffff" in every locale, so element [2] is the
            // seconds with the fraction, read with the invariant decimal point. For example,
            // 00:00:02.5 gives "02.5", and 2.5 / 4 fills the circle to 0.625.
            string[] elapsedTimeArry = timeSpan.ToString().Split(':'); //くそダサいけど、分と秒を取得
            countCircle.GetComponent<Image>().fillAmount = float.Parse(elapsedTimeArry[2], System.Globalization.CultureInfo.InvariantCulture) / 4;
        }
    }

    //! 指定したオブジェクトがトリガーに入った時
    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.name == "ducky") {  //ゴールにアヒルが入った時
            // After a clear, goalState stays 4, so re-entering the trigger never starts a second
            // countdown.
            if (goalState == -1) {  // 初回ゴール時にのみ行う

                // DateTime取得-第三者基準時刻、ゴール開始時間を取得
                goalDateTime = System.DateTime.UtcNow;

                goalState = 0;
                // GameManagerの水切りゲーム開始処理スクリプトを実行
                gameManager.GetComponent<GameManagerScript>().InGoal();

                //ヘルプメッセージ表示
                goalFlash.SetActive(true);

                countCircleBase.SetActive(true);
            }
        }
    }

    //! 指定したオブジェクトがトリガー内にいる間
    void OnTriggerStay2D(Collider2D other) {
        // The else-if chain checks from 4 s down and takes at most one step per call, and the
        // goalState guards send each notice only once. With goalState 0 and 2.3 s elapsed, the 2 s
        // test is the first to match and sets goalState to 2, so IN_GOAL1 is skipped.
        if (other.gameObject.name == "ducky") {  //ゴール内にアヒルがいる間
            // DateTime取得-第三者基準時刻
            System.TimeSpan timeOut = System.DateTime.UtcNow - goalDateTime;

            // 指定時刻を超えていたらクリアー
            if (timeOut >= System.TimeSpan.FromSeconds(4) && goalState < 4) {
                goalState = 4;
                gameManager.GetComponent<GameManagerScript>().ChangeGameState(GameManagerScript.GAME_STATE.CLEARED);
                countCircleBase.SetActive(false);
            } else if (timeOut >= System.TimeSpan.FromSeconds(3) && goalState < 3) {
                goalState = 3;
                gameManager.GetComponent<GameManagerScript>().ChangeGameState(GameManagerScript.GAME_STATE.IN_GOAL3);
            } else if (timeOut >= System.TimeSpan.FromSeconds(2) && goalState < 2) {
                goalState = 2;
                gameManager.GetComponent<GameManagerScript>().ChangeGameState(GameManagerScript.GAME_STATE.IN_GOAL2);
            } else if (timeOut >= System.TimeSpan.FromSeconds(1) && goalState < 1) {
                goalState = 1;
                gameManager.GetComponent<GameManagerScript>().ChangeGameState(GameManagerScript.GAME_STATE.IN_GOAL1);
            }

        }
    }

     //! 指定したオブジェクトがトリガーから出て行った時
    void OnTriggerExit2D(Collider2D other) {
        if (other.gameObject.name == "ducky") { //ゴールからアヒルが抜ける時
            // Any state below 4 drops to -1, which stops Update from drawing the circle; a kept 4
            // blocks a restart.
            if (goalState != 4){
                goalState = -1;
            }

            //ヘルプメッセージ表示 非表示
            goalFlash.SetActive(false);
            countCircleBase.SetActive(false);
        }
    }
}
