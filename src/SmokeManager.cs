using UnityEngine;

public class SmokeManager : MonoBehaviour {

	public GameObject[] smoke;

	// Use this for initialization
	void Start () {
		
		// Between 1 and 5 activations, since Random.Range with ints excludes the maximum; repeated
		// picks can hit the same smoke, so fewer may show.
		int numOfSmoke = 1 + Random.Range(0,5);
		

		for( int i=0; i < numOfSmoke; i++) {
			smoke[Random.Range(0, smoke.Length)].SetActive(true);
		}
		
		// Whatever was not picked is destroyed rather than left disabled.
		for( int i=0; i < smoke.Length; i++) {
			if(smoke[i].activeSelf == false) {
				Destroy (smoke[i]);
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
