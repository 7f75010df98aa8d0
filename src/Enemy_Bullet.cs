/*
 * Moves a shot along its forward axis at speed. A Wall removes it, while touching a Player or a
 * P1Bullets object deals damage to that object's health component and then removes the shot.
 */
using UnityEngine;

public class Enemy_Bullet : MonoBehaviour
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
        // Velocity is reassigned every frame, so a clone given speed 0, as the second player's
        // bombs are, stays where it was spawned.
        rb.velocity = transform.forward * speed;


    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Wall")
        {
            Destroy(gameObject);
        }
        if (other.tag == "Player")
        {

            other.GetComponent<Player_Health>().DealDamage(damage);

            Destroy(gameObject);

        }
        else if (other.tag == "P1Bullets")
        {
            other.GetComponent<BulletHealth>().DealDamgage(damage);

            Destroy(gameObject);
        }
    }


}
