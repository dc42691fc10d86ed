using UnityEngine;

/// <summary>
/// Plays one looped tune at a time on this object's AudioSource and fades it out.
/// </summary>
public class BGMSpeakerScript : MonoBehaviour {

	public enum BGM_NAME {
		BGM_TITLE, BGM_MENU, BGM_GAME
	};

	public AudioClip titleBGM;
	public AudioClip menuBGM;
	public AudioClip gameBGM;

	public void playBGM(BGM_NAME bgmName){
		AudioSource source = GetComponent<AudioSource> ();
		switch (bgmName) {
		case BGM_NAME.BGM_TITLE:
			source.clip = titleBGM;
			break;
		case BGM_NAME.BGM_MENU:
			source.clip = menuBGM;
			break;
		case BGM_NAME.BGM_GAME:
			source.clip = gameBGM;
			break;
		}
		source.loop = true;
		source.volume = 1.0f;
		source.Play ();
	}

	/// <summary>
	/// Fades the volume to 0 over time seconds through SetBGMVolume, then stops the tune.
	/// </summary>
	public void fadeOutBGM(float time){
		iTween.ValueTo (gameObject, iTween.Hash ("from", GetComponent<AudioSource> ().volume, "to", 0.0f, "time", time, "onupdate", "SetBGMVolume", "easetype", iTween.EaseType.linear));
		Invoke ("StopBGM", time);
	}

	void SetBGMVolume(float val){
		GetComponent<AudioSource> ().volume = val;
	}

	void StopBGM(){
		GetComponent<AudioSource> ().Stop ();
	}
}
