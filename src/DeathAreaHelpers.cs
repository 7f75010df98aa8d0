using UnityEngine;

/// <summary>
/// An extra trigger volume that feeds the same occupancy array, so one damage zone can span several
/// colliders.
/// </summary>
public class DeathAreaHelpers : MonoBehaviour
{
    public Death_area da;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    /// <summary>
    /// Stay keeps re-marking the player every physics step. This covers leaving one collider while
    /// still inside another.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            da.enteredPlayers[other.GetComponent<Team>().player - 1] = other.gameObject;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            da.enteredPlayers[other.GetComponent<Team>().player - 1] = null;
        }
    }
}
