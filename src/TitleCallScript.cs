/*
 * Plays three title voice clips at 1.5, 3.0 and 4.2 seconds after start through a SoundController
 * found under StageBase, and can reload the current level through MadLevelManager.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;

public class TitleCallScript : MonoBehaviour {
	
	public AudioClip titleVoice1;
	public AudioClip titleVoice2;
	public AudioClip titleVoice3;
	
	private GameObject soundController;
	
	// Use this for initialization
	void Start () {
		
		// The path must match the scene hierarchy; a missing object leaves this null, and the
		// scheduled voices then fail.
		soundController = GameObject.Find("StageBase/SoundController");
		Invoke("PlayTitleVoice1", 1.5f);
		Invoke("PlayTitleVoice2", 3.0f);
		Invoke("PlayTitleVoice3", 4.2f);
		
	}
	
	void PlayTitleVoice1(){
		soundController.GetComponent<SoundController>().playSE(titleVoice1);
	}
	
	void PlayTitleVoice2(){
		soundController.GetComponent<SoundController>().playSE(titleVoice2);
	}
	
	void PlayTitleVoice3(){
		soundController.GetComponent<SoundController>().playSE(titleVoice3);
	}
	
	void reload() {
		MadLevelManager.MadLevel.ReloadCurrent ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
