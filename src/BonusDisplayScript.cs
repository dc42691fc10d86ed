/*
 * Slides a bonus panel in and out with iTween and shows a bonus coin count on its label. Start
 * records the panel's resting local height, and PanelMoveOut returns the panel to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusDisplayScript : MonoBehaviour
{
    public GameObject coinLabel;
    public GameObject coinDisplay;

    private int bonusCoin;
    private float basePos;

    // Start is called before the first frame update
    void Start()
    {
        basePos = this.transform.localPosition.y;
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void PanelMoveIn()
    {
        // Lands at x 0, level with coinDisplay's local height, over 1.5 seconds, overshooting
        // slightly before settling.
        iTween.MoveTo(this.gameObject, iTween.Hash("islocal", true,"position", new Vector3(0f, coinDisplay.transform.localPosition.y, 0f), "time", 1.5f, "easetype", iTween.EaseType.easeOutBack));
    }

    public void PanelMoveOut()
    {
        iTween.MoveTo(this.gameObject , iTween.Hash("islocal", true,"position",new Vector3(0f, basePos, 0f),"time",0.2f,"easetype",iTween.EaseType.easeInBack));
    }
    public void SetBonusCoin(int val)
    {
        this.bonusCoin = val;
        coinLabel.GetComponent<Text>().text = "+" +this.bonusCoin.ToString();
    }
   
}
