/*
 * Sends the scene back to the Splash level 45 seconds after it starts. It also offers two buttons
 * that each log an analytics hit when a tracker exists and then open a store page.
 */
using UnityEngine;

public class TimerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke("ReturnToSplash", 45.0f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void ReturnToSplash(){
        MadLevelManager.MadLevel.LoadLevelByName("Splash");
	}
	
	public void PushCaldaviaButton(){
        if (Analytics.gua != null)
        {
            Analytics.gua.sendAppScreenHit( "CaldaviaPage_CS" );
        }
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Caldavia");
	}
	
	public void PushReviewButton(){
        if (Analytics.gua != null)
        {
            Analytics.gua.sendAppScreenHit( "AppReview_CS" );
        }
		Application.OpenURL("market://details?id=com.caldavia.aQua");
	}
}
