/*
 * Spawns two background fish particle systems, one from each side, after random delays. One fish
 * kind is chosen in Awake and shared by both sides.
 */
using UnityEngine;

public class FishForStageScript : MonoBehaviour
{
    public GameObject[] fishLeftPrefab;
    public GameObject[] fishRightPrefab;
    public GameObject[] fishUpPrefab;
    private int fishKind;

    private void Awake()
    {
        // Range(0,48) yields 0 to 47, so both prefab arrays need at least 48 entries.
        this.fishKind = Random.Range(0, 48);
        // Delays are whole seconds from 0 to 6, because the integer overload of Range is used.
        Invoke("CreateFishLeft", Random.Range(0, 7));
        Invoke("CreateFishRight", Random.Range(0, 7));
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    private void CreateFishLeft()
    {
        GameObject fish = Instantiate(this.fishLeftPrefab[this.fishKind]);

        // Sets the spawn point and makes each emitter start after 0 to 29 seconds and show 1 to 14
        // faint fish of size 1.5 that each live 10 seconds.
        fish.transform.localPosition = new Vector3(-16f, 0f, 5f);
        fish.GetComponent<ParticleSystem>().startDelay = Random.Range(0, 30);
        fish.GetComponent<ParticleSystem>().startSize = 1.5f;
        fish.GetComponent<ParticleSystem>().startColor = new Color(1f, 1f, 1f, 0.3f);
        fish.GetComponent<ParticleSystem>().startLifetime = 10f;
        fish.GetComponent<ParticleSystem>().maxParticles = Random.Range(1, 15);
        fish.SetActive(true);

    }
    private void CreateFishRight()
    {
        GameObject fish = Instantiate(this.fishRightPrefab[this.fishKind]);
        fish.transform.localPosition = new Vector3(16f, 0f, 5f);
        fish.GetComponent<ParticleSystem>().startDelay = Random.Range(0, 30);
        fish.GetComponent<ParticleSystem>().startSize = 1.5f;
        fish.GetComponent<ParticleSystem>().startColor = new Color(1f, 1f, 1f, 0.3f);
        fish.GetComponent<ParticleSystem>().startLifetime = 10f;
        fish.GetComponent<ParticleSystem>().maxParticles = Random.Range(1, 15);
        fish.SetActive(true);

    }
}
