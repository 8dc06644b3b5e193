/*
 * Moves the object at a constant speed toward each waypoint in turn and loops back to the first
 * after the last.
 */
using UnityEngine;

public class MonsterMove : MonoBehaviour
{
    
    public float speed;
    public Transform[] waypoints;

    private Transform target;
    private int destPoint = 0;

    
    void Start()
    {   
        target = waypoints[0];
    }

    
    void Update()
    {
        Vector3 dir = target.position - transform.position;
        transform.Translate(dir.normalized * speed * Time.deltaTime, Space.World);

        // Within 0.3 units the next waypoint becomes the target, and the modulo wraps it: with 3
        // waypoints, index 2 goes to 0.
        if(Vector3.Distance(transform.position, target.position) < 0.3f) {
            destPoint = (destPoint + 1) % waypoints.Length;
            target = waypoints[destPoint];
        }
    }
}
