/*
 * Drives a projectile that flies in a straight line and decides what happens on contact.
 * FixedUpdate overwrites the Rigidbody velocity on every physics step, so it keeps its speed and
 * heading whatever physics pushes on it. OnTriggerEnter sorts the other collider by tag and
 * handles walls, players of another team and bullets of another team. In each case it spawns
 * audioObject to play a sound at a random volume and spawns a particle burst tinted to match what
 * was struck. Then it destroys itself. Players take damage through Health.DoDamage and bullets
 * through Bullet_Health.DealDamage.
 */
using UnityEngine;

public class BasicProjectile : MonoBehaviour
{
    public float speed;
    public float damage;

    public int otherBulletDamage;

    public GameObject[] tips;
    public LayerMask[] playernot;

    public GameObject ps;
    public GameObject audioObject;

    public AudioClip explodeSound;
    public AudioClip hitPlayerSound;

    public float maxVolume;
    public float minVolume;

    Material_DataBase md;
    Team tm;
    Rigidbody rb;
    private void Awake()
    {
        tm = gameObject.GetComponent<Team>();
        rb = GetComponent<Rigidbody>();

    }

    private void FixedUpdate()
    {
        // Velocity is set along the local up axis, so the bullet's rotation alone sets its
        // direction.
        rb.velocity = transform.up * speed;
    }
    private void OnTriggerEnter(Collider other)
    {
        //hit wall
        if (other.tag == "Wall")
        {
            // The sound plays on a separate spawned object, so it keeps playing after this bullet
            // is destroyed.
            GameObject boom = Instantiate(audioObject, transform.position, Quaternion.identity);

            boom.GetComponent<AudioSource>().PlayOneShot(explodeSound, Random.Range(minVolume, maxVolume));

            // On a wall the burst appears at the first tip rather than at the bullet's centre.
            GameObject impact = Instantiate(ps, tips[0].transform.position, Quaternion.identity);

            ParticleSystem psd = impact.GetComponent<ParticleSystem>();
            var main = psd.main;

            // A wall with no MeshRenderer leaves the particle system's own start colour.
            if (other.GetComponent<MeshRenderer>() != null) 
            {
                Color wallColor = other.GetComponent<MeshRenderer>().material.color;

                main.startColor = wallColor.gamma;
            }

            Destroy(gameObject);
        }
        //hit player
        if (other.tag == "Player" && other.gameObject.GetComponent<Team>().player != tm.player)
        {
            // The shooter's team number decides who gets credit for the hit.
            if(tm.player!=5)
            {
                GameObject hitPlayer = Instantiate(audioObject, transform.position, Quaternion.identity);

                hitPlayer.GetComponent<AudioSource>().PlayOneShot(hitPlayerSound, Random.Range(minVolume, maxVolume));

                // The hit is credited to the shooter's own team number.
                other.gameObject.GetComponent<Health>().DoDamage(damage, tm.player);
                
                GameObject impact = Instantiate(ps, transform.position, Quaternion.identity);

                ParticleSystem psd = impact.GetComponent<ParticleSystem>();

                var main = psd.main;

                Color mod = other.GetComponent<Health>().origanalMaterial.color;

                main.startColor = mod.gamma;
                
                

                Destroy(gameObject);
            }
            else if (tm.player == 5)
            {
                // Same effects as above, but with team number 5.
                GameObject hitPlayer = Instantiate(audioObject, transform.position, Quaternion.identity);

                hitPlayer.GetComponent<AudioSource>().PlayOneShot(hitPlayerSound, Random.Range(minVolume, maxVolume));

                // The credit goes to the target's existing lastHit, so whoever damaged it last
                // keeps credit for a later kill.
                other.gameObject.GetComponent<Health>().DoDamage(damage, other.gameObject.GetComponent<Health>().lastHit);
                
                GameObject impact = Instantiate(ps, transform.position, Quaternion.identity);

                ParticleSystem psd = impact.GetComponent<ParticleSystem>();

                var main = psd.main;

                Color mod = other.GetComponent<Health>().origanalMaterial.color;

                main.startColor = mod.gamma;
                
                

                Destroy(gameObject);
            }
        }
        //hit bullet
        if (other.tag == "Bullet" && other.gameObject.GetComponent<Team>().player != tm.player)
        {
            GameObject hitbUllet = Instantiate(audioObject, transform.position, Quaternion.identity);

            hitbUllet.GetComponent<AudioSource>().PlayOneShot(explodeSound, Random.Range(minVolume, maxVolume));

            // A bullet takes otherBulletDamage, an integer that is separate from damage.
            other.gameObject.GetComponent<Bullet_Health>().DealDamage(otherBulletDamage);
            
            GameObject impact = Instantiate(ps, transform.position, Quaternion.identity);

            ParticleSystem psd = impact.GetComponent<ParticleSystem>();

            var main = psd.main;

            // The burst takes the struck bullet's stored original material colour, not its colour
            // during its flash.
            main.startColor = other.GetComponent<Bullet_Health>().origanalMaterial.color.gamma;
            
            

            Destroy(gameObject);
        }
    }
}
