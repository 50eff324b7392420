/*
 * Moves and turns an object along a list of waypoint transforms while the game runs, starting at
 * index 1. On reaching a target it moves on to the next, wrapping to the first when goesBack is
 * set and otherwise stopping after the last.
 */
using UnityEngine;

public class WaypointFollower : MonoBehaviour {
    public int currentWayPoint=1;
    public Vector3 addedTranslation = new Vector3(0,0,0);
    public float speed = 200f;
    public Transform[] wayPointList;

    public float rotSpeed=0.5f;

    public bool goesBack=true;

    Transform targetWayPoint;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Global.gameStarted > 0 && currentWayPoint < wayPointList.Length)
        {
            if (targetWayPoint == null)
            {
                targetWayPoint = wayPointList[currentWayPoint];
            }

            walk();
        }
    }

    void walk()
    {
        Vector3 rotatedAdd;
        rotatedAdd = new Vector3();

        if (currentWayPoint < wayPointList.Length && wayPointList[currentWayPoint] != null)
        {
               // The offset is turned toward the waypoint's position vector by at most 1 radian,
               // and its length changes by at most 1.
               rotatedAdd = Vector3.RotateTowards(addedTranslation, wayPointList[currentWayPoint].position, 1, 1);
        }

        if (targetWayPoint!=null)
        {

            transform.forward = Vector3.RotateTowards(transform.forward, (targetWayPoint.position + rotatedAdd) - transform.position, speed * Time.deltaTime * rotSpeed, 0.0f);
            // The step is speed × deltaTime × gameSpeed, so 200 with a 0.016 s frame moves 3.2
            // units. MoveTowards lands exactly on the target when it is within one step, which the
            // equality check relies on.
            transform.position = Vector3.MoveTowards(transform.position, targetWayPoint.position + rotatedAdd, speed * Time.deltaTime * Global.gameSpeed);

            if (transform.position == (targetWayPoint.position+ rotatedAdd))
            {
                currentWayPoint += 1;

                if (currentWayPoint >= wayPointList.Length&& goesBack)
                {
                    currentWayPoint = 0;
                }

                if (currentWayPoint < wayPointList.Length)
                {
                    targetWayPoint = wayPointList[currentWayPoint];
                }
            }
        }
    }
}
