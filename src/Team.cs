/*
 * Puts the object on a layer for its player number, with players 1 to 4 giving layers 10 to 13.
 * This happens in Awake and again in UpdateTeam after player is changed at runtime. Player 5 or
 * any other value leaves the layer as it is.
 */
using UnityEngine;

public class Team : MonoBehaviour
{
    [Range(1, 5)]
    public int player;

    void Awake()
    {  //on spawn set the layer of the player to its team layer
        if (player == 1)
        {
            gameObject.layer = 10;
        }
        else if (player == 2)
        {
            gameObject.layer = 11;
        }
        else if (player == 3)
        {
            gameObject.layer = 12;
        }
        else if (player == 4)
        {
            gameObject.layer = 13;
        }
    }

    public void UpdateTeam()
    {
        if (player == 1)
        {
            gameObject.layer = 10;
        }
        else if (player == 2)
        {
            gameObject.layer = 11;
        }
        else if (player == 3)
        {
            gameObject.layer = 12;
        }
        else if (player == 4)
        {
            gameObject.layer = 13;
        }
    }
}
