using UnityEngine;

public class SoundController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// PlayOneShot lets clips overlap on one AudioSource without cutting each other off.
	/// </summary>
	public void playSE(AudioClip SE){
		GetComponent<AudioSource>().PlayOneShot(SE);
	}
	
	/// <summary>
	/// vol scales the clip relative to the AudioSource volume.
	/// </summary>
	public void playSE(AudioClip SE, float vol){
		GetComponent<AudioSource>().PlayOneShot(SE, vol);
	}
}
