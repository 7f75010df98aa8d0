/*
 * Tracks the health of the object GameRules uses as player2. It shows damagedMaterial briefly
 * after each hit and reports a win for player 1 to GameRules once health reaches zero.
 */
using UnityEngine;

public class Enemy_Health : MonoBehaviour
{

    public float health;

    public GameRules gr;

    public Material damagedMaterial;

    public Material origanalMaterial;

    float nextChangeToOriganalMaterial;

    float timeBeingRed = 0.02f;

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

            gr.SomeoneWon(1);
        }


        if (nextChangeToOriganalMaterial < Time.time && mr.material != origanalMaterial)
        {
            mr.material = origanalMaterial;
        }

    }

    public void DealDamage(float damage)
    {
        health -= damage;

        // A hit at Time.time 5.00 sets the deadline to 5.02, and the first Update after that puts
        // the original material back.
        nextChangeToOriganalMaterial = timeBeingRed + Time.time;

        mr.material = damagedMaterial;
    }
}
