/*
 * One component controls either player: player1 picks which input names are read, which bullet
 * script the shots use, and which health component is fetched. Update samples input into the
 * public fields, and FixedUpdate acts on them by moving the rigidbody, laying bombs and firing.
 * GameRules.Awake overwrites the speed, damage, fire-rate and bomb values set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class player : MonoBehaviour
{

    public GameRules gr;

    public float speed;

    public float regspeed;

    public float bombCoolDown;

    float nextBomb;

    public float bombDamage;

    public float turnSpeed;

    float nextsupspeed;

    public float speedOfShoot;

    public float damage;

    float nextshoot;


    public float extraSpeed;

    public float extraSpeedTime;

    public float supSpeedReset;

    public int supSpeedCount = 1;

    public float supSpeedCooldown;

    float nextSupSpeedReset;

    Rigidbody rb;

    public GameObject bullet;

    public float bulletSpeed;

    public Transform bulletSpawn;

    public float horizontal;
    public float verticle;
    public bool fire1;
    public bool shift;
    public bool supSpeed;

    public bool player1;

    /// <summary>
    /// This starting value is replaced by GameRules.startingBombs in Awake and on every Reset.
    /// </summary>
    public int bombs = 100;


    public Material origanalMaterial;
    public Material speedyMaterial;

    MeshRenderer mr;

    Player_Health ph;
    Enemy_Health eh;

    public Text bombsText;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();


        mr = GetComponent<MeshRenderer>();
        origanalMaterial = mr.material;


        if (player1)
        {
            ph = GetComponent<Player_Health>();

        }
        else if (!player1)
        {
            eh = GetComponent<Enemy_Health>();
        }

    }

    // Update is called once per frame
    void Update()
    {

        // Player 1 reads Horizontal, Vertical, Jump, Shift and SupSpeed, while the other player
        // reads the same names with a 1 prefix.
        if (player1)
        {
            horizontal = Input.GetAxis("Horizontal");
            verticle = Input.GetAxis("Vertical");
            fire1 = Input.GetButton("Jump");
            shift = Input.GetButton("Shift");
            supSpeed = Input.GetButton("SupSpeed");
        }
        else if (!player1)
        {
            horizontal = Input.GetAxis("1Horizontal");
            verticle = Input.GetAxis("1Vertical");
            fire1 = Input.GetButton("1Jump");
            shift = Input.GetButton("1Shift");
            supSpeed = Input.GetButton("1SupSpeed");

        }



    }



    void FixedUpdate()
    {

        if (!shift)
        {

            // Without shift the player strafes: speed 5 with both axes at 1 gives a diagonal speed
            // of about 7.07.
            rb.velocity = transform.forward * speed * verticle + transform.right * speed * horizontal;

        }
        else if (shift)
        {
            rb.velocity = transform.forward * speed * verticle;

            // With shift held, horizontal turns the player instead of sliding it, by horizontal
            // times turnSpeed degrees per physics step; turnSpeed 3 at a 0.02 s step is 150
            // degrees per second.
            transform.Rotate(new Vector3(0, horizontal * turnSpeed, 0));

        }

        // A bomb needs the SupSpeed button, at least one bomb, the cooldown passed, and movement
        // on either axis.
        if (supSpeed && bombs > 0 && nextBomb < Time.time && verticle != 0 || supSpeed && bombs > 0 && nextBomb < Time.time && horizontal != 0)
        {
            // A bomb is the bullet prefab with speed 0, so it stays put, with bombDamage and 30
            // health that opposing shots wear down. Player 1's prefab needs Bullet and
            // BulletHealth, and the other player's needs Enemy_Bullet and BulletHealth.
            GameObject clone = Instantiate(bullet, bulletSpawn.position, transform.rotation);

            if (!player1)
            {
                clone.GetComponent<Enemy_Bullet>().speed = 0;
                clone.GetComponent<Enemy_Bullet>().damage = bombDamage;
                clone.GetComponent<BulletHealth>().health = 30;

            }
            else if (player1)
            {
                clone.GetComponent<Bullet>().speed = 0;
                clone.GetComponent<Bullet>().damage = bombDamage;
                clone.GetComponent<BulletHealth>().health = 30;
            }

            nextBomb = Time.time + bombCoolDown;

            bombs -= 1;

        }

        if (fire1 && nextshoot < Time.time)
        {
            GameObject clone = Instantiate(bullet, bulletSpawn.position, transform.rotation);

            if (!player1)
            {
                clone.GetComponent<Enemy_Bullet>().speed = bulletSpeed;
                clone.GetComponent<Enemy_Bullet>().damage = damage;
            }
            else if (player1)
            {
                clone.GetComponent<Bullet>().speed = bulletSpeed;
                clone.GetComponent<Bullet>().damage = damage;
            }

            // speedOfShoot is the gap in seconds between shots, so 0.25 allows four shots per
            // second.
            nextshoot = speedOfShoot + Time.time;
        }

        bombsText.text = bombs.ToString();
    }

    /// <summary>
    /// Extra_Bombs calls this on pickup, and the bomb count has no upper limit.
    /// </summary>
    public void AddBombs(int add)
    {

        bombs += add;


    }

}
