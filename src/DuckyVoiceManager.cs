using UnityEngine;

public class DuckyVoiceManager : MonoBehaviour
{
    public AudioClip[] selectVoice;
    public AudioClip[] deadVoice;

    private GameObject soundController;
    // Start is called before the first frame update
    void Start()
    {
        soundController = GameObject.Find("SoundController");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// duckNo indexes the clip arrays directly, so each array needs an entry for every duck number.
    /// </summary>
    public void PlaySelectVoice(int duckNo)
    {
        // Both voices play at 0.8 volume through the scene's SoundController, which must exist
        // under that exact name.
        soundController.GetComponent<SoundController>().playSE(this.selectVoice[duckNo], 0.8f);
    }
    public void PlayDeadVoice(int duckNo)
    {
        soundController.GetComponent<SoundController>().playSE(this.deadVoice[duckNo], 0.8f);
    }
}
