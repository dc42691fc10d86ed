/*
 * Spawns one title-screen fish from each side after a random whole-second delay of 0 to 6,
 * choosing a random prefab for each.
 */
using UnityEngine;

public class FishForTitleScript : MonoBehaviour
{
    public GameObject[] fishLeftPrefab;
    public GameObject[] fishRightPrefab;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("CreateFishLeft", Random.Range(0, 7));
        Invoke("CreateFishRight", Random.Range(0, 7));

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    private void CreateFishLeft()
    {
        // The prefab index runs from 0 to 48 here, so the left array needs 49 entries. The right
        // side picks from 0 to 47.
        GameObject fish = Instantiate(this.fishLeftPrefab[Random.Range(0,49)]);

        fish.transform.localPosition = new Vector3(-16f, 0f, -3f);

        fish.SetActive(true);
  
    }
    private void CreateFishRight()
    {
        GameObject fish = Instantiate(this.fishRightPrefab[Random.Range(0, 48)]);
        fish.transform.localPosition = new Vector3(16f, 0f, -3f);

        fish.SetActive(true);
      
    }
}
