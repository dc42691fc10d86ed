/*
 * Picks the sprite for the duck and its shadow at start from the duckyPicture array. It uses the
 * saved current duck index normally, or, when SaveDataManager.TGS_VER is set, the tgsDuckey entry
 * at the saved numOfAllClear count. PlayDuckVoice plays the voice for the saved current duck.
 */
using UnityEngine;

public class DuckyScript : MonoBehaviour
{
    public Sprite[] duckyPicture;
    public GameObject duckyPic;
    public GameObject duckyShadow;
    private GameObject saveData;
    /// <summary>
    /// Holds 14 duckyPicture indexes, one for each numOfAllClear value from 0 to 13.
    /// </summary>
    private int[] tgsDuckey = { 0, 0, 3, 0, 0, 2, 0, 0, 5, 8, 0, 0, 0, 0 };


    // Start is called before the first frame update
    void Start()
    {
        this.saveData = GameObject.Find("StageBase/SaveDataManager");

        if(!SaveDataManager.TGS_VER)
        {
            this.duckyPic.GetComponent<SpriteRenderer>().sprite = this.duckyPicture[this.saveData.GetComponent<SaveDataManager>().currentDucky];
            this.duckyShadow.GetComponent<SpriteRenderer>().sprite = this.duckyPicture[this.saveData.GetComponent<SaveDataManager>().currentDucky];
        }
        else
        {
            this.duckyPic.GetComponent<SpriteRenderer>().sprite = this.duckyPicture[this.tgsDuckey[this.saveData.GetComponent<SaveDataManager>().numOfAllClear]];
            this.duckyShadow.GetComponent<SpriteRenderer>().sprite = this.duckyPicture[this.tgsDuckey[this.saveData.GetComponent<SaveDataManager>().numOfAllClear]];
        }
    
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void PlayDuckVoice()
    {
        this.GetComponent<DuckyVoiceManager>().PlayDeadVoice(this.saveData.GetComponent<SaveDataManager>().currentDucky);
    }
}
