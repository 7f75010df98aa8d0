/*
 * Switches a set of objects off and on every timeToChange seconds, for as long as this component
 * lives. Awake reads Game_Rules from the GR-tagged object and, when mapHazards is false, destroys
 * the objects and this regulator; with no GR object the cycle runs. Update uses the on flag and
 * the nextChange timestamp to flip the whole set at once.
 */
using UnityEngine;

public class ForceFeildRegulator : MonoBehaviour
{
    public float timeToChange;
    private float nextChange;
    public GameObject[] objects;
    private bool on = true;
    void Awake()
    {
        if (GameObject.FindWithTag("GR") != null)
        {
            if (GameObject.FindWithTag("GR").GetComponent<Game_Rules>().mapHazards == false)
            {
                foreach (GameObject ob in objects)
                {
                    Destroy(ob);
                }
                Destroy(this.gameObject);
            }
        }
        // The first switch-off comes timeToChange seconds after Awake.
        nextChange = timeToChange + Time.time;
    }
    // Update is called once per frame
    void Update()
    {
        if (on == true && nextChange < Time.time)
        {
            foreach (GameObject ob in objects)
            {
                ob.SetActive(false);
            }
            nextChange = timeToChange + Time.time;
            on = false;
        }
        // The block above pushes nextChange ahead, so when timeToChange is not negative at most
        // one flip happens per frame.
        if (on == false && nextChange < Time.time)
        {
            foreach (GameObject ob in objects)
            {
                ob.SetActive(true);
            }
            nextChange = timeToChange + Time.time;
            on = true;
        }

    }
}
