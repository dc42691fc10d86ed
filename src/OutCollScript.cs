using UnityEngine;

/// ゲームが詰んだ時に発動するトリガースクリプト
public class OutCollScript : MonoBehaviour {
    private GameObject gameManager;

    // Use this for initialization
    void Start () {
        gameManager = GameObject.Find("StageBase/GameManager");
    }

    // Update is called once per frame
    void Update () {
	}

    //! 指定したオブジェクトがトリガーに入った時
    void OnTriggerEnter2D(Collider2D other){
        // Fires on every entry by a Ducky-tagged collider, whatever the game state.
        if (other.gameObject.CompareTag("Ducky")) {
            gameManager.GetComponent<GameManagerScript>().CaptureSS();
        }
    }
}
