/*
 * Tracks player1's health and shows damagedMaterial after each hit. Once health reaches zero it
 * reports a win for player 2 to GameRules.
 */
using UnityEngine;

public class Player_Health : MonoBehaviour
{

    public float health;

    public GameRules gr;

    public Material damagedMaterial;

    public Material origanalMaterial;

    float nextChangeToOriganalMaterial;

    /// <summary>
    /// The damaged look lasts ten seconds, against 0.02 in Enemy_Health, and each new hit restarts
    /// the count from that hit.
    /// </summary>
    float timeBeingRed = 10;

    MeshRenderer mr;

    public bool sentmessage;

    void Awake()
    {

        mr = GetComponent<MeshRenderer>();

        origanalMaterial = mr.material;

    }

    // Update is called once per frame
    void Update()
    {

        if (health <= 0 && !sentmessage)
        {
            // Reported once; GameRules.Reset clears sentmessage for the next round.
            sentmessage = true;

            gr.SomeoneWon(2);
        }


        // The material is restored on the first frame after the deadline; a hit at 3.0 s restores
        // it just after 13.0 s.
        if (nextChangeToOriganalMaterial < Time.time && mr.material != origanalMaterial)
        {
            mr.material = origanalMaterial;
        }

    }

    public void DealDamage(float damage)
    {
        health -= damage;

        nextChangeToOriganalMaterial = timeBeingRed + Time.time;

        mr.material = damagedMaterial;

        Debug.Log("TakenDamage");
    }

}
