/*
 * Lays out a row of copies of one prefab: twenty spaced behind this spawner at start, then a new
 * one each time the last spawned copy has moved almost a full spacing away.
 */
using UnityEngine;

public class SingleCreator : MonoBehaviour {
    public float createDistance=9.7f;

    float timeToCreate;

    public GameObject thingToCreate;

    float frequency;

    GameObject lastCreated;

    // Use this for initialization
    void Start ()
    {
        // With the default spacing, copies go at z, z - 9.7, and on to z - 184.3; none of them is
        // tracked as lastCreated.
        for (int i = 0; i < 20; i++)
        {
            var positioner = new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z-i*createDistance);

            Instantiate(thingToCreate, positioner, Quaternion.identity);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Global.gameStarted > 0) {
            timeToCreate+=Time.deltaTime * Global.gameSpeed*0.147f * Global.playersSpeed*2;

            if (lastCreated==null)
            {
                lastCreated = Instantiate(thingToCreate, this.transform.position, Quaternion.identity);
                timeToCreate = 0;
            } else if(Mathf.Abs(lastCreated.transform.position.z-this.transform.position.z) > createDistance - Global.gameSpeed * Global.playersSpeed/Global.playerMaxSpeed*4)
            {
                // The trigger distance shrinks with speed, so the defaults give 9.7 - 4/75.5 × 4 ≈
                // 9.49. The new copy goes one spacing beyond the last copy's current z, and
                // createPeriod counts these spawns.
                Global.createPeriod++;
                //create
                var positioner = new Vector3(this.transform.position.x,this.transform.position.y,lastCreated.transform.position.z+ createDistance);

                lastCreated = Instantiate(thingToCreate,positioner, Quaternion.identity);
                timeToCreate = 0;
            }
        }
    }
}
