/*
 * Spawns prefabs from Creator's position at intervals, picking one by weighted random draw. Start
 * totals the weights. Update advances a timer scaled by game speed, player speed and difficulty.
 * When the timer passes timerTimer, Update draws a number in that total and instantiates the entry
 * whose cumulative weight band contains it.
 */
using UnityEngine;

public class LaneBehaviour : MonoBehaviour {

    /// <summary>
    /// One spawnable prefab and its relative weight. Weights need not sum to 1, because Start
    /// totals them.
    /// </summary>
    [System.Serializable]
    public struct CreatedObject {
        public GameObject gameObject;
        public float probability;
    }

    public GameObject[] LanePoints;
    public CreatedObject[] createdObjects;
    public float timerTimer = 40f;
    private float timerTime;
    public GameObject Creator;
    public bool taken;

    /// <summary>
    /// Sum of all weights; the random draw in Update ranges up to this value.
    /// </summary>
    float maximumPossibility;

	// Use this for initialization
	void Start () {
        maximumPossibility = 0f;
        for (int i = 0; i < createdObjects.Length; i++) {
            maximumPossibility += createdObjects[i].probability;
        }
	}
	
	// Update is called once per frame
	void Update () {


        // The timer is frozen until the game has started. It is also frozen when difficulty casts
        // to 0, so no spawns happen at that difficulty.
        if (Global.gameStarted > 0f && Global.difficulty > 0) {
            // Example: deltaTime 0.02, gameSpeed 1, playersSpeed 2 and difficulty 2 add 0.08 per
            // frame, so the default 40 is passed after about 500 frames.
            timerTime += Time.deltaTime * Global.gameSpeed * Global.playersSpeed * (int)Global.difficulty;
        }

        if (timerTime > timerTimer) {
            timerTime = 0;

            float chosen = Random.Range(0, maximumPossibility);

            float addtive = 0f;

            for (int i = 0; i < createdObjects.Length; i++) {
                addtive = 0f;


                for (int g = 0; g < i; g++) {
                    addtive += createdObjects[g].probability;
                }
                

                // Example: weights 1 and 3 give a total of 4, and a draw of 2.5 falls in the
                // second band (1 to 4). An entry with a null prefab still takes up its band but
                // spawns nothing.
                if (chosen > addtive && chosen < addtive+createdObjects[i].probability && createdObjects[i].gameObject != null) {
                    Instantiate(createdObjects[i].gameObject, Creator.transform.position, new Quaternion());
                }

                addtive += createdObjects[i].probability;
            }



        }
	}
}
