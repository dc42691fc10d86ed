/*
 * Makes a tapped object jump 0.5 units up in 0.3 s and fall back with a bounce in 1.0 s, ignoring
 * taps for 1.5 s so that jumps never overlap.
 */
using UnityEngine;

public class TitleCoDuckyScript : MonoBehaviour {

	private bool touchEnable = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseUpAsButton(){
		
		if( touchEnable ){
			DuckyJump();
			touchEnable = false;
			// The 1.5 s lock outlasts both tweens, which take 1.3 s together, so the next jump
			// starts from rest.
			Invoke ("ChangeTouchEnable", 1.5f);
		}
	}
	
	void ChangeTouchEnable(){
		touchEnable = true;
	}
	
	void DuckyJump(){
		
		iTweenExtention.SerialPlay (this.gameObject,
		                            iTween.MoveAdd, iTween.Hash("y", 0.5f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutBack),
		                            iTween.MoveAdd, iTween.Hash("y", -0.5f, "time", 1.0f, "easetype", iTween.EaseType.easeOutBounce)
		                            );
	}
}
