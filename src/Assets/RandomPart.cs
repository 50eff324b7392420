using UnityEngine;

public class RandomPart : MonoBehaviour
{

    public float randomChance;
    // Start is called before the first frame update
    void Start()
    {
        // The float Range includes both ends. The object is kept with probability of about
        // 1/randomChance, e.g. 4 keeps 25%. At or below 1 it is almost always kept.
        if (Random.Range(0, randomChance) >= 1)
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
