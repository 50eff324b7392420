using UnityEngine;

public class PlayerCollisionBox : MonoBehaviour
{
    public PlayerController playerController;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Forwards obstacle hits. sufferDamage has its own 0.2 s cooldown, so repeated contacts inside
    /// it do nothing.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Obstacle")
        {
            playerController.sufferDamage();
        }
    }
}
