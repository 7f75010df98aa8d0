/*
 * Assembles in code the arena a match runs in: a material table, the match rules, a GameMaster
 * wired to spawn points, prefabs, cameras and HUD canvases, and four walls, plus the win screen
 * shown after the match. Prefabs come from Host.Prefab and sit outside the scene, while the scene
 * objects are created inactive and filled field by field. Build runs the optional configure
 * callback while everything but the walls is still inactive, then switches on the material table,
 * the rules and GameMaster in that order. AimBots reads GameMaster's player list and only replaces
 * bot targets that are missing or dead, so calling it again after frames keeps every bot aimed.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds what the arena scene and its prefabs would hold, with the game's own classes, as the
/// Unity editor would have loaded them.
/// </summary>
public static class Arena
{
    /// <summary>
    /// Walls are put on this layer, and the tank's whatIsWall mask is built from it as 1 &lt;&lt; 9
    /// = 512.
    /// </summary>
    public const int WallLayer = 9;

    /// <summary>
    /// Each call makes a new Material, so two calls with the same name and colour give two separate
    /// objects; where sharing matters, one Material is passed around instead, as with the damaged
    /// material in Build.
    /// </summary>
    public static Material Mat(string name, float r, float g, float b)
    {
        return new Material { name = name, color = new Color(r, g, b) };
    }

    /// <summary>
    /// An object placed under parent; it belongs to the scene or the prefab that parent belongs to.
    /// </summary>
    public static GameObject Part(GameObject parent, string name, Vector3 localPosition)
    {
        // The position is set in world space as the parent's position plus the offset, and the
        // parent's rotation is not applied. For example, the turret lands at (0, 0.6, 0) on a tank
        // at the origin, so the cannon placed at (0, 0.6, 0.6) under it ends up at (0, 1.2, 0.6).
        GameObject g = Host.Prefab(name);
        g.transform.position = parent.transform.position + localPosition;
        g.transform.parent = parent.transform;
        return g;
    }

    /// <summary>
    /// A scene object built inactive, so that its scripts wake together when it is switched on.
    /// </summary>
    public static GameObject SceneObject(string name, string tag)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        g.tag = tag;
        return g;
    }

    /// <summary>
    /// Places a new child at the parent's position, adds a UI graphic of type T to it and returns
    /// the graphic rather than its object.
    /// </summary>
    public static T Graphic<T>(GameObject parent, string name) where T : Graphic
    {
        return Part(parent, name, Vector3.zero).AddComponent<T>();
    }

    /// <summary>
    /// Loads the arena scene for a match and returns its GameMaster after the scene has woken;
    /// configure may change the GameMaster and its prefabs before that. Without rules the scene has
    /// no active Game_Rules; keyboard is its player 1 keyboard setting.
    /// </summary>
    public static GameMaster Build(int players, int mode, float health = 30f, float time = 60f, System.Action<GameMaster> configure = null, bool rules = true, bool keyboard = false)
    {
        // Clears all objects, input and time left from any previous match, so Build can be called
        // again for a fresh one; everything below is created after this.
        Host.Reset("Arena");

        // Material_DataBase gets four sets of per-player materials, each set ordered blue, red,
        // green, yellow by name, plus one charged material.
        GameObject mdObject = SceneObject("Material_DataBase", "MD");
        Material_DataBase md = mdObject.AddComponent<Material_DataBase>();
        md.p1 = Mat("Blue", 0.1f, 0.3f, 0.9f);
        md.p2 = Mat("Red", 0.9f, 0.1f, 0.1f);
        md.p3 = Mat("Green", 0.1f, 0.8f, 0.2f);
        md.p4 = Mat("Yellow", 0.9f, 0.8f, 0.1f);
        md.p1A = Mat("BlueAccent", 0.2f, 0.4f, 1f);
        md.p2A = Mat("RedAccent", 1f, 0.3f, 0.3f);
        md.p3A = Mat("GreenAccent", 0.3f, 1f, 0.4f);
        md.p4A = Mat("YellowAccent", 1f, 1f, 0.3f);
        md.p1B = Mat("BlueBullet", 0f, 0.2f, 1f);
        md.p2B = Mat("RedBullet", 1f, 0f, 0f);
        md.p3B = Mat("GreenBullet", 0f, 1f, 0f);
        md.p4B = Mat("YellowBullet", 1f, 1f, 0f);
        md.p1T = Mat("BlueTarget", 0f, 0f, 0.5f);
        md.p2T = Mat("RedTarget", 0.5f, 0f, 0f);
        md.p3T = Mat("GreenTarget", 0f, 0.5f, 0f);
        md.p4T = Mat("YellowTarget", 0.5f, 0.5f, 0f);
        md.chargedMaterial = Mat("Charged", 1f, 1f, 1f);

        // mapHazards is always on here; of the input settings, only the player 1 keyboard flag
        // comes from the caller.
        GameObject grObject = SceneObject("Game_Rules", "GR");
        Game_Rules gr = grObject.AddComponent<Game_Rules>();
        gr.Players = players;
        gr.gameMode = mode;
        gr.health = health;
        gr.time = time;
        gr.mapHazards = true;
        gr.p1KeybourdControlls = keyboard;

        // One Blank prefab is handed to GameMaster and to the tank prefab's bot. It lies outside
        // every tank's hierarchy, so all tank copies share it.
        GameObject blank = Host.Prefab("Blank");
        // One damaged material is shared by the bullet prefab's Bullet_Health and the tank's
        // Health.
        Material damaged = Mat("Damaged", 1f, 1f, 1f);

        GameObject gmObject = SceneObject("GameMaster", "GM");
        GameMaster gm = gmObject.AddComponent<GameMaster>();
        // Spawn i is placed at spawns[i] relative to GameMaster and turned by yaws[i] about the
        // vertical axis; for example, Spawn2 sits 3.5 units along x and faces 180 degrees.
        Vector3[] spawns = { new Vector3(-3, 0, 0), new Vector3(3.5f, 0, 0), new Vector3(0, 0, 12), new Vector3(0, 0, -12) };
        float[] yaws = { 90f, 180f, 90f, 270f };
        gm.spawnPoints = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            gm.spawnPoints[i] = Part(gmObject, "Spawn" + (i + 1), spawns[i]).transform;
            gm.spawnPoints[i].rotation = Quaternion.Euler(0f, yaws[i], 0f);
        }
        // These per-player arrays always have four slots whatever the player count, so indices 0
        // to 3 are valid even with two players.
        gm.player = new GameObject[4];
        gm.deadplayers = new bool[4];
        gm.playerPoints = new int[4];
        gm.nextRespawn = new float[4];
        gm.playerPreFab = Tank(blank, Bullet(damaged), damaged);
        gm.blank = blank;
        // Viewport rects measure y from the bottom of the screen, so the two-player cameras take
        // the top and bottom halves and the four-player ones take the top-left, top-right,
        // bottom-left and bottom-right quarters.
        gm.cameras2 = new[] { Cam(0f, 0.5f, 1f, 0.5f), Cam(0f, 0f, 1f, 0.5f) };
        gm.cameras4 = new[] { Cam(0f, 0.5f, 0.5f, 0.5f), Cam(0.5f, 0.5f, 0.5f, 0.5f), Cam(0f, 0f, 0.5f, 0.5f), Cam(0.5f, 0f, 0.5f, 0.5f) };
        gm.playerCanvasPreFab = Hud();
        // The two-player board gets score texts for two slots; the board built with four slots is
        // the one assigned to threepCanvasPrefab.
        gm.twopCanvasPrefab = Scoreboard(2);
        gm.threepCanvasPrefab = Scoreboard(4);
        // health and time go to both Game_Rules and GameMaster, so changing one of them in
        // configure leaves the other at the value passed to Build.
        gm.maxHealth = health;
        gm.matchLenth = time;
        gm.RespawnTime = 2f;
        gm.timeTillStart = 3f;
        gm.standeredTimeTillStart = 3f;
        gm.getready = new AudioClip();

        // Each 32-unit wall is centred 15 units out and spans -16 to 16, so the four overlap at
        // the corners. Wall switches each one on at once, ahead of the objects above.
        Wall("North", new Vector3(0, 0, 15), new Vector3(32, 4, 1));
        Wall("South", new Vector3(0, 0, -15), new Vector3(32, 4, 1));
        Wall("East", new Vector3(15, 0, 0), new Vector3(1, 4, 32));
        Wall("West", new Vector3(-15, 0, 0), new Vector3(1, 4, 32));

        // configure runs while the material table, rules and GameMaster are inactive, so whatever
        // it sets on GameMaster or its prefabs is in place before any of their scripts wake.
        configure?.Invoke(gm);
        // The objects tagged MD and GR are switched on before GameMaster, so they are active when
        // GameMaster's scripts wake; with rules false, Game_Rules stays inactive.
        mdObject.SetActive(true);
        grObject.SetActive(rules);
        gmObject.SetActive(true);
        return gm;
    }

    static void Wall(string name, Vector3 position, Vector3 size)
    {
        GameObject wall = SceneObject(name, "Wall");
        wall.layer = WallLayer;
        wall.transform.position = position;
        wall.AddComponent<BoxCollider>().size = size;
        wall.AddComponent<MeshRenderer>().material = Mat("Concrete", 0.5f, 0.5f, 0.5f);
        wall.SetActive(true);
    }

    /// <summary>
    /// A prefab that removes itself after a while, for sounds and particle effects.
    /// </summary>
    public static GameObject Effect(string name, bool particles)
    {
        GameObject effect = Host.Prefab(name);
        // The 0.5 timeToDie on BulletAudio sets the effect's short life. Only the sound variant
        // gets an AudioSource wired into aso; the particle variant does not set aso.
        BulletAudio lifetime = effect.AddComponent<BulletAudio>();
        lifetime.timeToDie = 0.5f;
        if (particles)
        {
            effect.AddComponent<ParticleSystem>();
        }
        else
        {
            lifetime.aso = effect.AddComponent<AudioSource>();
        }
        return effect;
    }

    /// <summary>
    /// A bullet without its flight script: Team, Bullet_Health with a tip, Rigidbody and a trigger.
    /// </summary>
    public static GameObject Shell(string name, Material damaged)
    {
        GameObject shell = Host.Prefab(name);
        shell.tag = "Bullet";
        shell.AddComponent<Team>().player = 1;
        // The tip sits 0.2 units ahead along z. Because it is a child of the shell, Instantiate
        // points a copy's tips at the copy's own Tip.
        GameObject tip = Part(shell, "Tip", new Vector3(0, 0, 0.2f));
        tip.AddComponent<MeshRenderer>();
        Bullet_Health bh = shell.AddComponent<Bullet_Health>();
        bh.health = 1;
        bh.damagedMaterial = damaged;
        bh.tips = new[] { tip };
        // The shell's own renderer is the only entry in Bullet_Health's mr; the tip's renderer is
        // reached only through tips.
        bh.mr = new[] { shell.AddComponent<MeshRenderer>() };
        bh.mr[0].material = Mat("Shell", 0.8f, 0.8f, 0.8f);
        shell.AddComponent<Rigidbody>();
        BoxCollider box = shell.AddComponent<BoxCollider>();
        box.size = new Vector3(0.3f, 0.3f, 0.3f);
        // A trigger collider on a Rigidbody, so hits arrive as trigger events rather than
        // collisions.
        box.isTrigger = true;
        return shell;
    }

    public static GameObject Bullet(Material damaged)
    {
        // Shell supplies everything but the flight script, and BasicProjectile is added on top.
        GameObject bullet = Shell("BasicShot", damaged);
        BasicProjectile bp = bullet.AddComponent<BasicProjectile>();
        bp.speed = 20f;
        bp.damage = 10f;
        bp.otherBulletDamage = 1;
        // On the prefab, bp.tips and Bullet_Health.tips hold the same array. Instantiate clones
        // arrays field by field, so each copy gets two separate arrays that point at the same
        // copied Tip.
        bp.tips = bullet.GetComponent<Bullet_Health>().tips;
        // The impact and sound effects are prefabs outside the bullet's hierarchy, so every bullet
        // copy refers to these same two prefabs.
        bp.ps = Effect("Impact", true);
        bp.audioObject = Effect("BulletSound", false);
        bp.explodeSound = new AudioClip();
        bp.hitPlayerSound = new AudioClip();
        bp.minVolume = 0.1f;
        bp.maxVolume = 0.3f;
        return bullet;
    }

    static GameObject Tank(GameObject blank, GameObject bullet, Material damaged)
    {
        GameObject tank = Host.Prefab("Tank");
        tank.tag = "Player";
        tank.AddComponent<Team>().player = 1;
        Player pl = tank.AddComponent<Player>();
        PBot bot = tank.AddComponent<PBot>();
        NavMeshAgent agent = tank.AddComponent<NavMeshAgent>();
        Health health = tank.AddComponent<Health>();
        Player_Material_Selector pms = tank.AddComponent<Player_Material_Selector>();
        // All rotation is frozen, so physics forces alone do not turn or tip the tank.
        tank.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        tank.AddComponent<CapsuleCollider>();
        MeshRenderer hull = tank.AddComponent<MeshRenderer>();
        hull.material = Mat("Hull", 0.6f, 0.6f, 0.6f);

        GameObject body = Part(tank, "Body", Vector3.zero);
        body.AddComponent<MeshRenderer>().material = hull.material;
        GameObject turret = Part(tank, "Turret", new Vector3(0, 0.6f, 0));
        MeshRenderer turretRenderer = turret.AddComponent<MeshRenderer>();
        GameObject cannon = Part(turret, "Cannon", new Vector3(0, 0.6f, 0.6f));
        MeshRenderer cannonRenderer = cannon.AddComponent<MeshRenderer>();
        GameObject wreck = Part(tank, "DeadPlayer", Vector3.zero);
        wreck.AddComponent<MeshRenderer>();
        wreck.SetActive(false);

        pl.bot = true;
        pl.ReguLarControls = false;
        pl.speed = 4f;
        pl.turnSpeed = 90f;
        pl.fallSpeed = -10f;
        pl.cannon = cannon;
        pl.cannonRecoil = 0f;
        // ShotSpawn and ShootEffectSpawn share the offset (0.3, 0.6, 1.2): right of centre, ahead
        // of the tank and at turret height.
        pl.shotSpawn = Part(tank, "ShotSpawn", new Vector3(0.3f, 0.6f, 1.2f)).transform;
        pl.shootEffectSpawn = Part(tank, "ShootEffectSpawn", new Vector3(0.3f, 0.6f, 1.2f)).transform;
        pl.cameraStand = Part(tank, "CameraStand", new Vector3(0, 3f, -4f)).transform;
        pl.basicShot = bullet;
        pl.rateOfFireB = 0.5f;
        pl.whatIsWall = 1 << WallLayer;
        pl.groundedRayDistance = 1.1f;
        AudioSource[] sources = { tank.AddComponent<AudioSource>(), tank.AddComponent<AudioSource>() };
        pl.trackSource = sources[0];
        pl.soundEffectsSource = sources[1];
        pl.shootSound = new AudioClip();
        pl.reloadSound = new AudioClip();
        pl.deploySound = new AudioClip();
        pl.nopeSOund = new AudioClip();
        pl.minShootVol = 0.2f;
        pl.maxShootVol = 0.4f;
        pl.tackVolume = 0.5f;
        pl.shootEffect = Effect("ShootEffect", true);
        pl.turretMR = turretRenderer;
        pl.ogTMat = Mat("Turret", 0.3f, 0.3f, 0.3f);
        pl.highMat = Mat("Loaded", 1f, 0.9f, 0.5f);
        pl.ettertime = 0.3f;
        turretRenderer.material = pl.ogTMat;

        health.deadPlayer = wreck;
        // Health gets the body and turret objects, not the hull renderer on the tank itself or the
        // cannon.
        health.body = new[] { body, turret };
        health.damagedMaterial = damaged;

        bot.ag = agent;
        bot.blank = blank;
        bot.changeShotTime = 3f;
        bot.shotgunRange = 8f;
        bot.sniperRange = 8f;
        bot.standeredRange = 5f;
        // Layers 10 to 13 together: 1024 + 2048 + 4096 + 8192 = 15360.
        bot.whatIsPlayer = (1 << 10) | (1 << 11) | (1 << 12) | (1 << 13);
        // With updatePosition off, the agent never moves the tank itself. It still reports a
        // desiredVelocity of length speed, here 1, from the tank's position toward its
        // destination.
        agent.speed = 1f;
        agent.updatePosition = false;

        // The hull and body renderers are primary and only the cannon is accent; the turret
        // renderer is in neither list and keeps ogTMat.
        pms.primary = new[] { hull, body.GetComponent<MeshRenderer>() };
        pms.accent = new[] { cannonRenderer };
        return tank;
    }

    static GameObject Cam(float x, float y, float width, float height)
    {
        GameObject cam = Host.Prefab("Camera");
        // The rect gives the lower-left corner, then the width and height, all as fractions of the
        // screen.
        cam.AddComponent<Camera>().rect = new Rect(x, y, width, height);
        return cam;
    }

    static GameObject Hud()
    {
        GameObject hud = Host.Prefab("PlayerCanvas");
        hud.AddComponent<Canvas>();
        DisplayScript ds = hud.AddComponent<DisplayScript>();
        // Two display roots get parallel widgets. The second, WideDisplay, gets only a health bar,
        // mines, power shots, a round table, R1, L1, a selector and a mine button.
        ds.dis1 = Part(hud, "Display", Vector3.zero);
        ds.dis2 = Part(hud, "WideDisplay", Vector3.zero);
        ds.loadedPowColor = new Color(1f, 0.8f, 0f);
        ds.pressedColor = new Color(0.5f, 0.5f, 0.5f);
        ds.changeAmmoCoolDown = 0.2f;
        ds.hb = Graphic<Image>(ds.dis1, "HealthBar");
        ds.pillars = Graphic<Text>(ds.dis1, "Pillars");
        ds.snippys = Graphic<Text>(ds.dis1, "Snipers");
        ds.mines = Graphic<Text>(ds.dis1, "Mines");
        ds.shotguns = Graphic<Text>(ds.dis1, "Triples");
        ds.richos = Graphic<Text>(ds.dis1, "Richos");
        ds.powerShotText = Graphic<Text>(ds.dis1, "PowerShots");
        ds.powShotRoundTable = Part(ds.dis1, "RoundTable", Vector3.zero).AddComponent<RectTransform>();
        ds.r1 = Graphic<Image>(ds.dis1, "R1");
        ds.l1 = Graphic<Image>(ds.dis1, "L1");
        ds.selector = Graphic<Image>(ds.dis1, "Selector");
        ds.mineDis = Graphic<Image>(ds.dis1, "MineButton");
        ds.hb1 = Graphic<Image>(ds.dis2, "HealthBar");
        ds.mines1 = Graphic<Text>(ds.dis2, "Mines");
        ds.powerShotText1 = Graphic<Text>(ds.dis2, "PowerShots");
        ds.powShotRoundTable1 = Part(ds.dis2, "RoundTable", Vector3.zero).AddComponent<RectTransform>();
        ds.r11 = Graphic<Image>(ds.dis2, "R1");
        ds.l11 = Graphic<Image>(ds.dis2, "L1");
        ds.selector1 = Graphic<Image>(ds.dis2, "Selector");
        ds.mineDis1 = Graphic<Image>(ds.dis2, "MineButton");
        return hud;
    }

    /// <summary>
    /// The scoreboard overlay: two pips per player, score texts, stacked bars, countdown and timer.
    /// </summary>
    static GameObject Scoreboard(int slots)
    {
        // The prefab name carries the slot count, giving Scoreboard2 or Scoreboard4.
        GameObject board = Host.Prefab("Scoreboard" + slots);
        board.AddComponent<Canvas>();
        WinnerDisplay wd = board.AddComponent<WinnerDisplay>();
        wd.countDownText = Graphic<Text>(board, "CountDown");
        wd.MatchEnds = Graphic<Text>(board, "MatchEnds");
        // Win pips are made for all four players whatever slots is.
        wd.pl1Wins = new[] { Graphic<Image>(board, "P1Win1"), Graphic<Image>(board, "P1Win2") };
        wd.pl2Wins = new[] { Graphic<Image>(board, "P2Win1"), Graphic<Image>(board, "P2Win2") };
        wd.pl3Wins = new[] { Graphic<Image>(board, "P3Win1"), Graphic<Image>(board, "P3Win2") };
        wd.pl4Wins = new[] { Graphic<Image>(board, "P4Win1"), Graphic<Image>(board, "P4Win2") };
        // PlayerText always has four entries, but only the first slots entries get a Text; with
        // slots 2, entries 2 and 3 stay null.
        wd.PlayerText = new Text[4];
        for (int i = 0; i < slots; i++)
        {
            wd.PlayerText[i] = Graphic<Text>(board, "Score" + (i + 1));
        }
        wd.IMB = Graphic<Image>(board, "BarBlue");
        wd.IMR = Graphic<Image>(board, "BarRed");
        wd.IMG = Graphic<Image>(board, "BarGreen");
        wd.IMY = Graphic<Image>(board, "BarYellow");
        return board;
    }

    /// <summary>
    /// The wiring for bots: each one is aimed at the next player in turn, and a bot whose target
    /// has died is aimed at the next living one.
    /// </summary>
    public static void AimBots(GameMaster gm)
    {
        // For n playing players, bot i tries players i+1, i+2 and so on modulo n and stops at the
        // first living one. For example, with n = 3, bot 2 tries player 0, then player 1, and
        // keeps player 1 even if both are dead. A bot whose target is alive keeps it, and with n =
        // 1 no target is set. Each of the first n entries of gm.player needs a PBot, and each
        // target needs a Health.
        for (int i = 0; i < gm.playingPlayers; i++)
        {
            PBot bot = gm.player[i].GetComponent<PBot>();
            for (int k = 1; k < gm.playingPlayers && (bot.target == null || bot.target.GetComponent<Health>().hasdied); k++)
            {
                bot.target = gm.player[(i + k) % gm.playingPlayers].transform;
            }
        }
    }

    /// <summary>
    /// Builds the "WinScreen" scene: WinText and its four team figures.
    /// </summary>
    public static WinText BuildWinScreen()
    {
        // WinText and the figures are separate root objects. Each figure is switched on before the
        // WinText object, so all four are active when WinText's scripts wake.
        GameObject screen = SceneObject("WinText", "Untagged");
        WinText wt = screen.AddComponent<WinText>();
        wt.text = Graphic<Text>(screen, "Text");
        wt.dummys = new Team[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject figure = SceneObject("Figure" + (i + 1), "Untagged");
            // Figures stand 2 units apart along x, at 0, 2, 4 and 6.
            figure.transform.position = new Vector3(i * 2f, 0, 0);
            wt.dummys[i] = figure.AddComponent<Team>();
            Player_Material_Selector pms = figure.AddComponent<Player_Material_Selector>();
            pms.primary = new[] { figure.AddComponent<MeshRenderer>() };
            // An empty accent array rather than null, so a figure has no accent renderer.
            pms.accent = new MeshRenderer[0];
            figure.SetActive(true);
        }
        screen.SetActive(true);
        return wt;
    }
}
