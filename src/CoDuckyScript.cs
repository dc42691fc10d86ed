/*
 * Runs a collectible duck that hops now and then while idle. When the player's duck touches it
 * during play, it bursts with a scale-up, fades and a star effect, reports the pickup to the game
 * manager and removes itself. The manager is looked up by scene path in Start and is used on each
 * collision.
 */
using UnityEngine;

public class CoDuckyScript : MonoBehaviour
{
    public GameObject coDuck1;
    public GameObject coDuck2;
    public GameObject bubble;
    public GameObject coDuckShadow;
    public GameObject starParticle;
    private GameObject gameManager;
    private bool isCollect;


    // Start is called before the first frame update
    void Start()
    {
        this.gameManager = GameObject.Find("StageBase/GameManager");

        Invoke("CoDuckyJump" , 5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void CoDuckyJump()
    {
        // Range(0,101) yields 0 to 100, so 30 of the 101 values pass and a hop happens about three
        // times in ten. The method reschedules itself every 5 seconds either way.
        if(Random.Range(0,101) > 70)
        {
            iTweenExtention.SerialPlay(this.gameObject,
        iTween.MoveAdd,
        iTween.Hash("y",0.2f,"time",0.3f,"easetype",iTween.EaseType.easeInOutBack),
        iTween.MoveAdd,
        iTween.Hash("y",-0.2f,"time",0.8f,"easetype",iTween.EaseType.easeOutBounce));
        
        }
       

        Invoke("CoDuckyJump" , 5f);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // isCollect makes the pickup count once, even if more trigger events arrive before the
        // object is destroyed 1.5 seconds later.
        if(other.gameObject.CompareTag("Ducky") && !this.isCollect && gameManager.GetComponent<GameManagerScript>().gameState != GameManagerScript.GAME_STATE.CLEARED)
        {
            this.isCollect = true;
            this.coDuck1.SetActive(false);
            this.coDuckShadow.SetActive(false);
            iTween.ScaleTo(this.gameObject, new Vector3(5f, 5f, 0f), 0.8f);
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.3f, "onupdate", "CoDuckFade", "easetype", iTween.EaseType.linear));
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.3f, "onupdate", "BubbleFade", "easetype", iTween.EaseType.linear));
            GameObject star = Instantiate(this.starParticle);
            star.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
            star.SetActive(true);
            Destroy(this.gameObject, 1.5f);

            gameManager.GetComponent<GameManagerScript>().GetCoDucky();
        }

    }
    private void CoDuckFade(float val)
    {
        // Brightness runs with the fade value: at 0.4 each channel is 0.9 and alpha is 0.4, ending
        // at a half-grey that is fully transparent.
        this.coDuck2.GetComponent<SpriteRenderer>().color = new Color(0.5f + val, 0.5f + val, 0.5f + val, val);
    }
    private void BubbleFade(float val)
    {
        this.bubble.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f, val);
    }
}
