/*
 * Arm edits the GameMaster's playerPreFab, so it has to run in Arena.Build's configure callback
 * before tanks spawn. Ready wraps that with the arena build and the countdown wait. Fire places a
 * shot of a chosen team directly. Count, Press and Release let tests step input one frame at a
 * time and count live objects.
 */
using UnityEngine;

/// <summary>
/// Makes player tanks human-driven and gives them the weapon prefabs that the arena's bots never
/// use: triple-shot spawner, sniper shot and marker, ricochet shot, mines and pillars.
/// </summary>
public static class Weapons
{
    /// <summary>
    /// Returns the spawner prefab; its pellet takes its tips from the Bullet_Health that
    /// Arena.Shell adds, and the five-slot bullets array matches the five-pellet fan the tests
    /// expect.
    /// </summary>
    public static GameObject Triple(Material damaged)
    {
        GameObject pellet = Arena.Shell("TripleBullet", damaged);
        TripleShot ts = pellet.AddComponent<TripleShot>();
        ts.timeTillDeath = 1f;
        ts.speed = 20f;
        ts.damage = 5f;
        ts.otherBulletDamage = 1;
        ts.tips = pellet.GetComponent<Bullet_Health>().tips;
        ts.ps = Arena.Effect("Impact", true);
        ts.audioObject = Arena.Effect("BulletSound", false);
        GameObject spawner = Host.Prefab("TripleShot");
        spawner.AddComponent<Team>();
        TripleShotSpawner tss = spawner.AddComponent<TripleShotSpawner>();
        tss.tripleShot = pellet;
        tss.spread1 = 10f;
        tss.spread2 = 20f;
        tss.bullets = new GameObject[5];
        return spawner;
    }

    public static GameObject Richo(Material damaged)
    {
        GameObject shot = Arena.Shell("RichoShot", damaged);
        shot.GetComponent<Bullet_Health>().richobullet = true;
        Richo_Bullet rb = shot.AddComponent<Richo_Bullet>();
        rb.speed = 8f;
        rb.baseDamage = 10f;
        rb.bounceDamage = 20f;
        rb.bounceDamageOn = true;
        rb.bouncedMaterial = Arena.Mat("Bounced", 1f, 0f, 1f);
        rb.unbounceMaterial = Arena.Mat("Unbounced", 0f, 1f, 1f);
        // A single-bit mask on Arena.WallLayer, so only walls count as bounce surfaces; two
        // bounces are allowed.
        rb.whatIsWall = 1 << Arena.WallLayer;
        rb.richotimes = 2;
        rb.ps = Arena.Effect("Impact", true);
        rb.audioObject = Arena.Effect("BulletSound", false);
        rb.source = shot.AddComponent<AudioSource>();
        return shot;
    }

    /// <summary>
    /// Shared by mine and pillar: a "Bullet"-tagged trigger with a Team and 5-health Bullet_Health,
    /// one renderer and no tips.
    /// </summary>
    static GameObject Deployable(string name)
    {
        GameObject d = Host.Prefab(name);
        d.tag = "Bullet";
        d.AddComponent<Team>();
        d.AddComponent<BoxCollider>().isTrigger = true;
        Bullet_Health bh = d.AddComponent<Bullet_Health>();
        bh.tips = new GameObject[0];
        bh.mr = new[] { d.AddComponent<MeshRenderer>() };
        bh.health = 5;
        return d;
    }

    /// <summary>
    /// Player 1 on the first gamepad, the others idle; regular picks the control scheme.
    /// </summary>
    public static void Arm(GameMaster g, bool regular)
    {
        GameObject tank = g.playerPreFab;
        // Disabling PBot and clearing bot hands the tank to button input.
        tank.GetComponent<PBot>().enabled = false;
        Player pl = tank.GetComponent<Player>();
        Material damaged = tank.GetComponent<Health>().damagedMaterial;
        pl.bot = false;
        pl.ReguLarControls = regular;
        pl.tripleShot = Triple(damaged);
        // The sniper reuses basicShot, which is why the weapon tests count BasicProjectile for
        // sniper shots.
        pl.sniperShot = pl.basicShot;
        pl.targetPrefab = Host.Prefab("Target");
        pl.targetPrefab.AddComponent<MeshRenderer>();
        pl.richoShot = Richo(damaged);
        pl.mine = Deployable("Mine");
        pl.pillar = Deployable("Pillar");
        pl.mineSpawn = Arena.Part(tank, "MineSpawn", new Vector3(0, 0, -1.2f)).transform;
        // Pillars share the mine spawn point 1.2 units behind the tank.
        pl.pillerSpawn = pl.mineSpawn;
        pl.rateOfTripleShotFire = 0.3f;
        pl.rateOfSniperShot = 0.3f;
        // The 2 s ricochet rate is the timing WeaponTests checks against.
        pl.rateOfRichoShot = 2f;
        pl.rateOfDeployableSpawn = 0.5f;
    }

    /// <summary>
    /// A two-player arena with player 1 armed, released from the countdown and with player 2 moved
    /// out of its line of fire.
    /// </summary>
    public static Player Ready(bool regular, System.Action<GameMaster> gear = null, bool keyboard = false)
    {
        Frames.Quiet();
        GameMaster gm = Arena.Build(2, 1, keyboard: keyboard, configure: g =>
        {
            Arm(g, regular);
            gear?.Invoke(g);
        });
        // Moving player 2 to z=10 keeps it clear of player 1's shots.
        gm.player[1].transform.position = new Vector3(0, 0, 10);
        Frames.Run(2.6f);
        return gm.player[0].GetComponent<Player>();
    }

    /// <summary>
    /// A live target dummy with 10 health, such as a tutorial gate or dog carries.
    /// </summary>
    public static Health Dummy()
    {
        GameObject dummy = Arena.SceneObject("Dummy", "Player");
        dummy.AddComponent<Rigidbody>();
        GameObject body = Arena.Part(dummy, "Body", Vector3.zero);
        body.AddComponent<MeshRenderer>().material = new Material();
        Health health = dummy.AddComponent<Health>();
        health.dummy = true;
        health.body = new[] { body };
        health.deadPlayer = Arena.Part(dummy, "Wreck", Vector3.zero);
        health.health = 10f;
        health.maxHealth = 10f;
        dummy.SetActive(true);
        return health;
    }

    public static GameObject Fire(GameObject prefab, int team, Vector3 at, float yaw)
    {
        // A pitch of 90 sets the shell's orientation and yaw sets its heading. Team is assigned
        // and pushed to both components before the first frame runs.
        GameObject shot = Object.Instantiate(prefab, at, Quaternion.Euler(90f, yaw, 0f));
        shot.GetComponent<Team>().player = team;
        shot.GetComponent<Team>().UpdateTeam();
        shot.GetComponent<Bullet_Health>().UpdateTeam();
        return shot;
    }

    public static int Count<T>() where T : Object => Object.FindObjectsOfType<T>().Length;

    /// <summary>
    /// Matches exact names, so instantiated prefabs need their "(Clone)" suffix; inactive objects
    /// are not found by FindObjectsOfType.
    /// </summary>
    public static int Count(string objectName) => System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == objectName).Length;

    public static void Press(string button)
    {
        // The button stays held after Press until Release, and the one-frame step lets the script
        // see the change.
        Host.Hold(button, true);
        Host.Step(Frames.Frame);
    }

    public static void Release(string button)
    {
        Host.Hold(button, false);
        Host.Step(Frames.Frame);
    }
}
