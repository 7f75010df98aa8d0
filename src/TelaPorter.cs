/*
 * Paired teleporter: a player entering this trigger moves to otherEnd's position and is stored in
 * otherEnd's justTelaported slot for that player, so arriving there does not send them back.
 * Leaving a trigger clears that player's slot on it.
 */
using UnityEngine;

public class TelaPorter : MonoBehaviour
{
    public Transform otherEnd;
    public GameObject blank;
    public GameObject[] justTelaported;

    void Start()
    {
        
    }
    
    void Update()
    {
       
    }

    public void OnTriggerEnter(Collider other)
    {
        // justTelaported needs at least four slots; Team.player counts from 1, so player 1 uses
        // slot 0.
        if (other.tag == "Player" && other.gameObject!=justTelaported[0] && other.gameObject != justTelaported[1] && other.gameObject != justTelaported[2] && other.gameObject != justTelaported[3])
        {
            // Held in the other end's slot until it leaves there, so it is not sent straight back.
            otherEnd.GetComponent<TelaPorter>().justTelaported[other.GetComponent<Team>().player - 1] = other.gameObject;
            other.transform.position = otherEnd.position;
        }
    }
    public void OnTriggerExit(Collider other)
    {
        foreach (GameObject ob in justTelaported)
        {
            if (ob == other.gameObject)
            {
                // The slot comes from the leaving player's Team number, not from the loop
                // position.
                justTelaported[other.gameObject.GetComponent<Team>().player - 1] = null;
            }
        }
    }
}
