/*
 * When the GR-tagged Game_Rules has map hazards off, destroys every object in lights and switches
 * onlight on.
 */
using UnityEngine;

public class HazardControllerDark : MonoBehaviour
{
    public GameObject[] lights;
    public GameObject onlight;

    private void Awake()
    {
        // Without a GR object the lights stay as they are.
        if (GameObject.FindGameObjectWithTag("GR") != null)
        {
            if (GameObject.FindGameObjectWithTag("GR").GetComponent<Game_Rules>().mapHazards == false)
            {
                foreach(GameObject g in lights)
                {
                    Destroy(g);
                    // This runs inside the loop, so with an empty lights array onlight is not
                    // switched on.
                    onlight.SetActive(true);
                }
            }
        }
    }
}
