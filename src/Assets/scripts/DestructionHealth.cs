/*
 * Gives an object hit points that drop when it collides with objects carrying any listed tag. Each
 * qualifying hit spawns an impact effect at the projectile and, if set, an explosion at this
 * object. It also plays a damage sound, destroys the projectile and reveals the health bar, which
 * Update scales to the remaining fraction. Below zero health the object plays its explosion sound,
 * spawns its optional replacement and destroys itself.
 */
using UnityEngine;

public class DestructionHealth : MonoBehaviour
{
    public float maxHealth;
    public string[] tagDestructions;
float health;

    public GameObject blastImpactExplosion;
    public GameObject blastHealthBar;
    public GameObject explosionObject;

    public AudioClip explosionSound;
    public AudioClip damageSound;

    public GameObject create;

    // Use this for initialization
    void Start()
    {
        health = maxHealth;
        blastHealthBar.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Scale x is health / maxHealth, so 3 of 4 left gives 0.75.
        blastHealthBar.transform.localScale = new Vector3(health / maxHealth, 1, 1);
    }

    private void OnCollisionEnter(Collision collision)
    {
        // A tag listed twice makes one collision count twice.
        foreach(string myString in tagDestructions)
        {
            if (collision.gameObject.tag == myString)
            {
                health -= 1;
                GameObject impactObj= Instantiate(blastImpactExplosion);
                impactObj.transform.position = collision.gameObject.transform.position;

                if (explosionObject!=null)
                {
                    var expObj = Instantiate(explosionObject);
                    expObj.transform.position = this.transform.position;
                    expObj.transform.eulerAngles = this.transform.eulerAngles;
                }

                if(Global.soundOn)
                {
                    SoundPlayer.PlayClipWithRandomPitch(damageSound, new Vector3(0, 0, 0), new Vector2(-0.3f, 0.3f));
                }

                Destroy(collision.gameObject);

                blastHealthBar.SetActive(true);
            }
        }

        // Destruction needs health below zero, so maxHealth 3 takes four hits: 2, 1, 0, then -1.
        if(health<0)
        {
            if (Global.soundOn)
            {
                SoundPlayer.PlayClipWithRandomPitch(explosionSound, new Vector3(0, 0, 0), new Vector2(-0.2f, 0.2f));
            }

            if (create != null)
            {
                GameObject crt=Instantiate(create);
                crt.transform.position = this.transform.position;
            }

            Destroy(this.gameObject);
        }
    }
}
