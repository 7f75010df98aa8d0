/*
 * Drives a bullet that bounces off walls a limited number of times. On each physics step it resets
 * its velocity along the local up axis. It then casts a 0.5-unit ray ahead against whatIsWall.
 * While richotimes is not zero, a hit reflects the heading off the wall normal, uses up one
 * bounce, plays the ricochet sound and marks the bullet as bounced. Update then applies the tip
 * material and damage that match that state. OnTriggerEnter handles wall contact only after the
 * bounces run out, and handles enemy players and bullets like a plain projectile.
 */
using UnityEngine;

public class Richo_Bullet: MonoBehaviour
{
    public float speed;
    public float damage;
    public float baseDamage;
    public float bounceDamage;
    public bool bounceDamageOn;
    bool hasBounced;
    public Material bouncedMaterial;
    public Material unbounceMaterial;

    public GameObject tips;
    public int otherBulletDamage;

    public GameObject [] ttips;
    public LayerMask[] playernot;
    public LayerMask whatIsWall;

    public GameObject ps;
    public GameObject audioObject;

    public AudioSource source;
    public AudioClip ricoSound;
    public AudioClip explodeSound;
    public AudioClip hitPlayerSound;

    public float maxVolume;
    public float minVolume;

    public int richotimes;

    public float rot;

    Material_DataBase md;
    Team tm;
    Rigidbody rb;
    private void Awake()
    {
        // With bounceDamageOn, the tip objects come from the Bullet_Health on the same object;
        // otherwise ttips keeps its inspector value.
        if(bounceDamageOn)
        {
            damage = baseDamage;
            ttips = GetComponent<Bullet_Health>().tips;
        }
        tm = gameObject.GetComponent<Team>();
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame and sets damage to baseDamage or bounceDamage whether or not
        // bounceDamageOn is set.
        if (!hasBounced)
        {
            damage = baseDamage;
            foreach (GameObject t in ttips)
            {
                t.GetComponent<MeshRenderer>().material = unbounceMaterial;
            }
        }
        else if (hasBounced)
        {
            foreach (GameObject t in ttips)
            {
                t.GetComponent<MeshRenderer>().material = bouncedMaterial;
            }
            damage = bounceDamage;
        }
    }
    private void FixedUpdate()
    {
        rb.velocity = transform.up * speed;

        Ray ray = new Ray(transform.position, transform.up);

        // A negative starting richotimes never reaches zero, so that bullet reflects off every
        // wall it meets.
        if(Physics.Raycast(ray, out RaycastHit hit, 0.5f, whatIsWall)&&richotimes!=0)
        {
            Vector3 reflect = Vector3.Reflect(ray.direction, hit.normal);

            // The angle makes local up match the reflected direction. Example: reflect (1,0,0)
            // gives atan2(0,1)=0 and rot=90, which turns up to (1,0,0). Reflect (0,0,-1) gives
            // atan2(-1,0)=-90 and rot=180, which turns up to (0,0,-1). The reflection's y
            // component is ignored.
            rot = (90 - (Mathf.Atan2(reflect.z, reflect.x)) * Mathf.Rad2Deg);

            // The X angle of 90 lays the up axis flat in the horizontal plane, and rot then turns
            // it about Y.
            transform.eulerAngles = new Vector3(90f, rot, 0f);
            richotimes -= 1;
            source.PlayOneShot(ricoSound, Random.Range(minVolume, maxVolume));

            // Once set, the flag is never cleared, so the bullet keeps its bounced damage and
            // material for good.
            hasBounced = true;
        }

        Debug.DrawRay(transform.position, transform.up, Color.red);

    }
    private void OnTriggerEnter(Collider other)
    {
        //hit wall
        if (other.tag == "Wall")
        {
            // While bounces remain, wall contact is left to the raycast and the bullet survives.
            if (richotimes == 0)
            {
                GameObject boom = Instantiate(audioObject, transform.position, Quaternion.identity);

                boom.GetComponent<AudioSource>().PlayOneShot(explodeSound, Random.Range(minVolume, maxVolume));
                
                GameObject impact = Instantiate(ps, transform.position, Quaternion.identity);

                ParticleSystem psd = impact.GetComponent<ParticleSystem>();
                var main = psd.main;

                if (other.GetComponent<MeshRenderer>() != null)
                {
                    Color wallColor = other.GetComponent<MeshRenderer>().material.color;

                    main.startColor = wallColor.gamma;
                }

                Destroy(gameObject);
            }
        }
        //hit player
        if (other.tag == "Player" && other.gameObject.GetComponent<Team>().player != tm.player)
        {
            GameObject hitPlayer = Instantiate(audioObject, transform.position, Quaternion.identity);

            hitPlayer.GetComponent<AudioSource>().PlayOneShot(hitPlayerSound, Random.Range(minVolume, maxVolume));

            // The damage dealt is whichever value Update chose last, base or bounced.
            other.gameObject.GetComponent<Health>().DoDamage(damage, tm.player);
            
            GameObject impact = Instantiate(ps, transform.position, Quaternion.identity);
            
            ParticleSystem psd = impact.GetComponent<ParticleSystem>();

            var main = psd.main;

            Color mod = other.GetComponent<Health>().origanalMaterial.color;

            main.startColor = mod.gamma;
            
            

            Destroy(gameObject);
        }
        //hit bullet
        if (other.tag == "Bullet" && other.gameObject.GetComponent<Team>().player != tm.player)
        {
            GameObject hitbUllet = Instantiate(audioObject, transform.position, Quaternion.identity);

            hitbUllet.GetComponent<AudioSource>().PlayOneShot(explodeSound, Random.Range(minVolume, maxVolume));

            // Another team's bullet takes otherBulletDamage, and this bullet is destroyed whatever
            // that bullet's health is.
            other.gameObject.GetComponent<Bullet_Health>().DealDamage(otherBulletDamage);
            
            GameObject impact = Instantiate(ps, transform.position, Quaternion.identity);
            
            ParticleSystem psd = impact.GetComponent<ParticleSystem>();

            var main = psd.main;

            main.startColor = other.GetComponent<Bullet_Health>().origanalMaterial.color.gamma;
            
            

            Destroy(gameObject);
        }
    }
}
