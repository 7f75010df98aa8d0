/*
 * Removes one hazard object when the GR-tagged Game_Rules has map hazards off, and leaves the
 * scene as it is otherwise. When timetopie is true, it also hands GameMaster the alternate spawn
 * points in place of its own.
 */
using UnityEngine;

public class HazardsSwitcher : MonoBehaviour
{
    public Transform[] alternetSpawnpoints;
    public GameObject destorythis;
    public bool timetopie = true;
    void Awake()
    {
        if (timetopie ==true)
        {
            if (GameObject.FindGameObjectWithTag("GR") != null)
            {
                if (GameObject.FindGameObjectWithTag("GR").GetComponent<Game_Rules>().mapHazards == false)
                {
                    Destroy(destorythis);
                    // GameMaster is looked up by tag GM, so an object with that tag and component
                    // must exist whenever this branch runs.
                    GameObject.FindWithTag("GM").GetComponent<GameMaster>().spawnPoints = alternetSpawnpoints;
                }
            }
        }
        else if (GameObject.FindGameObjectWithTag("GR") != null)
        {
            if (GameObject.FindGameObjectWithTag("GR").GetComponent<Game_Rules>().mapHazards == false)
            {
                Destroy(destorythis);
            }
        }

    }
}
