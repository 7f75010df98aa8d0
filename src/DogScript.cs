/*
 * Removes this object on load once Game_Rules marks the dog dead.
 */
using UnityEngine;

public class DogScript : MonoBehaviour
{
    void Awake()
    {
        if(GameObject.FindWithTag("GR").GetComponent<Game_Rules>().aliveDog == false)
        {
            Destroy(gameObject);
        }
    }
}
