/*
 * Aims at the Player-tagged object found in Awake. Every rateOfFire seconds it fires an
 * Enemy_Bullet clone along its facing, with bulletSpeed and damage set.
 */
using UnityEngine;

public class Turret : MonoBehaviour
{

    GameObject player;

    public float damage;

    public GameObject bullet;

    public Transform bulletSpawn;

    public float rateOfFire;

    public float bulletSpeed;

    float nextFire;

    void Awake()
    {
        player = GameObject.FindWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(player.transform);

        // nextFire starts at 0, so the first shot comes on the first frame; a rateOfFire of 0.5
        // then gives two shots per second.
        if (nextFire < Time.time)
        {
            GameObject clone = Instantiate(bullet, bulletSpawn.position, transform.rotation);
            clone.GetComponent<Enemy_Bullet>().speed = bulletSpeed;
            clone.GetComponent<Enemy_Bullet>().damage = damage;

            nextFire = Time.time + rateOfFire;
        }
    }
}
