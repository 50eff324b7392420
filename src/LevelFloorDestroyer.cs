using UnityEngine;

public class LevelFloorDestroyer : MonoBehaviour {

    public float lifeTime = 40f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (Global.inGame) {
            // Lifetime runs down only in game, and faster at higher game and player speeds.
            lifeTime -= Time.deltaTime * Global.gameSpeed * Global.playersSpeed;

            if (lifeTime < 0f) {
                Destroy(gameObject);
            }
        }
    }
}
