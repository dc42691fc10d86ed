using UnityEngine;

public class ScaleManagerForBoxColl : MonoBehaviour {

	private Vector2 defaultScale = new Vector2(1.0f ,1.0f); //デフォルトの大きさの時のサイズ。元々のサイズ
	private Vector2 defaultMargin = new Vector2(0.9f, 0.9f); //1つあたりほしいマージンの倍率（defaultScale*defaultMarginがとれる）

	// Use this for initialization
	void Start () {
		Vector3 myScale = this.transform.localScale;//オブジェクトのローカルスケール。

		BoxCollider2D c2d = this.GetComponent<BoxCollider2D>();
		// A local scale of 2 gives a size of 1 + 0.9 × (1/2) = 1.45 on each axis, so the margin
		// shrinks as the object grows.
		c2d.size = new Vector2(defaultScale.x + defaultMargin.x*(defaultScale.x/myScale.x) , defaultScale.y + defaultMargin.y*(defaultScale.y/myScale.y));
	}

	// Update is called once per frame
	void Update () {
		
	}
}
