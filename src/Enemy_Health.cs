using UnityEngine;

/// <summary>
/// Player 2's health; it reports a win for player 1 when health reaches zero and flashes red when
/// hit.
/// </summary>
public class Enemy_Health : MonoBehaviour
{

    public float health;

    public GameRules gr;

    public Material damagedMaterial;

    public Material origanalMaterial;

    float nextChangeToOriganalMaterial;

    /// <summary>
    /// Red lasts only 0.02 s, roughly one or two frames, whereas Player_Health uses 10 s.
    /// </summary>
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

        if (health <= 0)
        {
            // Calls SomeoneWon on every frame health is zero or below; sentmessage is set but
            // never checked here, and GameRules.Reset restoring health is what stops the repeats.
            gr.SomeoneWon(1);

            sentmessage = true;
        }


        // Renderer.material gives an instance, so this comparison may not match the stored
        // original; reassigning it is harmless.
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
    }
}
