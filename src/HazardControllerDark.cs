using UnityEngine;

/// <summary>
/// Without map hazards, destroys the hazard lights and turns on onlight in their place.
/// </summary>
public class HazardControllerDark : MonoBehaviour
{
    public GameObject[] lights;
    public GameObject onlight;

    private void Awake()
    {
        // FindGameObjectWithTag returns null when no GR object exists, so this check does not
        // guard against a missing GR object.
        if (GameObject.FindGameObjectWithTag("GR").GetComponent<Game_Rules>() != null)
        {
            if (GameObject.FindGameObjectWithTag("GR").GetComponent<Game_Rules>().mapHazards == false)
            {
                foreach(GameObject g in lights)
                {
                    Destroy(g);
                    // This is inside the loop, so onlight is only turned on when lights has at
                    // least one entry.
                    onlight.SetActive(true);
                }
            }
        }
    }
}
