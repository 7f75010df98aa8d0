using UnityEngine;

/// <summary>
/// Hazard floor that alternates between resting for timeDown, then risen for timeUp. The lights
/// switch on warningTime seconds into the down phase, as a warning.
/// </summary>
public class Rising_Tide_DeathMover : MonoBehaviour
{
    public float rateoftravel;

    public bool down = true;
    bool goingdown = true;

    public Transform Destination;
    public Vector3 restingpoint;

    public float warningTime;
    public float nextTurnOnLights;

    public float timeDown;
    public float timeUp;
    public float nextup;
    public float nextdown;

    public MeshRenderer[] lights;
    public Material onmat;
    public Material offmat;

    void Awake()
    {
        // The starting position is where the floor rests while down.
        restingpoint = transform.position;
        nextup = Time.time + timeDown;
        nextTurnOnLights = warningTime + Time.time;
    }

    void Update()
    {
        if(down == true && nextup < Time.time) //go up if it has been down long enough
        {
            goingdown = false;
            down = false;
            nextdown = timeUp + Time.time;
        }

        // The lights show only while down and past the warning time. Keep warningTime below
        // timeDown, or they never light.
        if(down == true && nextTurnOnLights < Time.time)//turn the lights on so the player knows when it will come up
        {
            foreach(MeshRenderer mr in lights)
            {
                mr.material = onmat;
            }
        }
        else if(down == true && nextTurnOnLights > Time.time)
        {
            foreach (MeshRenderer mr in lights)
            {
                mr.material = offmat;
            }
        }

        if (down == false && nextdown < Time.time)//if it has been up long enough go back down
        {
            goingdown = true;
            down = true;
            nextup = timeDown + Time.time;
            nextTurnOnLights = warningTime + Time.time;
        }



        // Moves at most rateoftravel units per second, so the floor still moves toward its goal
        // after the phase flips.
        if (goingdown == true)//go down and stay there
        {
            float step = Time.deltaTime * rateoftravel;
            transform.position = Vector3.MoveTowards(transform.position, restingpoint, step);
        }
        else if (goingdown == false)//go up and stay there
        {
            float step = Time.deltaTime * rateoftravel;
            transform.position = Vector3.MoveTowards(transform.position, Destination.transform.position, step);
        }
    }


}
