/*
 * Drives a shop list of duck characters: the price array fixes how many item panels exist, and
 * UpdateWindow repaints each panel from SaveDataManager's ownership, current selection and coin
 * count. UI buttons call the numbered PushButton wrappers, which route to PushButton; it either
 * selects an owned duck, rejects an unaffordable one with a sound, a shake and a red coin panel,
 * or buys it. Buying and selecting both write to the save data first and then repaint, so the
 * window reflects saved state. Start must run before any button press, because it fills the
 * itemPanel array that ChangeDuck and PushButton read.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopWindowScript : MonoBehaviour {

	/// <summary>
	/// One entry per shop item; index i matches the child panel named Item followed by i and the
	/// character number passed to SaveDataManager.
	/// </summary>
	public int[] price;
	public GameObject saveData;
	public GameObject coinDisplay;
	/// <summary>
	/// Shown by UpdateWindow only while at least one unowned item costs no more than the current
	/// coins.
	/// </summary>
	public GameObject star;
	public AudioClip duckQuackSE;
	public AudioClip denySE;
	public AudioClip coinSE;
	
	private int numOfItem;
	private GameObject[] itemPanel;
	private GameObject soundController;
	
	// Use this for initialization
	void Start () {
		
		soundController = GameObject.Find("SoundController");
		
		// For this one-dimensional array this equals price.Length, so 24 prices give items 0 to
		// 23.
		numOfItem = price.GetUpperBound(0)+1;
		itemPanel = new GameObject[numOfItem];
        
        UpdateWindow();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void UpdateWindow() {
		// Hidden first so it stays off unless some pass of the loop below finds an affordable
		// unowned item.
		star.SetActive(false);
		
		// Panels are looked up again on every repaint, and a missing child name makes the
		// .gameObject access throw, so the hierarchy must contain every path below for each index.
		for(int i=0; i<numOfItem; i++) {
			//Get objects
			itemPanel[i] = transform.Find("ScrollView/Content/Item"+(i).ToString()).gameObject;
			GameObject background = itemPanel[i].transform.Find("BackgroundSliced").gameObject;
			GameObject icon = itemPanel[i].transform.Find("Icon").gameObject;
			GameObject button = itemPanel[i].transform.Find("BuyButton").gameObject;
			GameObject left = itemPanel[i].transform.Find("BuyButton/Left").gameObject;
			GameObject center = itemPanel[i].transform.Find("BuyButton/Center").gameObject;
			GameObject right = itemPanel[i].transform.Find("BuyButton/Right").gameObject;
			GameObject priceText = itemPanel[i].transform.Find("BuyButton/PriceText").gameObject;
			GameObject coin = itemPanel[i].transform.Find("BuyButton/Coin").gameObject;

            // Reset to white on each pass, since the unaffordable case below tints the coin red
            // and it would otherwise stay red after the coin count rises.
            coin.GetComponent<Image>().color = new Color(1, 1, 1, 1);
			
			// Three states: owned and selected (button hidden, gold background), owned but not
			// selected (SELECT. button, half-transparent icon), and not owned (price button,
			// darkened icon).
			if(saveData.GetComponent<SaveDataManager>().DoesHaveChar(i)){
				//Already Item Bought
				if(saveData.GetComponent<SaveDataManager>().currentDucky == i) {
					//Current Duck
					background.GetComponent<Image>().color = new Color(1,0.9f,0.4f,1);
					button.SetActive(false);
					icon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
				}
				else {
					//Another Duck
					background.GetComponent<Image>().color = new Color(0.9f,0.96f,1,1);
					button.SetActive(true);
					left.GetComponent<Image>().color = new Color(1,0.8f,0.3f,1);
					center.GetComponent<Image>().color = new Color(1,0.8f,0.3f,1);
					right.GetComponent<Image>().color = new Color(1,0.8f,0.3f,1);
                    coin.SetActive(false);
                    priceText.GetComponent<Text>().alignment = TextAnchor.UpperRight;
                    priceText.GetComponent<Text>().fontSize = 55;
                    priceText.GetComponent<Text>().text = "SELECT.";
					priceText.GetComponent<Text>().color = new Color(1,1,1,1);
					icon.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
				}
			}
			else{
				//Not bought item
				background.GetComponent<Image>().color = new Color(0.9f,0.96f,1,1);
				left.GetComponent<Image>().color = new Color(0.4f,0.8f,0.8f,1);
				center.GetComponent<Image>().color = new Color(0.4f,0.8f,0.8f,1);
				right.GetComponent<Image>().color = new Color(0.4f,0.8f,0.8f,1);
				coin.SetActive(true);
                priceText.GetComponent<Text>().alignment = TextAnchor.UpperCenter;
                priceText.GetComponent<Text>().fontSize = 60;
                priceText.GetComponent<Text>().text = price[i].ToString();
				priceText.GetComponent<Text>().color = new Color(1,1,1,1);
				// A near-black, mostly opaque tint turns the icon into a silhouette until the item
				// is bought.
				icon.GetComponent<Image>().color = new Color(0.1f, 0.1f, 0.1f, 0.9f);
				
				// A price equal to the coin count, such as 100 against 100, counts as affordable.
				if(saveData.GetComponent<SaveDataManager>().numOfCoin >= price[i]){
					star.SetActive (true);
				}
				else{
					//ïsë´â»
					coin.GetComponent<Image>().color = new Color(1,0.6f,0.6f,1);
					priceText.GetComponent<Text>().color = new Color(1,0.5f,0.5f,1);
				}
			}
		}
	}
	
	/// <summary>
	/// Expects the caller to have checked the coins already; it deducts the price by adding its
	/// negative, records ownership, then selects the new duck, which repaints once before the final
	/// repaint here.
	/// </summary>
	void BuyItem(int itemNo) {
		soundController.GetComponent<SoundController>().playSE(coinSE);
		coinDisplay.GetComponent<CoinDisplayScript>().addCoins(price[itemNo]*-1);
		saveData.GetComponent<SaveDataManager>().GetDuck(itemNo);
		ChangeDuck(itemNo);
		UpdateWindow();
	}
	
	/// <summary>
	/// Grants an item without charging coins; an already owned item is left alone, so a repeated
	/// call changes nothing and plays no voice.
	/// </summary>
	public void GetItem(int itemNo){
		if(!saveData.GetComponent<SaveDataManager>().DoesHaveChar(itemNo)) {
			saveData.GetComponent<SaveDataManager>().GetDuck(itemNo);
			PlayDuckVoice(itemNo);
			
			UpdateWindow();
		}
	}
	
	public void PlayDuckVoice(int charNo){
		this.GetComponent<DuckyVoiceManager>().PlaySelectVoice(charNo);
	}
	
	/// <summary>
	/// Saves the selection and repaints before animating, so the panel already shows its selected
	/// look. Each SerialPlay runs its two tweens one after the other, 0.5 s out and then 0.8 s back
	/// by the same amount, so the icon ends at its starting height and the background and circle at
	/// their starting scale.
	/// </summary>
	void ChangeDuck(int charNo){
		PlayDuckVoice (charNo);
		saveData.GetComponent<SaveDataManager>().ChangeDuck(charNo);
		UpdateWindow();

		GameObject icon = itemPanel[charNo].transform.Find("Icon").gameObject;
		GameObject background = itemPanel[charNo].transform.Find("BackgroundSliced").gameObject;
		GameObject circle = itemPanel[charNo].transform.Find("Circle").gameObject;
		iTweenExtention.SerialPlay (icon,
		                                  iTween.MoveAdd, iTween.Hash("y", 30f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack),
		                                  iTween.MoveAdd, iTween.Hash("y", -30f, "time", 0.8f, "easetype", iTween.EaseType.easeOutBounce));
		iTweenExtention.SerialPlay (background,
		                            iTween.ScaleAdd, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack),
		                            iTween.ScaleAdd, iTween.Hash("x", -0.1f, "y", -0.1f, "time", 0.8f, "easetype", iTween.EaseType.easeOutBounce));
		iTweenExtention.SerialPlay (circle,
		                            iTween.ScaleAdd, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack),
		                            iTween.ScaleAdd, iTween.Hash("x", -0.1f, "y", -0.1f, "time", 0.8f, "easetype", iTween.EaseType.easeOutBounce));
	}
	
	/// <summary>
	/// An owned item is selected even when it is already current, which replays its voice and
	/// animation. The panel's headline text names the item in analytics hits, which are sent only
	/// when the tracker exists.
	/// </summary>
	void PushButton(int buttonNo){
		
		GameObject title = itemPanel[buttonNo].transform.Find("HeadlineText").gameObject;
		
		if(saveData.GetComponent<SaveDataManager>().DoesHaveChar(buttonNo) ){
			ChangeDuck (buttonNo);
			
            if (Analytics.gua != null)
            {
                Analytics.gua.sendAppScreenHit("ChangeChar : " + title.GetComponent<Text>().text);
            }
		}
		else{
			if(saveData.GetComponent<SaveDataManager>().numOfCoin < price[buttonNo]) {
				//Not enough coins to buy this item
				soundController.GetComponent<SoundController>().playSE(denySE);
				GameObject icon = itemPanel[buttonNo].transform.Find("Icon").gameObject;
				iTween.ShakePosition(icon, iTween.Hash ("x", -10, "time", 0.3f));
				iTween.ShakePosition(coinDisplay, iTween.Hash ("x", -10, "time", 0.5f));
				coinDisplay.GetComponent<CoinDisplayScript>().ChangeCoinPanelColor(new Color(1, 0.4f, 0.4f, 1));
				// Restores the panel after 0.5 s, the same duration as the coin display shake.
				Invoke ("ReturnCoinPanelColor", 0.5f);
			}
			else {
				BuyItem(buttonNo);
				
                if (Analytics.gua != null)
                {
                    Analytics.gua.sendAppScreenHit("BuyChar : " + title.GetComponent<Text>().text);
                }
			
			}
		}
	}
	
	void ReturnCoinPanelColor(){
		// Sets this fixed color rather than whatever color the panel had before.
		coinDisplay.GetComponent<CoinDisplayScript>().ChangeCoinPanelColor(new Color(0, 0.7f, 1, 1));
	}
	
	/// <summary>
	/// Parameterless wrappers let UI buttons reach PushButton; each index must be below
	/// price.Length, or the itemPanel lookup fails.
	/// </summary>
	public void PushButton0(){
		PushButton(0);
	}
	
	public void PushButton1(){
		PushButton(1);
	}
	
	public void PushButton2(){
		PushButton(2);
	}
	
	public void PushButton3(){
		PushButton(3);
	}
	
	public void PushButton4(){
		PushButton(4);
	}
	
	public void PushButton5(){
		PushButton(5);
	}
	
	public void PushButton6(){
		PushButton(6);
	}
	
	public void PushButton7(){
		PushButton(7);
	}
	
	public void PushButton8(){
		PushButton(8);
	}
	
	public void PushButton9(){
		PushButton(9);
	}
	
	public void PushButton10(){
		PushButton(10);
	}
	
	public void PushButton11(){
		PushButton(11);
	}
	
	public void PushButton12(){
		PushButton(12);
	}
	
	public void PushButton13(){
		PushButton(13);
	}
	
	public void PushButton14(){
		PushButton(14);
	}
	
	public void PushButton15(){
		PushButton(15);
	}
	
	public void PushButton16(){
		PushButton(16);
	}
	
	public void PushButton17(){
		PushButton(17);
	}
	
	public void PushButton18(){
		PushButton(18);
	}
	
	public void PushButton19(){
		PushButton(19);
	}
	
	public void PushButton20(){
		PushButton(20);
	}
	
	public void PushButton21(){
		PushButton(21);
	}
	
	public void PushButton22(){
		PushButton(22);
	}
	
	public void PushButton23(){
		PushButton(23);
	}
	
}
