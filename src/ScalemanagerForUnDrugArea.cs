using UnityEngine;

public class ScalemanagerForUnDrugArea : MonoBehaviour {

	Vector2 defaultScale = new Vector2(1f ,1f);
	Vector2 defaultMargin = new Vector2(0.9f ,0.9f);

	// Use this for initialization
	void Start () {

		Vector3 scale = transform.localScale;
		
		BoxCollider2D box = GetComponent<BoxCollider2D>();
		
		// Shrinks the collider as the object grows; at local scale 3 the size is 1 - 0.9/3 = 0.7
		// in each axis. A zero scale divides by zero.
		box.size = new Vector2(defaultScale.x - defaultMargin.x * (defaultScale.x / scale.x), defaultScale.y - defaultMargin.y * (defaultScale.y / scale.y));
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
