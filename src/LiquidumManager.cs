/*
 * Turns off the water-drop emitters on some devices and gives a way to stop the rain effects
 * later. Start reads the Android API level. On level 22 or lower, a device model outside the
 * listed set has both emitters disabled, while higher API levels keep the effect. StopRainEffect
 * disables the emitters and removes both rain components.
 */
using UnityEngine;

public class LiquidumManager : MonoBehaviour {

    public GameObject luquidum;
    public RainEffect rain;
    public RainEffect rain2;

    // Use this for initialization
    void Start() {

        // 特定の機種、OSバージョンから対象を外すように処理する
        AndroidJavaClass version = new AndroidJavaClass("android.os.Build$VERSION");
        // SDK_INT is read from the Java class android.os.Build.VERSION, and Dispose frees the
        // Java-side reference right after this single read.
        int SDK_INT = version.GetStatic<int>("SDK_INT");
        version.Dispose();
        if(SDK_INT <= 22) {
            // The list works as an allow-list: because of the negation, a matching model keeps its
            // emitters on. For example, API 22 on a listed model leaves Emit untouched, while API
            // 22 on an unlisted model turns off Emit and TrailEmit. The nested parentheses do not
            // change the result, since every test is joined by ||.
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

    // Update is called once per frame
    void Update() {

    }

    //! 関数名StopRainEffect：水滴のエミッタを止め、雨のエフェクトを削除
    public void StopRainEffect() {
        luquidum.GetComponent<Liquidum>().Emit = false;
        luquidum.GetComponent<Liquidum>().TrailEmit = false;
        // Destroy on a RainEffect removes only that component, not the GameObject it sits on.
        Destroy(rain);
        Destroy(rain2);
   }
}
