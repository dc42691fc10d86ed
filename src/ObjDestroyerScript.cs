/*
 * Kills the duck when it enters this trigger, unless the game is already dead or cleared. It
 * switches the game manager to DEAD, plays the duck's voice, hides the duck and places a death
 * effect where the duck was.
 */
using UnityEngine;

public class ObjDestroyerScript : MonoBehaviour {

    public GameObject deadEffectPrefab;  //! 死亡エフェクトのプレハブ
    private GameObject gameManager;

	// Use this for initialization
	void Start () {
        gameManager = GameObject.Find("StageBase/GameManager");
    }

    // Update is called once per frame
    void Update () {

    }

    //! 指定したオブジェクトがトリガーに入った時
    void OnTriggerEnter2D(Collider2D other) {

        // 死亡時とクリアー時は死亡しない　特にクリアー時は何度も死亡演出が出てしまう
        if (other.gameObject.CompareTag("Ducky") && 
        gameManager.GetComponent<GameManagerScript>().gameState != GameManagerScript.GAME_STATE.DEAD &&
        gameManager.GetComponent<GameManagerScript>().gameState != GameManagerScript.GAME_STATE.CLEARED) {

            // Setting DEAD first makes the guard above fail for any later entry, so one death
            // plays only one effect.
            gameManager.GetComponent<GameManagerScript>().ChangeGameState(GameManagerScript.GAME_STATE.DEAD);

            // アヒルが怒る
            other.GetComponent<DuckyScript>().PlayDuckVoice();

            // アヒルを非表示
            other.gameObject.SetActive(false);

            GameObject deadeffect = Instantiate(deadEffectPrefab);
            Vector3 pos = new Vector3(other.gameObject.transform.position.x, other.gameObject.transform.position.y, other.gameObject.transform.position.z);
            // Effects above y 10 are moved 7 lower: y 12 becomes 5, while y 10 stays at 10.
            if (pos.y > 10) {
                pos.y = pos.y - 7.0f;
            }
            deadeffect.transform.position = pos;
            deadeffect.SetActive(true);
        }
    }
}
