using UnityEngine;

public class ScaleManagerForAccelerator : MonoBehaviour {

	private Vector2 defaultScale = new Vector2 (0.5f,0.5f);
	private float defaultMargin = 0.9f;

	// Use this for initialization
	void Start () {
		Vector3 myScale = this.transform.localScale;


		CircleCollider2D c2d = this.GetComponent<CircleCollider2D>();
		// A local x scale of 1 gives radius 0.5 + 0.9 × 0.5 = 0.95; smaller scales enlarge the
		// radius.
		c2d.radius = defaultScale.x + defaultMargin * (defaultScale.x / myScale.x);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
