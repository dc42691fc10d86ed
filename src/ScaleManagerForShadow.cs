using UnityEngine;

[ExecuteInEditMode]
public class ScaleManagerForShadow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 parentScale = transform.lossyScale;
		
		// Runs every frame, also in the editor, so the shadow keeps pace with parent scaling; at
		// lossy scale 2 it shrinks to 0.976.
		transform.localScale = new Vector3( 1 - 0.024f * (parentScale.x -1), 1 - 0.024f * (parentScale.y -1), 1.0f );
		// Dividing the offset by the world scale keeps the shadow about 0.05 world units right of
		// and below the parent at any scale.
		transform.localPosition = new Vector3(0.05f/parentScale.x, -0.05f/parentScale.y, 0f);
	
	}
}
