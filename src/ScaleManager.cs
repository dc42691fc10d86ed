using UnityEngine;

[ExecuteInEditMode]
public class ScaleManager : MonoBehaviour {
	public Vector3 defaultScale = Vector3.zero;
	public Vector3 defaultMargin = Vector3.zero;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		Vector3 lScale = this.transform.lossyScale;
		Vector3 myScale = this.transform.localScale;
		// Each axis becomes defaultScale minus defaultMargin times local/lossy scale; z is reset
		// to defaultScale.z. A zero lossy axis divides by zero.
		this.transform.localScale=new Vector3(this.defaultScale.x-defaultMargin.x*(myScale.x / lScale.x),this.defaultScale.y-defaultMargin.y*(myScale.y/lScale.y),defaultScale.z);
	}
}
