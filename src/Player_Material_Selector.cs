/*
 * Colours a player model for its team. Every renderer in primary gets the player's main material
 * and every renderer in accent gets the accent material. Both are read from a Material_DataBase
 * found by tag "MD" and chosen by Team.player. Awake does this on spawn, and UpdateColors repeats
 * it after the player number changes. Numbers outside 1 to 4 leave the materials as they were.
 */
using UnityEngine;

public class Player_Material_Selector : MonoBehaviour
{
    public MeshRenderer[] primary;
    public MeshRenderer[] accent;
    Material_DataBase md;
    public Team tm;

    void Awake()
    {//on spawn set the material of the player to its team
        tm = GetComponent<Team>();
        // Without an MD object, Awake leaves all materials untouched.
        if(GameObject.FindWithTag("MD") != null)
        {
            md = GameObject.FindWithTag("MD").GetComponent<Material_DataBase>();
            foreach(MeshRenderer mr in accent)
            {
                // Player 2 picks p2A here and p2 in the primary loop below.
                if (tm.player == 1)
                {
                    mr.material = md.p1A;
                }
                else if (tm.player == 2)
                {
                    mr.material = md.p2A;
                }
                else if (tm.player == 3)
                {
                    mr.material = md.p3A;
                }
                else if (tm.player == 4)
                {
                    mr.material = md.p4A;
                }
            }
            foreach (MeshRenderer mr in primary)
            {
                if (tm.player == 1)
                {
                    mr.material = md.p1;
                }
                else if (tm.player == 2)
                {
                    mr.material = md.p2;
                }
                else if (tm.player == 3)
                {
                    mr.material = md.p3;
                }
                else if (tm.player == 4)
                {
                    mr.material = md.p4;
                }
            }
        }
        
    }

    /// <summary>
    /// This path needs an object tagged MD to exist whenever it is called.
    /// </summary>
    public void UpdateColors()
    {
        // Team is fetched again so that the current player value is the one read.
        tm = GetComponent<Team>();
        md = GameObject.FindWithTag("MD").GetComponent<Material_DataBase>();
        foreach (MeshRenderer mr in primary)
        {
            if (tm.player == 1)
            {
                mr.material = md.p1;
            }
            else if (tm.player == 2)
            {
                mr.material = md.p2;
            }
            else if (tm.player == 3)
            {
                mr.material = md.p3;
            }
            else if (tm.player == 4)
            {
                mr.material = md.p4;
            }
        }

        foreach (MeshRenderer mr in accent)
        {
            if (tm.player == 1)
            {
                mr.material = md.p1A;
            }
            else if (tm.player == 2)
            {
                mr.material = md.p2A;
            }
            else if (tm.player == 3)
            {
                mr.material = md.p3A;
            }
            else if (tm.player == 4)
            {
                mr.material = md.p4A;
            }
        }
    }
}
