/*
 * Gates two bonus maps in the menu on progress held by CurrentData on the object tagged C. Each
 * frame it rewrites the Menue_Script name and canplay entries for maps 19 and 20. A light drops to
 * intensity 0 while either of them is selected and locked, and is at 3 otherwise.
 */
using UnityEngine;

public class UnlockablMaps : MonoBehaviour
{
    Menue_Script ms;
    public Light lights;
    private void Awake()
    {
        ms = GetComponent<Menue_Script>();
    }
    // Update is called once per frame
    void Update()
    {
        if (ms.map == 19 && GameObject.FindWithTag("C").GetComponent<CurrentData>().dillans != 1 || ms.map == 20 && GameObject.FindWithTag("C").GetComponent<CurrentData>().eggs < 5)
        {
            lights.intensity = 0f;
        }
        else
        {
            lights.intensity = 3f;
        }

        // Map 19 unlocks only when dillans is exactly 1.
        if (GameObject.FindWithTag("C").GetComponent<CurrentData>().dillans != 1)
        {
            ms.mapNames[19] = "Locked";
            ms.canplay[19] = false;
        }
        else if (GameObject.FindWithTag("C").GetComponent<CurrentData>().dillans == 1)
        {
            ms.mapNames[19] = "Dillan The Dinosour";
            ms.canplay[19] = true;
        }

        if (GameObject.FindWithTag("C").GetComponent<CurrentData>().eggs < 5)
        {
            // With 3 eggs, this reads Locked 3/5 Easter Eggs.
            ms.mapNames[20] = "Locked " + GameObject.FindWithTag("C").GetComponent<CurrentData>().eggs.ToString() + "/5 Easter Eggs";
            ms.canplay[20] = false;
        }
        else if (GameObject.FindWithTag("C").GetComponent<CurrentData>().eggs >= 5)
        {
            ms.mapNames[20] = "Easter Egg Hunt!";
            ms.canplay[20] = true;
        }

        // This runs after the egg check, so in mode 1 map 20 stays unplayable even once unlocked.
        if (ms.mode == 1)
        {
            ms.canplay[20] = false;
        }
    }
}
