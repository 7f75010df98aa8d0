/*
 * A map-hazard turret. Each frame it turns toward the nearest object tagged Player, and once
 * nextShot has passed it fires a shot with a muzzle effect and a randomly pitched-volume sound.
 * Game_Rules can switch it off in Awake; with no Game_Rules object it stays on.
 */
using UnityEngine;

public class E_Turret : MonoBehaviour
{
    public float shotSpeed;
    /// <summary>
    /// Public, so its inspector value delays the very first shot.
    /// </summary>
    public float nextShot;
    public Transform shotSpawn;
    public GameObject shootEffect;

    public GameObject shot;
    public AudioClip shotsound;
    public AudioSource soundEffectsSource;
    public float minShootVol;
    public float maxShootVol;

    public bool on = true;

    void Awake()
    {
        if(GameObject.FindWithTag("GR") != null)
        {
            //if the game rules say i should not be active
            if(GameObject.FindWithTag("GR").GetComponent<Game_Rules>().mapHazards == false)
            {
                on = false;
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (on == true)
        {
            GameObject[] singlePlayer = GameObject.FindGameObjectsWithTag("Player");
            // Needs at least one Player. The loop starts from the first one and keeps whichever is
            // closer.
            GameObject target = singlePlayer[0];

            foreach (GameObject theTarget in singlePlayer)
            {
                if(Vector3.Distance(target.transform.position, transform.position) > Vector3.Distance(transform.position, theTarget.transform.position))
                {
                    target = theTarget;
                }
            }

            transform.LookAt(target.transform);

            if (nextShot < Time.time)
            {
                SHoot();
            }
        }
    }

    public void SHoot()
    {
        // The shot is pitched 90 degrees on X and takes only the turret's yaw, so it lies flat
        // whatever the turret's tilt.
        GameObject bulletClone = Instantiate(shot, shotSpawn.position, Quaternion.Euler(new Vector3(90, transform.rotation.eulerAngles.y, 0)));

        GameObject shootEffects = Instantiate(shootEffect, shotSpawn.position, transform.rotation);
        shootEffects.transform.parent = transform;
        // With shotSpeed 2, the next shot comes two seconds after this one.
        nextShot = Time.time + shotSpeed;
        soundEffectsSource.PlayOneShot(shotsound, Random.Range(minShootVol, maxShootVol));
    }

}
