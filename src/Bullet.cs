/*
 * Moves a shot along its forward axis at speed. A Wall removes it, while touching an Enemy or a
 * P2Bullets object deals damage to that object's health component and then removes the shot.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float speed;
    public float damage;

    Rigidbody rb;


    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Velocity is reassigned every frame from speed, so a clone given speed 0, as player 1's
        // bombs are, stays where it was spawned.
        rb.velocity = transform.forward * speed;


    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Wall")
        {
            Destroy(gameObject);
        }
        if (other.tag == "Enemy")
        {
            other.GetComponent<Enemy_Health>().DealDamage(damage);

           Destroy(gameObject);
        }
        else if (other.tag == "P2Bullets")
        {
            other.GetComponent<BulletHealth>().DealDamgage(damage);

            Destroy(gameObject);
        }
    }


}
