/*
 * Puts the renderer of this object's particle system, and those of its direct children, on the
 * "Front" sorting layer once at start.
 */
using UnityEngine;

public class PriolityManager : MonoBehaviour
{
    void Start(){

        ParticleSystem ps = this.gameObject.GetComponent<ParticleSystem>();
        ps.GetComponent<Renderer> ().sortingLayerName = "Front";

        // Only direct children are visited, so deeper descendants keep their own sorting layer.
        for(int i = 0; i < this.gameObject.transform.childCount; i++){
            GameObject child = this.gameObject.transform.GetChild(i).gameObject;
            ParticleSystem psc = child.GetComponent<ParticleSystem>();
            psc.GetComponent<Renderer> ().sortingLayerName = "Front";
        }
    }

    void Update()
    {

    }
}
