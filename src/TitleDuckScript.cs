/*
 * Gives the same tap-to-jump behavior with a height of 0.8 units: up in 0.3 s, bouncing back in
 * 1.0 s, with taps ignored for 1.5 s.
 */
using UnityEngine;

public class TitleDuckScript : MonoBehaviour {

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
			// The equal and opposite MoveAdd offsets return the object to its start as long as
			// jumps do not overlap, which this lock ensures.
			Invoke ("ChangeTouchEnable", 1.5f);
		}
	}
	
	void ChangeTouchEnable(){
		touchEnable = true;
	}
	
	void DuckyJump(){
		
		iTweenExtention.SerialPlay (this.gameObject,
		                     iTween.MoveAdd, iTween.Hash("y", 0.8f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutBack),
		                            iTween.MoveAdd, iTween.Hash("y", -0.8f, "time", 1.0f, "easetype", iTween.EaseType.easeOutBounce)
		                            );
	}
}
