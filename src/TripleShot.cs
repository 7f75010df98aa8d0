using UnityEngine;

/// <summary>
/// A spread projectile: it flies straight along its up axis, expires after a lifetime, and reacts
/// to walls, enemy players and enemy bullets.
/// </summary>
public class TripleShot : MonoBehaviour
{
    public float timeTillDeath;
    public float speed;
    public float damage; //dmg to player
    public int otherBulletDamage;//dmg to other bullet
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
        // Turns the inspector lifetime in seconds into an absolute expiry time. For example, 2 set
        // at Time.time 10 gives 12.
        timeTillDeath += Time.time;
    }

    void Update()
    {
        if(timeTillDeath < Time.time) //if it is alive for to long kill the bullet
        {
            Destroy(gameObject);
        }
    }

    void FixedUpdate()
    {
        // Velocity is reset every physics step, so nothing else can change this bullet's speed or
        // direction for long.
        rb.velocity = transform.up * speed;      //move the bullet
    }

    void OnTriggerEnter(Collider other)
    {
        

        // Wall hits ignore team. The wall needs a MeshRenderer, because its colour tints the burst
        // of particles.
        if(other.tag == "Wall") //what to do if it hit wall
        {
            GameObject tAo = Instantiate(audioObject, transform.position, Quaternion.identity);
            tAo.GetComponent<AudioSource>().PlayOneShot(explodeSound, Random.Range(minVolume, maxVolume));
            //get its particle effects
            GameObject particleEffect = Instantiate(ps, tips[0].transform.position, Quaternion.identity);
            ParticleSystem ParticleEffect = particleEffect.GetComponent<ParticleSystem>();
            var main = ParticleEffect.main;
            //make its particles match the wall hit
            Color colord = other.GetComponent<MeshRenderer>().material.color;
            // The colour goes through gamma conversion before being used as the particle start
            // colour.
            main.startColor = colord.gamma;
            
            Destroy(gameObject);
        }

        if(other.tag == "Player")//what to do if hit player
        {
            // Hits on players or bullets of the same team are ignored, and the shot keeps going.
            if (other.gameObject.GetComponent<Team>().player != tm.player) //if not team
            {
                GameObject tAo = Instantiate(audioObject, transform.position, Quaternion.identity);
                tAo.GetComponent<AudioSource>().PlayOneShot(hitPlayerSound, Random.Range(minVolume, maxVolume));
                // Passes the shooter's player number so Health can credit the damage.
                other.gameObject.GetComponent<Health>().DoDamage(damage, tm.player); //do the dmg
               
                //get its particle effects
                GameObject particleEffect = Instantiate(ps, gameObject.transform.position, Quaternion.identity);
                ParticleSystem ParticleEffect = particleEffect.GetComponent<ParticleSystem>();
                var main = ParticleEffect.main;
                //make its particles match the player hit
                Color colord = other.gameObject.GetComponent<Health>().origanalMaterial.color;
                main.startColor = colord.gamma;
                
                Destroy(gameObject);
            }
        }

        if(other.tag == "Bullet")//what to do if it hit a bullet
        {
            // Only bullets that carry both Team and Bullet_Health can be damaged here.
            if (other.gameObject.GetComponent<Team>().player != tm.player) //if not same team
            {
                GameObject tAo = Instantiate(audioObject, transform.position, Quaternion.identity);
                tAo.GetComponent<AudioSource>().PlayOneShot(explodeSound, Random.Range(minVolume, maxVolume));
                other.gameObject.GetComponent<Bullet_Health>().DealDamage(otherBulletDamage); //damage the bullet it hit
                
                //get its particle effects
                GameObject particleEffect = Instantiate(ps, transform.position, Quaternion.identity);
                ParticleSystem ParticleEffect = particleEffect.GetComponent<ParticleSystem>();
                var main = ParticleEffect.main;
                //make its particles match the bullet hit
                main.startColor = other.GetComponent<Bullet_Health>().origanalMaterial.color.gamma;
                
                Destroy(gameObject);
            }
        }
    }
}
