/*
 * Shows the player's coin total and animates changes to it. addCoins writes the change to
 * SaveDataManager, reads back the new total and sets a per-frame step, and Update then moves the
 * shown number toward that total by one step per frame. Each change also flashes the label,
 * bounces the coin icon, spawns a floating price text and refreshes the shop window. PanelFadeIn
 * and PanelFadeOut drive PanelFade by name through iTween's onupdate callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinDisplayScript : MonoBehaviour
{
    public GameObject addPricePrefab;
    public GameObject leftPanel;
    public GameObject rightPanel;
    public GameObject centerPanel;
    public GameObject saveData;
    public GameObject shopWindow;
    public GameObject coinLabel;
    public GameObject coinBug;
    private bool isAnimeting;
    private int havingCoins;
    private int displayCoins;
    private int addingCoins;

    // Start is called before the first frame update
    void Start()
    {
        this.havingCoins = this.saveData.GetComponent<SaveDataManager>().numOfCoin;
        this.displayCoins = this.havingCoins;
    }

    // Update is called once per frame
    void Update()
    {
        // Steps the shown number toward the real total and clamps it when the step would
        // overshoot, so a step of 3 with 2 left lands exactly on the total and the step is reset.
        if (this.displayCoins != this.havingCoins)
        {
            this.displayCoins += this.addingCoins; 
            if(this.addingCoins >= 0)
            {
                if(this.displayCoins >= this.havingCoins)
                {
                    this.displayCoins = this.havingCoins;
                    this.addingCoins = 0;
                }
            }
            else
            {
                if(this.displayCoins <= this.havingCoins)
                {
                    this.displayCoins = this.havingCoins;
                    this.addingCoins = 0;
                }
            }
           
        }
        this.coinLabel.GetComponent<Text>().text = this.displayCoins.ToString();

    }
    public void PanelFadeIn()
    { 
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.5f, "onupdate", "PanelFade", "easetype", iTween.EaseType.linear));
    }
    public void PanelFadeOut()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "onupdate", "PanelFade", "easetype", iTween.EaseType.linear));
    }
    public void addCoins(int val)
    {
        // isAnimeting limits the icon bounce to one per 1.2 seconds, which covers the 1.1 seconds
        // of the two-part hop. Coin changes during that time still update the number.
        if(!this.isAnimeting)
        {
            iTweenExtention.SerialPlay(this.coinBug,
        iTween.MoveAdd,
        iTween.Hash("y",20f,"time",0.3f,"easetype",iTween.EaseType.easeInOutBack),
        iTween.MoveAdd,
        iTween.Hash("y",-20f,"time",0.8f,"easetype",iTween.EaseType.easeOutBounce));
            this.isAnimeting = true;
            Invoke("setAnimOn",1.2f);
        }
        // Gains flash cyan, and zero or losses flash red. The label returns to white after 0.4
        // seconds.
        if (val > 0)
        {
            this.TextcolorChange(new Color(0f, 1f, 1f, 1f));
            Invoke("TextcolorChangeToWhite", 0.4f);
        }
        else
        {
            this.TextcolorChange(new Color(1f, 0f, 0f, 1f));
            Invoke("TextcolorChangeToWhite", 0.4f);
        }

        this.ShowAddPriceAnim(val);
        this.saveData.GetComponent<SaveDataManager>().addCoins(val);
        this.havingCoins = this.saveData.GetComponent<SaveDataManager>().numOfCoin;
        // Spreads the difference over about 50 frames using integer division, so 100 coins to gain
        // moves 2 per frame. A difference under 50 truncates to 0 and is forced to one coin per
        // frame in its direction, so a 20-coin loss counts down by 1. A zero difference takes the
        // negative branch, but Update does nothing while the numbers match.
        this.addingCoins = (this.havingCoins - this.displayCoins) / 50;

        if (this.havingCoins - this.displayCoins > 0)
        {
            if (addingCoins < 1)
            {
                this.addingCoins = 1;
            }
        }
        else
        {
            if (this.addingCoins > -1)
            {
                this.addingCoins = -1;
            }
            
        }

        this.shopWindow.GetComponent<ShopWindowScript>().UpdateWindow();
    }
    private void setAnimOn()
    {
        this.isAnimeting = false;
    }
    private void ShowAddPriceAnim(int val)
    {
       
            GameObject obj = Instantiate(this.addPricePrefab);
            obj.transform.SetParent(this.gameObject.transform);
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
                // Placed at a random local offset around the display and destroyed after 2.1
                // seconds. A value of 0 takes the else branch and shows 0 in the pink loss colour.
                obj.transform.localPosition = new Vector3(Random.Range(-4f, 120f), Random.Range(-50f, 50f), 0f);
            if (val > 0)
            {
                obj.GetComponent<Text>().text = "+" + val.ToString();
            }
            else
            {
                obj.GetComponent<Text>().text = val.ToString();
                obj.GetComponent<Text>().color = new Color(1f, 0.5f, 0.5f, 1f);
            }
            obj.SetActive(true);
            Destroy(obj, 2.1f);
    }
    private void TextcolorChangeToWhite()
    {
        this.TextcolorChange(new Color(1f, 1f, 1f, 1f));
    }
    private void TextcolorChange(Color color)
    {
        this.coinLabel.GetComponent<Text>().color = color;
        
    }
    private void PanelFade(float val)
    {
        this.leftPanel.GetComponent<Image>().color = new Color(0f, 0.65f, 1f,val);
        this.rightPanel.GetComponent<Image>().color = new Color(0f, 0.65f, 1f, val);
        this.centerPanel.GetComponent<Image>().color = new Color(0f, 0.65f, 1f, val);
        this.coinBug.GetComponent<Image>().color = new Color(1f, 1f, 1f, val);
        this.coinLabel.GetComponent<Text>().color = new Color(1f, 1f, 1f, val);
    }
    public void ChangeCoinPanelColor(Color color)
    {
        this.leftPanel.GetComponent<Image>().color = color;
        this.rightPanel.GetComponent<Image>().color = color;
        this.centerPanel.GetComponent<Image>().color = color;
    }
}
