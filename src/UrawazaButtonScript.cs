/*
 * Starts gesture mode on the title manager only when a press is released over this object at least
 * five seconds after it began.
 */
using UnityEngine;

public class UrawazaButtonScript : MonoBehaviour {

	public GameObject titleManager;

	System.DateTime pushDateTime = new System.DateTime();

	void Start () {
	}

	void Update () {
	}
	
	void OnMouseDown()
	{
		pushDateTime = System.DateTime.UtcNow;
	}

	void OnMouseUpAsButton()
	{
		System.TimeSpan intervalTime = System.DateTime.UtcNow - pushDateTime;
		if (intervalTime >= System.TimeSpan.FromSeconds(5)) {//５秒以上なら
			titleManager.GetComponent<TitleManagerScript> ().UrawazaOn ();
		}
	}

}
