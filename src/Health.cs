/*
 * Tracks the hit points of a player or a training dummy and switches it between alive and dead.
 * DoDamage subtracts the damage, flashes damagedMaterial for timeBeingRed seconds and records the
 * attacker in lastHit. Each Update caps health at maxHealth and restores the original material
 * after a flash. The first time health reaches zero, Update hides the body parts and the renderer,
 * shows deadPlayer and freezes the Rigidbody. For a non-dummy it also sets Player.dead and reports
 * the death to the GameMaster. Revive re-enables the body, renderer and physics but leaves health
 * unchanged.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    public float health;
    public float maxHealth;
    public GameObject deadPlayer;

    public GameObject[] body;

    BoxCollider bc;
    MeshRenderer mr;
    Player pl;

    public Material damagedMaterial;
    public Material origanalMaterial;
    float timeBeingRed = 0.1f;
    float nextChangeToOriganalMaterial;

    Rigidbody rb;
    public bool hasdied;

    bool hasChosenOGMaterial;

    public bool dummy;

    Team tm;

    public int lastHit=1;
    /// <summary>
    /// In the editor, any inspector change resets maxHealth to health, so the starting health
    /// becomes the cap.
    /// </summary>
    private void OnValidate()
    {
        maxHealth = health;
    }
    private void Awake()
    {
        bc = GetComponent<BoxCollider>();

        // A dummy takes its renderer from the first body part; a player uses its own object's
        // renderer.
        if (dummy)
        {
            mr = body[0].GetComponent<MeshRenderer>();
        }
        else if (!dummy)
        {
            mr = GetComponent<MeshRenderer>();
        }
        pl = GetComponent<Player>();
        rb = GetComponent<Rigidbody>();
        tm = GetComponent<Team>();
    }
    // Update is called once per frame
    void Update()
    {
        // The material is captured once, on the first Update, and is the restore target for every
        // later flash.
        if (!hasChosenOGMaterial)
        {
            origanalMaterial = mr.material;
            hasChosenOGMaterial = true;
        }
        if(health>maxHealth)
        {
            health = maxHealth;
        }
        // hasdied makes the death sequence run only once, even though health stays at or below
        // zero on later frames.
        if (health<=0 && !hasdied)
        {
            if(!dummy)
            {
                pl.dead = true;
            }

            foreach(GameObject b in body)
            {
                b.SetActive(false);
            }
            mr.enabled=false;

            deadPlayer.SetActive(true);

            rb.constraints = RigidbodyConstraints.FreezeAll;
            // A capsule becomes a trigger, so bullets still detect the corpse; otherwise a
            // MeshCollider is disabled.
            if(gameObject.GetComponent<CapsuleCollider>() != null)
            {
                gameObject.GetComponent<CapsuleCollider>().isTrigger = true;
            }
            else if(GetComponent<MeshCollider>() !=null)
            {
                GetComponent<MeshCollider>().enabled = false;
            }
            hasdied = true;

            // The report is skipped for dummies and when no object is tagged GM.
            if(!dummy && GameObject.FindWithTag("GM")!=null)

            GameObject.FindWithTag("GM").GetComponent<GameMaster>().PlayerDied(tm.player, lastHit);
        }
        if(nextChangeToOriganalMaterial<Time.time && mr.material != origanalMaterial&&origanalMaterial != null)
        {
            mr.material = origanalMaterial;
        }
    }

    public void DoDamage(float damage, int playerThatDamages)
    {
        health -= damage;

        nextChangeToOriganalMaterial = timeBeingRed + Time.time;

        mr.material = damagedMaterial;

        // Stored so that a death detected in a later Update is credited to the last attacker.
        lastHit = playerThatDamages;
    }
    
    public void Revive()
    {
        if(!dummy)
        {
            pl.dead = false;
        }

        foreach(GameObject b in body)
        {
            b.SetActive(true);
        }
        mr.enabled = true;
        deadPlayer.SetActive(false);

        // Clears FreezeAll, then leaves only rotation frozen.
        rb.constraints = RigidbodyConstraints.None;
        rb.constraints = RigidbodyConstraints.FreezeRotation;
        if(!dummy)
        {
            // Only the capsule is restored; a MeshCollider disabled at death stays off.
            gameObject.GetComponent<CapsuleCollider>().isTrigger = false;
        }
        hasdied = false;
    }
}
