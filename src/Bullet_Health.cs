/*
 * Gives a bullet hit points, a team tint and a short red flash when hit. UpdateTeam finds the
 * scene object tagged MD to get its material table. For team numbers 1 to 4, it paints every
 * renderer in mr with that team's bullet material. Unless richobullet is set, it also moves every
 * tip object onto layer 14, 15, 16 or 17. Any other team number keeps the existing materials and
 * layers. DealDamage lowers health and swaps in damagedMaterial. Update destroys the bullet at
 * zero health and restores origanalMaterial once the flash time has passed.
 */
using UnityEngine;

public class Bullet_Health : MonoBehaviour

{
    public int health;
    public Material damagedMaterial;
    public Material origanalMaterial;
    /// <summary>
    /// Flash length in seconds: a hit at Time.time 5.0 restores the original on the first Update
    /// after 5.1.
    /// </summary>
    float timeBeingRed = 0.1f;
    float nextChangeToOriganalMaterial;

    public GameObject[] tips;
    public MeshRenderer[] mr;

    public bool richobullet;

    public LayerMask[] playernot;

    Material_DataBase md;
    Team tm;
    void Awake()
        
    {
        UpdateTeam();
        
        // Re-read after UpdateTeam so the flash can restore the player tint it just applied.
        origanalMaterial = mr[0].material;
    }

    /// <summary>
    /// Public so it can be called again after the Team component changes; it repeats the MD lookup
    /// each time.
    /// </summary>
    public void UpdateTeam()
    {
        md = GameObject.FindWithTag("MD").GetComponent<Material_DataBase>();
        tm = gameObject.GetComponent<Team>();

        if (tm.player == 1)
        {
            foreach (MeshRenderer m in mr)
            {
                m.material = md.p1B;
            }
            
                if(!richobullet)
                {
                    foreach (GameObject w in tips)
                    {

                        w.layer = 14;

                    }
                }
            
        }
        else if (tm.player == 2)

        {
            foreach (MeshRenderer m in mr)
            {
                m.material = md.p2B;
            }
            if (!richobullet)
            {
                foreach (GameObject w in tips)
                {
                    w.layer = 15;
                }
            }
        }
        else if (tm.player == 3)

        {
            foreach (MeshRenderer m in mr)
            {
                m.material = md.p3B;
            }
            if (!richobullet)
            {
                foreach (GameObject w in tips)
                {
                    w.layer = 16;
                }
            }
        }
        else if (tm.player == 4)

        {
            foreach (MeshRenderer m in mr)
            {
                m.material = md.p4B;
            }
            if (!richobullet)
            {
                foreach (GameObject w in tips)
                {
                    w.layer = 17;
                }
            }
        }

        // Records the team tint as the material the damage flash returns to.
        if (mr[0].material != null)
        {
            origanalMaterial = mr[0].material;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Destroy takes effect at the end of the frame, so the rest of this Update still runs.
        if (health <= 0)
        {
            Destroy(gameObject);
        }
        // The inequality check stops the material from being reassigned every frame once it is
        // restored.
        if (nextChangeToOriganalMaterial < Time.time && mr[0].material != origanalMaterial)
        {
            mr[0].material = origanalMaterial;
        }
    }
    /// <summary>
    /// Health is not clamped, so it can go negative; the next Update removes the bullet.
    /// </summary>
    public void DealDamage(int damage)
    {
        health -= damage;

        nextChangeToOriganalMaterial = timeBeingRed + Time.time;

        mr[0].material = damagedMaterial;
    }
}
