/*
 * Title-screen version of the emitter switch, with a one-shot debug mode. If the save data's
 * Android test flag is set, Start shows the debug text, stops the drop emitter, removes both rain
 * components and clears the flag, so the next run takes the normal path. Otherwise it applies the
 * same check by API level and model allow-list: on API 22 or lower, unlisted models lose both
 * emitters.
 */
using UnityEngine;

public class LiquidumManagerTitle : MonoBehaviour {
        
    // インスペクタ参照
    public GameObject luquidum; //! 親オブジェクト、これをスクリプトのベースにする水滴のコンポーネント
    public GameObject saveData; //! GameObject:セーブデータ参照
    public GameObject debugText;//! デバッグテキスト

    public RainEffect rain;
    public RainEffect rain2;

    // Use this for initialization
    void Start() {

        // 特定の機種、OSバージョンから対象を外すように処理する
        AndroidJavaClass version = new AndroidJavaClass("android.os.Build$VERSION");
        int SDK_INT = version.GetStatic<int>("SDK_INT");
        version.Dispose();

        // This branch switches off only Emit and leaves TrailEmit as it was.
        if(saveData.GetComponent<SaveDataManager>().isAndroidTest) {
            debugText.SetActive(true);
            luquidum.GetComponent<Liquidum>().Emit = false;
            Destroy(rain);
            Destroy(rain2);
            saveData.GetComponent<SaveDataManager>().setAndroidTest(false);       
        } else {
            if(SDK_INT <= 22) {
                // A match on any listed model skips the body, so that device keeps the effect. On
                // an unlisted model at API 21, for example, both Emit and TrailEmit become false.
                if( !(SystemInfo.deviceModel.Equals("LGE Nexus 5") ||
                      SystemInfo.deviceModel.Equals("motorola Nexus 6") ||
                      SystemInfo.deviceModel.Equals("asus Nexus 7") ||
                  SystemInfo.deviceModel.Equals("htc Nexus 9") ||
                  SystemInfo.deviceModel.Equals("asus K007") ||
                   (SystemInfo.deviceModel.Equals("asus ASUS_Z00ED") ||
                    SystemInfo.deviceModel.Equals("asus ASUS_Z00AD") ||
                    SystemInfo.deviceModel.Equals("samsung SC-04E") ||
                    SystemInfo.deviceModel.Equals("samsung SC-05G") ||
                    SystemInfo.deviceModel.Equals("samsung SCL23") ||
                    SystemInfo.deviceModel.Equals("samsung SM-N910U") ||
                    SystemInfo.deviceModel.Equals("LGE LGL24") ||
                    SystemInfo.deviceModel.Equals("LGE LGL22") ||
                    SystemInfo.deviceModel.Equals("SHARP SHV31") ||
                    SystemInfo.deviceModel.Equals("SHARP 305SH") ||
                    SystemInfo.deviceModel.Equals("SHARP SH-04F") ||
                    SystemInfo.deviceModel.Equals("Sony SO-01F") ||
                    SystemInfo.deviceModel.Equals("Sony SO-02G") ||
                    SystemInfo.deviceModel.Equals("Sony SO-02E") ||
                    SystemInfo.deviceModel.Equals("Sony SO-02F") ||
                    SystemInfo.deviceModel.Equals("Sony SO-03F") ||
                    SystemInfo.deviceModel.Equals("Sony D2403") ||
                    SystemInfo.deviceModel.Equals("Sony SOL23") ||
                    SystemInfo.deviceModel.Equals("Sony SOL24") ||
                    SystemInfo.deviceModel.Equals("Sony SOL25") ||
                    SystemInfo.deviceModel.Equals("Sony 401SO") ||
                    SystemInfo.deviceModel.Equals("Sony SGP611") ||
                    SystemInfo.deviceModel.Equals("Sony SGP712") ||
                    SystemInfo.deviceModel.Equals("Sony C6833") ||
                    SystemInfo.deviceModel.Equals("FUJITSU F-02G") ||
                    SystemInfo.deviceModel.Equals("Amazon KFSAWI")))) 
                    {
                    luquidum.GetComponent<Liquidum>().Emit = false;
                    luquidum.GetComponent<Liquidum>().TrailEmit = false;
                }
            }
        }
    }

    // Update is called once per frame
    void Update() {

    }

    //! 関数名StopRainEffect：水滴のエミッタを止め、雨のエフェクトを削除
    public void StopRainEffect() {
        luquidum.GetComponent<Liquidum>().Emit = false;
        luquidum.GetComponent<Liquidum>().TrailEmit = false;
        // These calls remove only the RainEffect components; their GameObjects stay in the scene.
        Destroy(rain);
        Destroy(rain2);
    }
}
