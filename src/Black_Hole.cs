/*
 * Teleports any Player that enters the trigger to a randomly chosen entry of possibleSpawns. When
 * the GR object's Game_Rules has mapHazards off, Awake instead lifts the hole one unit and makes
 * its BoxCollider solid.
 */
using UnityEngine;

public class Black_Hole : MonoBehaviour
{
    public Transform[] possibleSpawns;

    void Awake()
    {
        if (GameObject.FindWithTag("GR") != null)
        {

            if (GameObject.FindWithTag("GR").GetComponent<Game_Rules>().mapHazards == false)
            {
                gameObject.transform.position = Vector3.up + gameObject.transform.position;

                GetComponent<BoxCollider>().isTrigger = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Integer Random.Range excludes its upper bound, so any index of possibleSpawns can be
            // drawn; the array needs at least one entry.
            int spawn = Random.Range(0,possibleSpawns.Length);

            other.transform.position = possibleSpawns[spawn].position;
        }


    }

}
