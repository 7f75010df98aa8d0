/*
 * Drives one tank for players 1 to 4, or for a bot when bot is set. Each frame Update copies
 * keyboard or controller input into the public control fields, scales and toggles the track sound,
 * then turns the tank, fires shots and lays mines and pillars. Two control schemes are available:
 * one button per shot type, or a loading button that spends the shared powerShots. FixedUpdate
 * reads the same stick fields to set the rigidbody velocity. It also refreshes two raycasts:
 * grounded, which Update uses for its constraint choice, and hit, which positions the sniper
 * aimer. nextFireB is a single cooldown for every shot type, and nextDeployable is a single
 * cooldown for both deployables.
 */
using UnityEngine;

/// <summary>
/// The public fields serve as inspector settings and as a per-frame input snapshot. When bot is
/// true, Update writes none of the control fields, so whatever values they already hold steer and
/// fire the tank.
/// </summary>
public class Player : MonoBehaviour
{
    [Header("Enable Stuff")]
    public bool enbumpers = true; //if this is true the right bumpers changes shots
    /// <summary>
    /// Checked only when ReguLarControls is false. When it is off, loadFireSHot is forced false, so
    /// fire1 fires only basic shots and no power shot or aimer can start.
    /// </summary>
    public bool enLoading = true; //if this is true the right y button changes ad enables the loading
    /// <summary>
    /// Checked only when ReguLarControls is false. When it is off, mineButton is cleared every
    /// frame, so no mine is laid in that scheme.
    /// </summary>
    public bool enMines = true; //if this is true the left y button changes ad enables mines

    private int weapon = 1; // 1 is basic shots, 2 is triple shots enable, and 3 is sniper, 4 is richo, 5 is plear, 6 is mine
    /// <summary>
    /// When true, Update reads no device input, and FixedUpdate moves the tank along world axes
    /// instead of along the tank's own facing.
    /// </summary>
    public bool bot; // enanles bot addon scripts
    /// <summary>
    /// Multiplied by the stick value and written straight into the rigidbody velocity every physics
    /// step, so it is units per second at full stick. It is divided by 4 while the sniper aimer is
    /// out.
    /// </summary>
    public float speed; //speed at which the player gos
    public float turnSpeed; //how fast the player turns
    /// <summary>
    /// Whenever the vertical velocity is below zero, this value replaces it, so it has to be
    /// negative to pull the tank downward.
    /// </summary>
    public float fallSpeed; //when the player is falling you can make this changeas to make it sinck to ground faster
    /// <summary>
    /// When true, each shot type has its own button and its own ammo count. When false, holding the
    /// loading button turns fire1 into the power shot chosen by currentPowShot, which is paid from
    /// powerShots.
    /// </summary>
    public bool ReguLarControls;

    [Header("Bullet Settings")]
    //regulerbullet settings
    public GameObject cannon; //this is the cannone for the regler shot. it is used for recoil
    /// <summary>
    /// Each shot moves the cannon by this amount along the cannon's own right axis. For example,
    /// 0.1 shifts it 0.1 units per shot, and the sign sets the direction of the kick.
    /// </summary>
    public float cannonRecoil; //strength of recoil for regler shot
    public Transform shotSpawn; //this is where the blt spawns it is off the end of the cannon
    public GameObject basicShot; //this is the bulet prefab for bilic shot
    public float rateOfFireB; //how fast the basic shot can be fired
    /// <summary>
    /// One cooldown shared by every shot type. Each shot sets it to the current time plus that
    /// shot's own rate, so after a sniper shot even a basic shot waits rateOfSniperShot.
    /// </summary>
    public float nextFireB; // tracks the cooldown time
    [Header("SpecialBulleSettings")]

    //tripleshots
    public GameObject tripleShot; //the bullet for triple shots
    public float rateOfTripleShotFire; //how fast we can fire triple shots
    public bool infanateTripleShots; //if the player has infanate triple shots
    /// <summary>
    /// Decremented on every triple shot, including shots allowed by infanateTripleShots, so with
    /// that flag on the count can fall below zero.
    /// </summary>
    public int tripleShots; //if the player doesnt have infanate triple shots

    //suiper shots
    public GameObject sniperShot; //the sniper shot prefab
    public float rateOfSniperShot; //the rate at which we can fire annother shot after this shot
    public float sniperShotChargeTime; //the cooldonw for charging the sniper shot useing the shot
    public GameObject targetPrefab; //the prefab for the aimer
    /// <summary>
    /// Holds the aimer instance between frames. It is created when aiming starts and destroyed when
    /// the sniper shot fires or aiming is cancelled.
    /// </summary>
    public GameObject target; //ties the aimer to the player on instinaiation
    /// <summary>
    /// While set, it blocks the basic, triple and ricochet shots, and Update moves the aimer to
    /// hit.point every frame.
    /// </summary>
    private bool aiming; // if the player is aiming
    /// <summary>
    /// Records that speed and turnSpeed are currently divided by 4, so whichever block ends aiming
    /// multiplies them back by 4.
    /// </summary>
    private bool speedDown; //the player slows down when charing shots
    /// <summary>
    /// Also used as the mask for the downward grounded ray, so the same layers count as floor and
    /// as aimer stops.
    /// </summary>
    public LayerMask whatIsWall; //if the aimer collidies with any of this stuff it stops on the game object
    /// <summary>
    /// Refreshed in FixedUpdate by a ray from shotSpawn along the tank's forward axis and read in
    /// Update, so the aimer can trail the turret by up to one physics step.
    /// </summary>
    public RaycastHit hit; // this stops the aimer
    public bool infanateSniperShots; // if the player has infanate sniper shots
    public int sniperShots; //this is how many sniper shots the player has

    //richo shot
    public GameObject richoShot; //this is the prefab for the richochet shot
    public float rateOfRichoShot; //how fast this shot can be fired
    public bool infanateRichoShots; //if the player has infanate richoShots
    public int richoShots; //if the player doesnt have infanate

    [Header("PowerShot")]
    //Power shot
    public int powerShots;
    /// <summary>
    /// Selected power shot: 1 is triple, 2 is sniper and 3 is ricochet. R1Down steps it down and
    /// L1Down steps it up, wrapping within 1 to 3. Awake resets it to 1.
    /// </summary>
    public int currentPowShot = 1;
    public bool infanatePowerShots = false;

    [Header("Mine/Pillar Settings")]
    //deployable settings
    public Transform pillerSpawn;
    public Transform mineSpawn;
    public GameObject pillar;
    public GameObject mine;

    public int pillars; //amount of pillars
    public bool infanatePillars; //if they have infanate


    public int mines; //amount of mines
    public bool infanateMines; // if they have infanate

    public float rateOfDeployableSpawn; //how fast they can deploy a mine or a piller
    /// <summary>
    /// Shared by pillars and mines, so laying either one blocks both for rateOfDeployableSpawn
    /// seconds.
    /// </summary>
    private float nextDeployable; // tracks cool down


    [Header("Controls")]
    //player controlls
    public float LHorizontal; // left joy stick horizontal axis
    public float RHorizontal; //right joy sitck horizontal axis
    public float LVertical; //left joy stick vertical axis
    public float RVertical; //right joy stick vertical axis

    public bool pillarButton; //Y button for controllers "for pillar" for keyboard T "for mine" for keyboard T or Y
    public bool mineButton; //same as above

    public bool fire1; // this the "a", "x", or left mouse button bind. for keyboard "A", "S", "Mouse 1"
    public bool fireTriple;
    public bool fireSnippy;
    /// <summary>
    /// The keyboard branch for player 1 does not set this field, so for that player the sniper
    /// release goes through the block that tests !fireSnippy.
    /// </summary>
    public bool fireSnippyUp;
    public bool fireSnippyDown;
    public bool fireRicho;

    public bool fire1Down; //this the the down input for the above line
    public bool fire1Up; // this is the up input for the first line

    /// <summary>
    /// Read from the same button as fireSnippy, so in the loading scheme the sniper button acts as
    /// the loading button. Pressing it also plays reloadSound through the fireSnippyDown check.
    /// </summary>
    public bool loadFireSHot;// controls loading fire shot "R"
    public bool R1; //throws toggle?
    public bool L1; //throws toggle?
    /// <summary>
    /// In the loading scheme, each press steps currentPowShot down, and L1Down steps it up.
    /// </summary>
    public bool R1Down;  //input helper
    public bool L1Down;//input helper

    /// <summary>
    /// Awake overwrites this with the Game_Rules flag whenever an object tagged GR exists.
    /// </summary>
    public bool keyboardControlls; // if this is true the player uses keybourd controlls as set up above

    [Header("audio")]

    public AudioSource trackSource; //plays the track sound
    public AudioSource soundEffectsSource; //plays all other sounds
    public AudioClip shootSound;
    public AudioClip reloadSound;
    public AudioClip deploySound;
    public AudioClip nopeSOund;
    /// <summary>
    /// Each shot plays at a random volume between minShootVol and maxShootVol.
    /// </summary>
    public float maxShootVol; //max volume of shoot sounds
    public float minShootVol; //min volume of shoot sounds
    public float tackVolume; //is the max volume of the track based on its speed its speed is used as the volume

    [Header("Micianious")]

    public bool dead; //stops controll over plahyer
    public GameObject shootEffect; //shooting sound effect for jusces
    public Transform shootEffectSpawn; //where to spawn the shooting sound effect at

    //material stuff
    public MeshRenderer turretMR; //turet mesh rendere
    public Material ogTMat; //ogiunal turet mat
    public Material highMat; //charged up material
    /// <summary>
    /// While Time.time is below this, holding the loading button shows Health's damagedMaterial
    /// instead of highMat. It is set when a power shot is tried with no ammo.
    /// </summary>
    private float nextChangeToNormal; //when turret mats will change time ststem
    public float ettertime; //interval for thta change last pararm

    private Rigidbody rb; // the players rigbody
    /// <summary>
    /// Its player number, 1 to 4, selects the input axis names and the aimer layer and material. It
    /// is also copied onto every spawned shot and deployable.
    /// </summary>
    Team tm;
    /// <summary>
    /// Supplies the per-player aimer materials p1T to p4T.
    /// </summary>
    Material_DataBase md;
    public Transform cameraStand;
    /// <summary>
    /// Written in FixedUpdate by a short downward ray. When the left stick is idle, it decides
    /// which constraint branch Update takes.
    /// </summary>
    private bool grounded;
    public float groundedRayDistance;
    /// <summary>
    /// Caches components and, when an object tagged GR exists, copies its keyboard flag. The result
    /// of FindWithTag("MD") is used without a null check, so an object with that tag carrying
    /// Material_DataBase must exist. Every Player takes the same p1KeybourdControlls value whatever
    /// its player number.
    /// </summary>
    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        tm = GetComponent<Team>();
        md = GameObject.FindWithTag("MD").GetComponent<Material_DataBase>();
        currentPowShot = 1;
        if (GameObject.FindWithTag("GR") != null)
        {
            keyboardControlls = GameObject.FindWithTag("GR").GetComponent<Game_Rules>().p1KeybourdControlls;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // With the keyboard on, player 1 takes the K inputs, and every later player uses the
        // controller set one number lower. Player 2 reads the names ending in 1, player 3 those
        // ending in 2, and player 4 those ending in 3.
        if (keyboardControlls && !bot)
        {
            if (tm.player == 1)
            {
                // This branch reads no RVertical, fireTriple, fireSnippyUp, fireRicho or
                // pillarButton, so those fields keep whatever value they already had.
                LHorizontal = Input.GetAxis("LHorizontalK");
                RHorizontal = Input.GetAxis("RHorizontalK");
                LVertical = Input.GetAxis("LVerticalK");
                fire1 = Input.GetButton("Fire1K");
                fire1Down = Input.GetButtonDown("Fire1K");
                fire1Up = Input.GetButtonUp("Fire1K");
                fireSnippyDown = Input.GetButtonDown("SnippyK");
                fireSnippy = Input.GetButton("SnippyK");
                mineButton = Input.GetButton("MineK");

                // loadFireSHot and fireSnippy share SnippyK. R1 and L1 come from the triple and
                // ricochet keys, so those keys cycle the power shot on the keyboard.
                loadFireSHot = Input.GetButton("SnippyK");
                R1 = Input.GetButton("TripleK");
                L1 = Input.GetButton("RichoK");

                R1Down = Input.GetButtonDown("TripleK");
                L1Down = Input.GetButtonDown("RichoK");
            }
            if (tm.player == 2)
            {
                LHorizontal = Input.GetAxis("LHorizontal1");
                RHorizontal = Input.GetAxis("RHorizontal1");
                LVertical = Input.GetAxis("LVertical1");
                RVertical = Input.GetAxis("RVertical1");

                fire1 = Input.GetButton("Fire11");
                fire1Down = Input.GetButtonDown("Fire11");
                fire1Up = Input.GetButtonUp("Fire11");

                fireTriple = Input.GetButton("Triple1");
                fireSnippy = Input.GetButton("Snippy1");
                fireSnippyUp = Input.GetButtonUp("Snippy1");
                fireSnippyDown = Input.GetButtonDown("Snippy1");

                fireRicho = Input.GetButton("Richo1");

                pillarButton = Input.GetButton("Pillar1");
                mineButton = Input.GetButton("Mine1");

                loadFireSHot = Input.GetButton("Snippy1");
                R1 = Input.GetButton("Triple1");
                L1 = Input.GetButton("Richo1");

                R1Down = Input.GetButtonDown("Triple1");
                L1Down = Input.GetButtonDown("Richo1");
            }
            else if (tm.player == 3)
            {
                LHorizontal = Input.GetAxis("LHorizontal2");
                RHorizontal = Input.GetAxis("RHorizontal2");
                LVertical = Input.GetAxis("LVertical2");
                RVertical = Input.GetAxis("RVertical2");

                fire1 = Input.GetButton("Fire12");
                fire1Down = Input.GetButtonDown("Fire12");
                fire1Up = Input.GetButtonUp("Fire12");

                fireTriple = Input.GetButton("Triple2");
                fireSnippy = Input.GetButton("Snippy2");
                fireSnippyUp = Input.GetButtonUp("Snippy2");
                fireSnippyDown = Input.GetButtonDown("Snippy2");

                fireRicho = Input.GetButton("Richo2");

                pillarButton = Input.GetButton("Pillar2");
                mineButton = Input.GetButton("Mine2");

                loadFireSHot = Input.GetButton("Snippy2");
                R1 = Input.GetButton("Triple2");
                L1 = Input.GetButton("Richo2");

                R1Down = Input.GetButtonDown("Triple2");
                L1Down = Input.GetButtonDown("Richo2");
            }
            else if (tm.player == 4)
            {
                LHorizontal = Input.GetAxis("LHorizontal3");
                RHorizontal = Input.GetAxis("RHorizontal3");
                LVertical = Input.GetAxis("LVertical3");
                RVertical = Input.GetAxis("RVertical3");

                fire1 = Input.GetButton("Fire13");
                fire1Down = Input.GetButtonDown("Fire13");
                fire1Up = Input.GetButtonUp("Fire13");

                fireTriple = Input.GetButton("Triple3");
                fireSnippy = Input.GetButton("Snippy3");
                fireSnippyUp = Input.GetButtonUp("Snippy3");
                fireSnippyDown = Input.GetButtonDown("Snippy3");

                fireRicho = Input.GetButton("Richo3");

                pillarButton = Input.GetButton("Pillar3");
                mineButton = Input.GetButton("Mine3");

                loadFireSHot = Input.GetButton("Snippy3");
                R1 = Input.GetButton("Triple3");
                L1 = Input.GetButton("Richo3");

                R1Down = Input.GetButtonDown("Triple3");
                L1Down = Input.GetButtonDown("Richo3");
            }
        }
        // In controller mode, player number N reads the input names ending in N.
        if (!keyboardControlls && !bot)
        {
            if (tm.player == 1)
            {
                LHorizontal = Input.GetAxis("LHorizontal1");
                RHorizontal = Input.GetAxis("RHorizontal1");
                LVertical = Input.GetAxis("LVertical1");
                RVertical = Input.GetAxis("RVertical1");

                fire1 = Input.GetButton("Fire11"); // this detects and a(PS x)
                fire1Down = Input.GetButtonDown("Fire11");
                fire1Up = Input.GetButtonUp("Fire11");

                fireTriple = Input.GetButton("Triple1");
                fireSnippy = Input.GetButton("Snippy1");
                fireSnippyUp = Input.GetButtonUp("Snippy1");
                fireSnippyDown = Input.GetButtonDown("Snippy1");

                fireRicho = Input.GetButton("Richo1");

                pillarButton = Input.GetButton("Pillar1");
                mineButton = Input.GetButton("Mine1");

                loadFireSHot = Input.GetButton("Snippy1");
                R1 = Input.GetButton("Triple1");
                L1 = Input.GetButton("Richo1");

                R1Down = Input.GetButtonDown("Triple1");
                L1Down = Input.GetButtonDown("Richo1");
            }
            else if (tm.player == 2)
            {
                LHorizontal = Input.GetAxis("LHorizontal2");
                RHorizontal = Input.GetAxis("RHorizontal2");
                LVertical = Input.GetAxis("LVertical2");
                RVertical = Input.GetAxis("RVertical2");

                fire1 = Input.GetButton("Fire12"); // this detects and a(PS x)
                fire1Down = Input.GetButtonDown("Fire12");
                fire1Up = Input.GetButtonUp("Fire12");

                fireTriple = Input.GetButton("Triple2");
                fireSnippy = Input.GetButton("Snippy2");
                fireSnippyUp = Input.GetButtonUp("Snippy2");
                fireSnippyDown = Input.GetButtonDown("Snippy2");

                fireRicho = Input.GetButton("Richo2");

                pillarButton = Input.GetButton("Pillar2");
                mineButton = Input.GetButton("Mine2");

                loadFireSHot = Input.GetButton("Snippy2");
                R1 = Input.GetButton("Triple2");
                L1 = Input.GetButton("Richo2");

                R1Down = Input.GetButtonDown("Triple2");
                L1Down = Input.GetButtonDown("Richo2");
            }
            else if (tm.player == 3)
            {
                LHorizontal = Input.GetAxis("LHorizontal3");
                RHorizontal = Input.GetAxis("RHorizontal3");
                LVertical = Input.GetAxis("LVertical3");
                RVertical = Input.GetAxis("RVertical3");

                fire1 = Input.GetButton("Fire13"); // this detects and a(PS x)
                fire1Down = Input.GetButtonDown("Fire13");
                fire1Up = Input.GetButtonUp("Fire13");

                fireTriple = Input.GetButton("Triple3");
                fireSnippy = Input.GetButton("Snippy3");
                fireSnippyUp = Input.GetButtonUp("Snippy3");
                fireSnippyDown = Input.GetButtonDown("Snippy3");

                fireRicho = Input.GetButton("Richo3");

                pillarButton = Input.GetButton("Pillar3");
                mineButton = Input.GetButton("Mine3");

                loadFireSHot = Input.GetButton("Snippy3");
                R1 = Input.GetButton("Triple3");
                L1 = Input.GetButton("Richo3");

                R1Down = Input.GetButtonDown("Triple3");
                L1Down = Input.GetButtonDown("Richo3");
            }
            else if (tm.player == 4)
            {
                LHorizontal = Input.GetAxis("LHorizontal4");
                RHorizontal = Input.GetAxis("RHorizontal4");
                LVertical = Input.GetAxis("LVertical4");
                RVertical = Input.GetAxis("RVertical4");

                fire1 = Input.GetButton("Fire14"); // this detects and a(PS x)
                fire1Down = Input.GetButtonDown("Fire14");
                fire1Up = Input.GetButtonUp("Fire14");

                fireTriple = Input.GetButton("Triple4");
                fireSnippy = Input.GetButton("Snippy4");
                fireSnippyUp = Input.GetButtonUp("Snippy4");
                fireSnippyDown = Input.GetButtonDown("Snippy4");

                fireRicho = Input.GetButton("Richo4");

                pillarButton = Input.GetButton("Pillar4");
                mineButton = Input.GetButton("Mine4");

                loadFireSHot = Input.GetButton("Snippy4");
                R1 = Input.GetButton("Triple4");
                L1 = Input.GetButton("Richo4");

                R1Down = Input.GetButtonDown("Triple4");
                L1Down = Input.GetButtonDown("Richo4");
            }
        }
        // The track volume follows whichever left-stick axis has the larger magnitude. For
        // example, LVertical 0.5 and LHorizontal -0.8 give tackVolume times 0.8. When the two
        // magnitudes are equal, neither branch runs and the previous volume stays.
        if (Mathf.Abs(LVertical) > Mathf.Abs(LHorizontal))
        {
            trackSource.volume = tackVolume * Mathf.Abs(LVertical);
        }
        else if(Mathf.Abs(LVertical) < Mathf.Abs(LHorizontal))
        {
            trackSource.volume = tackVolume * Mathf.Abs(LHorizontal);
        }

        if (!dead)
        {

            if (ReguLarControls)
            {
                // The track sound plays only while the left stick is off centre.
                if (LHorizontal != 0 || LVertical != 0)
                {
                    trackSource.enabled = true;
                }
                else if (LHorizontal == 0 && LVertical == 0)
                {
                    trackSource.enabled = false;
                }
                if (RHorizontal != 0)
                {
                    // Rotate takes degrees, so the tank yaws by RHorizontal times turnSpeed
                    // degrees per second. Scaling by deltaTime keeps the turn rate independent of
                    // frame rate.
                    transform.Rotate(new Vector3(0, RHorizontal * turnSpeed * Time.deltaTime, 0)); // rotate left and right?
                }

                // Fires while fire1 is held, as often as the shared cooldown allows, and not while
                // aiming.
                if (Time.time > nextFireB && fire1 && !aiming) // basic caninya shot
                {
                    // Bullets take the tank's yaw with a fixed 90 degree rotation about x.
                    GameObject tempShot = Instantiate(basicShot, shotSpawn.position, Quaternion.Euler(new Vector3(90f, transform.rotation.eulerAngles.y, 0f)));
                    GameObject tempEffect = Instantiate(shootEffect, shootEffectSpawn.position, transform.rotation);
                    // Parenting the effect keeps it on the tank as the tank moves.
                    tempEffect.transform.parent = this.transform;
                    tempShot.GetComponent<Team>().player = tm.player;
                    tempShot.GetComponent<Bullet_Health>().UpdateTeam();
                    nextFireB = Time.time + rateOfFireB;
                    cannon.transform.position = cannon.transform.right * cannonRecoil + cannon.transform.position;
                    soundEffectsSource.PlayOneShot(shootSound, UnityEngine.Random.Range(minShootVol, maxShootVol));
                    tempShot.GetComponent<Team>().UpdateTeam();
                }

                // && binds tighter than ||, so each side is a complete condition: cooldown passed,
                // button held, not aiming, and either stock above zero or the infinite flag set.
                if (Time.time > nextFireB && fireTriple && tripleShots > 0 && !aiming || Time.time > nextFireB && fireTriple && infanateTripleShots && !aiming) // triple shot
                {
                    GameObject tempShot = Instantiate(tripleShot, shotSpawn.position, Quaternion.Euler(new Vector3(90f, transform.rotation.eulerAngles.y, 0f)));
                    GameObject tempEffect = Instantiate(shootEffect, shootEffectSpawn.position, transform.rotation);
                    tempEffect.transform.parent = this.transform;
                    tempShot.GetComponent<Team>().player = tm.player;
                    tempShot.GetComponent<Team>().UpdateTeam();
                    nextFireB = Time.time + rateOfTripleShotFire;
                    cannon.transform.position = cannon.transform.right * cannonRecoil + cannon.transform.position; // add realistic reoil
                    soundEffectsSource.PlayOneShot(shootSound, UnityEngine.Random.Range(minShootVol, maxShootVol));
                    tripleShots -= 1;
                }

                // The press edge starts aiming once the cooldown has passed and ammo is present.
                // The aimer spawns at shotSpawn and is then moved to hit.point every frame.
                if (fireSnippyDown && Time.time > nextFireB && sniperShots > 0 || fireSnippyDown && Time.time > nextFireB && infanateSniperShots)
                {
                    target = Instantiate(targetPrefab, shotSpawn.position, transform.rotation); // insantieate the target once and only once
                    // Layers 19 to 22 and materials p1T to p4T give each player's aimer its own
                    // layer and colour. A player number outside 1 to 4 keeps the prefab's layer
                    // and material.
                    if (tm.player == 1)
                    {
                        target.layer = 19;
                        target.GetComponent<MeshRenderer>().material = md.p1T;
                    }
                    else if (tm.player == 2)
                    {
                        target.GetComponent<MeshRenderer>().material = md.p2T;
                        target.layer = 20;
                    }
                    else if (tm.player == 3)
                    {
                        target.GetComponent<MeshRenderer>().material = md.p3T;
                        target.layer = 21;
                    }
                    else if (tm.player == 4)
                    {
                        target.GetComponent<MeshRenderer>().material = md.p4T;
                        target.layer = 22;
                    }
                    // Aiming slows movement and turning to a quarter. For example, speed 12
                    // becomes 3, and ending the shot multiplies it by 4 to get 12 back.
                    speed /= 4;
                    turnSpeed /= 4;
                    aiming = true;
                    soundEffectsSource.PlayOneShot(reloadSound, UnityEngine.Random.Range(minShootVol, maxShootVol));
                    speedDown = true;

                }
                // start sniper shot state
                if (aiming)
                {
                    target.transform.position = hit.point;
                }

                // Releasing the button after the cooldown fires the sniper shot, removes the aimer
                // and restores the speeds. This clears speedDown, so the block below skips this
                // frame.
                if (Time.time > nextFireB && fireSnippyUp && sniperShots > 0 && aiming || Time.time > nextFireB && fireSnippyUp && infanateSniperShots && aiming)
                {
                    GameObject tempShot = Instantiate(sniperShot, shotSpawn.position, Quaternion.Euler(new Vector3(90f, transform.rotation.eulerAngles.y, 0f)));
                    GameObject tempEffect = Instantiate(shootEffect, shootEffectSpawn.position, transform.rotation);
                    tempEffect.transform.parent = this.transform;
                    tempShot.GetComponent<Team>().player = tm.player;
                    tempShot.GetComponent<Team>().UpdateTeam();
                    tempShot.GetComponent<Bullet_Health>().UpdateTeam();
                    nextFireB = Time.time + rateOfSniperShot;
                    cannon.transform.position = cannon.transform.right * cannonRecoil + cannon.transform.position; // add realistic reoil
                    soundEffectsSource.PlayOneShot(shootSound, UnityEngine.Random.Range(minShootVol, maxShootVol));
                    Destroy(target);
                    speed *= 4;
                    turnSpeed *= 4;
                    sniperShots -= 1;
                    aiming = false;
                    speedDown = false;

                }
                // Runs whenever the button is no longer held while the slowdown is active, and it
                // has no cooldown test. If the release came before nextFireB, the block above was
                // skipped, and this block fires in that same frame because fireSnippy is already
                // false.
                if (!fireSnippy && speedDown && sniperShots > 0 || !fireSnippy && speedDown && infanateSniperShots)
                {
                    GameObject tempShot = Instantiate(sniperShot, shotSpawn.position, Quaternion.Euler(new Vector3(90f, transform.rotation.eulerAngles.y, 0f)));
                    GameObject tempEffect = Instantiate(shootEffect, shootEffectSpawn.position, transform.rotation);
                    tempEffect.transform.parent = this.transform;
                    tempShot.GetComponent<Team>().player = tm.player;
                    tempShot.GetComponent<Team>().UpdateTeam();
                    tempShot.GetComponent<Bullet_Health>().UpdateTeam();
                    nextFireB = Time.time + rateOfSniperShot;
                    cannon.transform.position = cannon.transform.right * cannonRecoil + cannon.transform.position; // add realistic reoil
                    soundEffectsSource.PlayOneShot(shootSound, UnityEngine.Random.Range(minShootVol, maxShootVol));
                    Destroy(target);
                    speed *= 4;
                    turnSpeed *= 4;
                    sniperShots -= 1;
                    aiming = false;
                    speedDown = false;
                }

                // Ricochet shots wait rateOfRichoShot before the next shot.
                if (Time.time > nextFireB && fireRicho && richoShots > 0 && !aiming || Time.time > nextFireB && fireRicho && infanateRichoShots && !aiming)
                {
                    // Same spawn, team, cooldown, recoil and sound steps as the other shots. Only
                    // the prefab and the rate differ.
                    GameObject tempShot = Instantiate(richoShot, shotSpawn.position, Quaternion.Euler(new Vector3(90f, transform.rotation.eulerAngles.y, 0f)));
                    GameObject tempEffect = Instantiate(shootEffect, shootEffectSpawn.position, transform.rotation);
                    tempEffect.transform.parent = this.transform;
                    tempShot.GetComponent<Team>().player = tm.player;
                    tempShot.GetComponent<Team>().UpdateTeam();
                    tempShot.GetComponent<Bullet_Health>().UpdateTeam();
                    nextFireB = Time.time + rateOfRichoShot;
                    cannon.transform.position = cannon.transform.right * cannonRecoil + cannon.transform.position; // add realistic reoil
                    soundEffectsSource.PlayOneShot(shootSound, UnityEngine.Random.Range(minShootVol, maxShootVol));
                    richoShots -= 1;

                }

                // A pillar needs its button, a left stick off centre, the shared deploy cooldown,
                // and either stock or the infinite flag. A tank whose stick is centred cannot
                // place one.
                if (Time.time > nextDeployable && pillarButton && LVertical != 0 && pillars > 0 || Time.time > nextDeployable && pillarButton && LHorizontal != 0 && pillars > 0 || Time.time > nextDeployable && pillarButton && LVertical != 0 && infanatePillars || Time.time > nextDeployable && pillarButton && LHorizontal != 0 && infanatePillars)
                {
                    GameObject tempPillarShot = Instantiate(pillar, pillerSpawn.position, Quaternion.identity);
                    tempPillarShot.GetComponent<Team>().player = tm.player;
                    tempPillarShot.GetComponent<Bullet_Health>().UpdateTeam();
                    tempPillarShot.GetComponent<Team>().UpdateTeam();
                    // If the pillar and mine buttons are both held in one frame, the pillar is
                    // checked first, and the new nextDeployable makes the mine test below fail.
                    nextDeployable = Time.time + rateOfDeployableSpawn;
                    pillars -= 1;

                }
                // Same four-way condition as the pillar, using mines and infanateMines.
                if (Time.time > nextDeployable && mineButton && LVertical != 0 && mines > 0 || Time.time > nextDeployable && mineButton && LHorizontal != 0 && mines > 0 || Time.time > nextDeployable && mineButton && LVertical != 0 && infanateMines || Time.time > nextDeployable && mineButton && LHorizontal != 0 && infanateMines)
                {
                    GameObject tempMineShot = Instantiate(mine, mineSpawn.position, Quaternion.identity);
                    tempMineShot.GetComponent<Team>().player = tm.player;
                    tempMineShot.GetComponent<Bullet_Health>().UpdateTeam();
                    tempMineShot.GetComponent<Team>().UpdateTeam();
                    nextDeployable = Time.time + rateOfDeployableSpawn;
                    mines -= 1;
                }

                if (LHorizontal == 0 && LVertical == 0 && grounded)
                {
                    rb.constraints = RigidbodyConstraints.FreezePositionY;
                    rb.constraints = RigidbodyConstraints.FreezeRotation;
                }
                else
                {
                    rb.constraints = 0;
                    rb.constraints = RigidbodyConstraints.FreezeRotation;
                }
            }
            else if (!ReguLarControls)
            {
                // These overrides run after the input stage of this same Update, so disabled
                // inputs count as released for the rest of the frame.
                if (!enbumpers)
                {
                    R1Down = false;
                    L1Down = false;
                }
                if (!enLoading)

                {
                    loadFireSHot = false;
                }
                if (!enMines)
                {
                    mineButton = false;
                }

                // Caps stock at 10; a larger value set elsewhere is cut back on the next frame in
                // this scheme.
                if(powerShots > 10)
                {
                    powerShots = 10;
                }

               

                // Holding the loading button shows highMat, or damagedMaterial from the Health
                // component during the no-ammo flash. Releasing it returns the turret to ogTMat.
                // Health must be on the same object when the flash is active.
                if (loadFireSHot)
                {
                    if (nextChangeToNormal > Time.time)
                    {
                        turretMR.material = GetComponent<Health>().damagedMaterial;
                    }
                    else
                    {
                        turretMR.material = highMat;
                    }
                }
                else // otherwise normal
                {
                    turretMR.material = ogTMat;
                }
                
                // Pressing a selector bumper or the loading button plays the reload sound, even
                // when no power shot is available.
                if (R1Down || L1Down || fireSnippyDown)
                {
                    soundEffectsSource.PlayOneShot(reloadSound, UnityEngine.Random.Range(minShootVol, maxShootVol));
                }
                // Trying a power shot with no ammo and no infinite flag plays nopeSOund and starts
                // a flash lasting ettertime seconds. For example, with ettertime 0.3, pressing at
                // time 10 shows damagedMaterial until 10.3 while loading is held.
                if (loadFireSHot == true && !aiming && fire1Down && powerShots <= 0 && infanatePowerShots == false)
                {
                    soundEffectsSource.PlayOneShot(nopeSOund, UnityEngine.Random.Range(minShootVol, maxShootVol));
                   nextChangeToNormal = ettertime + Time.time;
                }
                // R1Down cycles 3 to 2 to 1 and back to 3, and L1Down cycles the other way. When
                // both are pressed in one frame they cancel out: 2 goes to 1 and then back to 2.
                // Values outside 1 to 3 do not wrap.
                if (R1Down)
                {
                    if (currentPowShot == 1)
                    {
                        currentPowShot = 3;
                    }
                    else
                    {
                        currentPowShot -= 1;
                    }
                }
                if (L1Down)
                {
                    if (currentPowShot == 3)
                    {
                        currentPowShot = 1;
                    }
                    else
                    {
                        currentPowShot += 1;
                    }
                }
                if (LHorizontal != 0 || LVertical != 0)
                {
                    trackSource.enabled = true;
                }
                else if (LHorizontal == 0 && LVertical == 0)
                {
                    trackSource.enabled = false;
                }
                if (RHorizontal != 0)
                {
                    transform.Rotate(new Vector3(0, RHorizontal * turnSpeed * Time.deltaTime, 0)); // rotate left and right?
                }

                // Holding the loading button stops basic fire, so fire1 then fires the selected
                // power shot instead.
                if (Time.time > nextFireB && fire1 && !aiming && !loadFireSHot) // basic caninya shot
                {
                    GameObject tempShot = Instantiate(basicShot, shotSpawn.position, Quaternion.Euler(new Vector3(90f, transform.rotation.eulerAngles.y, 0f)));
                    GameObject tempEffect = Instantiate(shootEffect, shootEffectSpawn.position, transform.rotation);
                    tempEffect.transform.parent = this.transform;
                    tempShot.GetComponent<Team>().player = tm.player;
                    tempShot.GetComponent<Bullet_Health>().UpdateTeam();
                    nextFireB = Time.time + rateOfFireB;
                    cannon.transform.position = cannon.transform.right * cannonRecoil + cannon.transform.position;
                    soundEffectsSource.PlayOneShot(shootSound, UnityEngine.Random.Range(minShootVol, maxShootVol));
                    tempShot.GetComponent<Team>().UpdateTeam();
                }

                // Mode 1 fires a triple shot on each allowed frame while fire1 is held, and each
                // shot costs one powerShot.
                if (Time.time > nextFireB && fire1 && powerShots > 0 && !aiming && loadFireSHot && currentPowShot == 1 || Time.time > nextFireB && fire1 && infanatePowerShots && !aiming && loadFireSHot && currentPowShot == 1) // triple shot
                {
                    GameObject tempShot = Instantiate(tripleShot, shotSpawn.position, Quaternion.Euler(new Vector3(90f, transform.rotation.eulerAngles.y, 0f)));
                    GameObject tempEffect = Instantiate(shootEffect, shootEffectSpawn.position, transform.rotation);
                    tempEffect.transform.parent = this.transform;
                    tempShot.GetComponent<Team>().player = tm.player;
                    tempShot.GetComponent<Team>().UpdateTeam();
                    nextFireB = Time.time + rateOfTripleShotFire;
                    cannon.transform.position = cannon.transform.right * cannonRecoil + cannon.transform.position; // add realistic reoil
                    soundEffectsSource.PlayOneShot(shootSound, UnityEngine.Random.Range(minShootVol, maxShootVol));
                    powerShots -= 1;
                }

                // Mode 2 puts out the aimer as soon as loading is held, with no press edge
                // required. !aiming keeps it from spawning twice. After a shot, keeping the button
                // held spawns a new aimer once rateOfSniperShot has passed.
                if (Time.time > nextFireB && powerShots > 0 && loadFireSHot && currentPowShot == 2 && !aiming || loadFireSHot && Time.time > nextFireB && infanatePowerShots && currentPowShot == 2 && !aiming) // suniper shot
                {
                    target = Instantiate(targetPrefab, shotSpawn.position, transform.rotation); // insantieate the target once and only once
                    if (tm.player == 1)
                    {
                        target.layer = 19;
                        target.GetComponent<MeshRenderer>().material = md.p1T;
                    }
                    else if (tm.player == 2)
                    {
                        target.GetComponent<MeshRenderer>().material = md.p2T;
                        target.layer = 20;
                    }
                    else if (tm.player == 3)
                    {
                        target.GetComponent<MeshRenderer>().material = md.p3T;
                        target.layer = 21;
                    }
                    else if (tm.player == 4)
                    {
                        target.GetComponent<MeshRenderer>().material = md.p4T;
                        target.layer = 22;
                    }
                    speed /= 4;
                    turnSpeed /= 4;
                    aiming = true;
                    speedDown = true;

                }

                // start sniper shot state
                if (aiming)
                {
                    target.transform.position = hit.point;
                }

                // While aiming in mode 2, a fresh press of fire1 after the cooldown fires the
                // sniper shot and spends one powerShot.
                if (Time.time > nextFireB && fire1Down && powerShots > 0 && aiming && loadFireSHot && currentPowShot == 2 || Time.time > nextFireB && fire1Down && infanatePowerShots && aiming && loadFireSHot && currentPowShot == 2)
                {
                    GameObject tempShot = Instantiate(sniperShot, shotSpawn.position, Quaternion.Euler(new Vector3(90f, transform.rotation.eulerAngles.y, 0f)));
                    GameObject tempEffect = Instantiate(shootEffect, shootEffectSpawn.position, transform.rotation);
                    tempEffect.transform.parent = this.transform;
                    tempShot.GetComponent<Team>().player = tm.player;
                    tempShot.GetComponent<Team>().UpdateTeam();
                    tempShot.GetComponent<Bullet_Health>().UpdateTeam();
                    nextFireB = Time.time + rateOfSniperShot;
                    cannon.transform.position = cannon.transform.right * cannonRecoil + cannon.transform.position; // add realistic reoil
                    soundEffectsSource.PlayOneShot(shootSound, UnityEngine.Random.Range(minShootVol, maxShootVol));
                    Destroy(target);
                    speed *= 4;
                    turnSpeed *= 4;
                    powerShots -= 1;
                    aiming = false;
                    speedDown = false;

                }
                // Ends aiming without firing or spending ammo. This happens when the loading
                // button is released with stock or the infinite flag, or when currentPowShot
                // leaves 2 while the slowdown is active.
                if (!loadFireSHot && speedDown && powerShots > 0 || !loadFireSHot && speedDown && infanatePowerShots || speedDown && currentPowShot != 2) // cansel the shot
                {
                    Destroy(target);
                    speed *= 4;
                    turnSpeed *= 4;
                    aiming = false;
                    speedDown = false;
                }

                // Mode 3 fires a ricochet shot on each allowed frame while fire1 is held.
                if (Time.time > nextFireB && fire1 && powerShots > 0 && !aiming && loadFireSHot && currentPowShot == 3 || Time.time > nextFireB && fire1 && infanatePowerShots && !aiming && loadFireSHot && currentPowShot == 3)
                {
                    GameObject tempShot = Instantiate(richoShot, shotSpawn.position, Quaternion.Euler(new Vector3(90f, transform.rotation.eulerAngles.y, 0f)));
                    GameObject tempEffect = Instantiate(shootEffect, shootEffectSpawn.position, transform.rotation);
                    tempEffect.transform.parent = this.transform;
                    tempShot.GetComponent<Team>().player = tm.player;
                    tempShot.GetComponent<Team>().UpdateTeam();
                    tempShot.GetComponent<Bullet_Health>().UpdateTeam();
                    nextFireB = Time.time + rateOfRichoShot;
                    cannon.transform.position = cannon.transform.right * cannonRecoil + cannon.transform.position; // add realistic reoil
                    soundEffectsSource.PlayOneShot(shootSound, UnityEngine.Random.Range(minShootVol, maxShootVol));
                    powerShots -= 1;
                }

                // Only mines can be deployed in this scheme, and laying one also plays
                // reloadSound.
                if (Time.time > nextDeployable && mineButton && LVertical != 0 && mines > 0 || Time.time > nextDeployable && mineButton && LHorizontal != 0 && mines > 0 || Time.time > nextDeployable && mineButton && LVertical != 0 && infanateMines || Time.time > nextDeployable && mineButton && LHorizontal != 0 && infanateMines)
                {
                    GameObject tempMineShot = Instantiate(mine, mineSpawn.position, Quaternion.identity);
                    tempMineShot.GetComponent<Team>().player = tm.player;
                    tempMineShot.GetComponent<Bullet_Health>().UpdateTeam();
                    tempMineShot.GetComponent<Team>().UpdateTeam();
                    nextDeployable = Time.time + rateOfDeployableSpawn;
                    mines -= 1;
                    soundEffectsSource.PlayOneShot(reloadSound, UnityEngine.Random.Range(minShootVol, maxShootVol));
                }

                if (LHorizontal == 0 && LVertical == 0 && grounded)
                {
                    rb.constraints = RigidbodyConstraints.FreezePositionY;
                    rb.constraints = RigidbodyConstraints.FreezeRotation;
                }
                else
                {
                    rb.constraints = 0;
                    rb.constraints = RigidbodyConstraints.FreezeRotation;
                }
            }
        }
    }
    /// <summary>
    /// Runs the grounded and aim raycasts, then sets the velocity from the stick fields that Update
    /// wrote. Because velocity is assigned rather than added, there is no momentum between steps
    /// apart from gravity acting on the vertical part.
    /// </summary>
    private void FixedUpdate()
    {
        // The ray points straight down from the tank's origin, and it counts as grounded only if
        // it hits a whatIsWall layer within groundedRayDistance.
        Ray tempGroundedRay = new Ray(transform.position, transform.up * -1);
        grounded = Physics.Raycast(tempGroundedRay, groundedRayDistance, whatIsWall);
        Ray ray = new Ray(shotSpawn.position, transform.forward);
        // Only the hit data is kept. Update places the aimer at hit.point.
        Physics.Raycast(ray, out hit, Mathf.Infinity, whatIsWall);
        if (!dead)
        {
            if (bot)
            {
                // Bots move on world axes. For example, speed 10, LVertical 1 and LHorizontal 0.5
                // give (5, 0, 10), with fallSpeed as y while falling.
                if (rb.velocity.y < 0) // if falling you go n times fatster
                {
                    rb.velocity = Vector3.forward * speed * LVertical + Vector3.right * speed * LHorizontal + new Vector3(0, fallSpeed, 0);

                }
                else if (rb.velocity.y >= 0)
                {
                    rb.velocity = Vector3.forward * speed * LVertical + Vector3.right * speed * LHorizontal; // moveleft and right? for bots
                }

            }
            else if (!bot)
            {
                // Players move relative to their own facing, so forward on the stick follows the
                // tank's rotation set in Update.
                if (rb.velocity.y < 0) // if falling you go n times fatster
                {
                    // While falling, the vertical velocity becomes fallSpeed on top of the stick
                    // motion.
                    rb.velocity = transform.forward * speed * LVertical + transform.right * speed * LHorizontal + new Vector3(0, fallSpeed, 0);

                }
                else if (rb.velocity.y >= 0)
                {
                    rb.velocity = transform.forward * speed * LVertical + transform.right * speed * LHorizontal; // move left and right?
                }

            }
        }
        else if (dead)
        {
            // A dead tank is held in place every physics step, whatever the input fields contain.
            rb.velocity = Vector3.zero;
        }
    }
}
