/*
 * A pickup that, on colliding with an object tagged tagDestruction, hands its powerup to that
 * object's PlayerController and then destroys itself.
 */
using UnityEngine;

public class PowerupBehaviour : MonoBehaviour
{
    public Global.PowerupTypes powerup;

    public string tagDestruction;

    public GameObject explosionObject;

    public GameObject create;

    public int points;

    public AudioClip pickupSound;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == tagDestruction)
        {
            // The pickup is destroyed on any hit by the tagged object. The powerup is granted only
            // if that object has a PlayerController with health above zero and no active powerup;
            // otherwise it is lost.
            if (collision.collider.gameObject.GetComponent<PlayerController>() != null)
            {
                if (collision.collider.gameObject.GetComponent<PlayerController>().getHealth() > 0)
                {
                    if (collision.collider.gameObject.GetComponent<PlayerController>().powerup == Global.PowerupTypes.None)
                    {
                        if (pickupSound != null)
                        {
                            SoundPlayer.PlayClipWithRandomPitch(pickupSound, new Vector3(0, 0, 0), new Vector2(-0.05f, 0.05f), 0.01f);
                        }
                        collision.collider.gameObject.GetComponent<PlayerController>().pickupPowerup(powerup);
                    }
                }
               
            }

            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
