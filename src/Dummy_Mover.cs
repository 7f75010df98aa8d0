/*
 * Patrols back and forth between t1 and t2 at speed, turning 180 degrees each time it arrives.
 */
using UnityEngine;

public class Dummy_Mover : MonoBehaviour
{
    public Transform t1;
    public Transform t2;
    public Vector3 target;
    public float speed;

    void Awake()
    {
        
        // Unparenting keeps both waypoints fixed in the world instead of travelling along with
        // this object.
        t1.parent = null;
        t2.parent = null;
        target = t1.position;
    }

    void Update()
    {
        float step = speed * Time.deltaTime; // calculate distance to move
        if (transform.position != target)
        {
            
            // MoveTowards never overshoots, so the last step lands exactly on target and the
            // arrival branch can run.
            transform.position = Vector3.MoveTowards(transform.position, target, step);
        }
        else if (transform.position == target)
        {
            
            if(target == t1.position)
            {
                target = t2.position;
            }
            else if(target == t2.position)
            {
                target = t1.position;
            }
            transform.Rotate(new Vector3(0, 180, 0));
        }
    }
}
