/*
 * Drives a Player as a bot by writing into its input fields. Each frame it steers a NavMeshAgent
 * toward target, turns toward it and sets fire inputs, using the hit from a ray that FixedUpdate
 * casts along its facing. Every changeShotTime seconds it rolls a new power shot type, which also
 * sets the range it tries to keep.
 */
using UnityEngine;
using UnityEngine.AI;

public class PBot : MonoBehaviour
{
    public NavMeshAgent ag;

    public Player pl;

    public Transform target;

    public GameObject blank;

    [Header ("Shooting")]
    public int currentshot = 1;
    public float changeShotTime;
    public float sniperRange;
    public float shotgunRange;
    public float standeredRange;
    public float nextChangeShot;
    public float currentRange;
    public LayerMask whatIsPlayer;
    bool targetAquired;
    public RaycastHit hit;


    private void Awake()
    {
        pl = GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        // Targeting sets the destination before Moveing reads the agent's desired velocity;
        // Shooting uses the hit stored by the last FixedUpdate.
        Targeting();
        Moveing();
        Shooting();
    }

    private void FixedUpdate()
    {
        Ray ray = new Ray(pl.shotSpawn.position, transform.forward);
        Debug.DrawRay(pl.shotSpawn.position, transform.forward, Color.red);
        // The ray has no length limit and only tests the layers in whatIsPlayer.
        Physics.Raycast(ray, out hit, Mathf.Infinity, whatIsPlayer);
    }

    public void Targeting()
    {
        ag.SetDestination(target.position);
    }

    public void Shooting()
    {
        //change shot
        if(Time.time > nextChangeShot)
        {
            
            // The int overload excludes the upper bound, so this yields 1, 2 or 3.
            currentshot = Random.Range(1, 4);
            pl.currentPowShot = currentshot;

            // A roll sets both the stopping distance and the firing range; for example, a roll of
            // 2 keeps the bot at sniperRange.
            if (currentshot == 1)
            {
                ag.stoppingDistance = shotgunRange;
                currentRange = shotgunRange;
            }
            else if (currentshot == 2)
            {
                ag.stoppingDistance = sniperRange;
                currentRange = sniperRange;
            }
            else if (currentshot == 3)
            {
                ag.stoppingDistance = standeredRange;
                currentRange = standeredRange;
            }
            nextChangeShot = Time.time + changeShotTime;


        }

        //load powshot
        if(pl.powerShots > 0 && hit.collider != null && hit.collider.gameObject.tag == "Player")
        {
            pl.loadFireSHot = true;
        }
        else
        {
            pl.loadFireSHot = false;
            // This runs every frame with no Player in line, so the rolled stopping distance is
            // lost until the next roll, while currentRange keeps the rolled value.
            ag.stoppingDistance = standeredRange;
        }


        //fire weapon
        if (pl.nextFireB < Time.time && hit.collider != null && hit.collider.gameObject.tag == "Player" && Vector3.Distance(transform.position, target.position) < currentRange + 1||
            pl.nextFireB < Time.time && hit.collider != null && hit.collider.gameObject.tag == "Player" && Vector3.Distance(transform.position, target.position) == currentRange)
        {
            // Fires when the ray hits a Player and the target is within currentRange plus one;
            // with currentRange 10, a distance of 10.5 fires.
            pl.fire1 = true;
        }
        else
        {
            pl.fire1 = false;
        }
        // The sniper power shot fires on fire1Down.
        pl.fire1Down = pl.fire1;
    }

    public void Moveing()
    {

        // The x and z of the desired velocity go unscaled into the left stick axes.
        pl.LHorizontal = ag.desiredVelocity.x;
        pl.LVertical = ag.desiredVelocity.z;

        Debug.Log(ag.desiredVelocity);

        // A copy of blank is spawned at the bot's pose and aimed at the target to read the yaw it
        // needs, then destroyed in the same call.
        GameObject lookHelper = Instantiate(blank, transform.position, transform.rotation);

        lookHelper.transform.LookAt(target);

        Vector3 rotation = lookHelper.transform.eulerAngles;

        Destroy(lookHelper);

        // A dead zone of 3 degrees either side stops turning jitter. The signed difference takes
        // the short way across the 0/360 seam.
        float turn = Mathf.DeltaAngle(transform.eulerAngles.y, rotation.y);
        if(turn < 3 && turn > -3)
        {
            pl.RHorizontal = 0;
        }
        else
        {
            // Outside the dead zone the right stick is fully on: a turn of +40 degrees gives 1,
            // and -40 gives -1.
            if (turn > 0)
            {
                pl.RHorizontal = 1;
            }
            else if (turn < 0)
            {
                pl.RHorizontal = -1;
            }
            else
            {
                pl.RHorizontal = 0;
            }
        }
 
    }
}
