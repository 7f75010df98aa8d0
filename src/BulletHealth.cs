using UnityEngine;

/// <summary>
/// Hit points for a projectile; it is destroyed on the first frame its health is zero or below.
/// </summary>
public class BulletHealth : MonoBehaviour
{
    public float health;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (health <= 0)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// No lower clamp, so health can go negative; destruction happens in Update.
    /// </summary>
    public void DealDamgage(float damage)
    {
        health -= damage;
    }
}
