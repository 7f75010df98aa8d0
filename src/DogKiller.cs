using UnityEngine;

/// <summary>
/// Once this Health reports death, marks the dog as dead in the game rules.
/// </summary>
public class DogKiller : MonoBehaviour
{
    public Health hl;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame after death, so the flag is written again each frame.
        if(hl.hasdied == true)
        {
            GameObject.FindWithTag("GR").GetComponent<Game_Rules>().aliveDog = false;
            Debug.Log("HI");
        }
    }
}
