using UnityEngine;
using UnityEngine.UI;
public class DestroyAfterTime : MonoBehaviour
{
    public float lifeTime = 40;

    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        // Lifetime counts down in game-speed-scaled seconds. At gameSpeed 2, 40 lasts 20 real
        // seconds.
        lifeTime -= Time.deltaTime*Global.gameSpeed;

        if (lifeTime < 0)
        {
            Destroy(this.gameObject);
        }
    }
}
