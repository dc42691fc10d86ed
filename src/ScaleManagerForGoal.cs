using UnityEngine;

public class ScaleManagerForGoal : MonoBehaviour {

    public Vector3 defaultScale = Vector3.zero;
    public Vector3 defaultMargin = Vector3.zero;

	// Use this for initialization
	void Start () {

		Vector3 parentScale = transform.lossyScale;
		// Scale grows in x and shrinks in y as the world scale moves from 2; at lossy scale 3 with
		// margin 0.1, x becomes defaultScale.x + 0.1.
		transform.localScale = new Vector3(defaultScale.x + defaultMargin.x * (parentScale.x - 2), defaultScale.y - defaultMargin.y * (parentScale.y - 2), defaultScale.z);
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
