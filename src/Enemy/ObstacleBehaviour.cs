/*
 * Gives an obstacle health that drops on contact with tagged objects, with impact effects and
 * sounds. When health falls below zero it spawns an optional prefab, credits points to the blast's
 * player, shows a "+N" popup and destroys itself. Objects tagged in tagDestructions cost one
 * health and are destroyed. Objects tagged in tagDestructionsStayAlive drain 20 health per second
 * of contact and survive. damageTime limits the contact effects to one burst per 0.1 s. The health
 * bar stays hidden until the first tagDestructions hit.
 */
using UnityEngine;

public class ObstacleBehaviour : MonoBehaviour {

    public float maxHealth;

    private float health;

    public string[] tagDestructions;
    public string[] tagDestructionsStayAlive;

    public GameObject blastImpactExplosion;
    public GameObject blastHealthBar;

    public GameObject explosionObject;

    public AudioClip explosionSound;
    public AudioClip damageSound;

    public GameObject create;

    float damageTime;

    public GameObject pointShower;

	// Use this for initialization
	void Start () {
        health = maxHealth;
        blastHealthBar.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {

        damageTime += Time.deltaTime;

        // The bar's x scale is the remaining fraction: maxHealth 4 with health 1 gives 0.25.
        blastHealthBar.transform.localScale = new Vector3(health/maxHealth, 1, 1);
	}

    void OnCollisionStay(Collision collision) {
        foreach (var tag in tagDestructionsStayAlive) {
            if (collision.gameObject.tag == tag) {
                health-=Time.deltaTime * 20;
                // Visual effects are throttled to one burst every 0.1 s. The damage sound below
                // plays on every frame of contact.
                if (damageTime > 0.1) {
                    GameObject impactObj = Instantiate(blastImpactExplosion);
                    impactObj.transform.position = collision.gameObject.transform.position;

                    if (explosionObject != null) {
                        GameObject expObj = Instantiate(explosionObject);
                        expObj.transform.position = transform.position;
                        expObj.transform.eulerAngles = transform.eulerAngles;
                    }
                    damageTime = 0f;
                }
                if (Global.soundOn)
                    SoundPlayer.PlayClipWithRandomPitch(damageSound, new Vector3(0, 0, 0), new Vector2(-0.3f, 0.3f));
            }
        }
        // The death path is reached by reusing OnCollisionEnter. If the same tag is also in
        // tagDestructions, that call applies another hit and destroys the colliding object.
        if (health < 0)
            OnCollisionEnter(collision);
    }

    void OnCollisionEnter(Collision collision) {
        foreach (var tag in tagDestructions) {
            if (collision.gameObject.tag == tag) {
                health--;
                GameObject impactObj = Instantiate(blastImpactExplosion);
                impactObj.transform.position = collision.gameObject.transform.position;

                if (explosionObject != null) {
                    GameObject expObj = Instantiate(explosionObject);
                    expObj.transform.position = transform.position;
                    expObj.transform.eulerAngles = transform.eulerAngles;
                }

                if (Global.soundOn)
                    SoundPlayer.PlayClipWithRandomPitch(damageSound, new Vector3(0, 0, 0), new Vector2(-0.3f, 0.3f));
                Destroy(collision.gameObject);
                blastHealthBar.SetActive(true);
            }
        }

        // Death needs health strictly below zero. With maxHealth 3, single hits go 3, 2, 1, 0, -1,
        // so the fourth hit kills.
        if (health < 0) {
            BlastBehaviour blastb = collision.collider.GetComponent<BlastBehaviour>();
                if (Global.soundOn)
                    SoundPlayer.PlayClipWithRandomPitch(explosionSound, new Vector3(0, 0, 0), new Vector2(-0.2f, 0.2f));

            if (create != null) {
                GameObject createdGm = Instantiate(create);
                createdGm.transform.position = transform.position;
            }

            // Example: playersSpeed 7 gives 1 + floor(1.4) = 2 points.
            int point = 1 + Mathf.FloorToInt(0.2f * Global.playersSpeed);
            // Points are credited only when the collider carries a BlastBehaviour, whose player
            // field indexes playerDataContainers. The popup is shown either way.
            if (blastb != null) {
                Global.playerDataContainers[blastb.player].points += point;
            }

            GameObject pointObj = Instantiate(pointShower);
            pointObj.GetComponentInChildren<TextMesh>().text = "+"+ point;
            pointObj.transform.position = transform.position;

            Destroy(gameObject);
        }
    }
}
