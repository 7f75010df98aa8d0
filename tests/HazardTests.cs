/*
 * Builds hazards from 2×2×2 boxes, trigger or solid, in a two-player arena and checks how each
 * hurts, moves, relocates or stands down. Arena2 sets Game_Rules.mapHazards on or off and runs 2.6
 * seconds before the test starts. Put moves a player and steps one frame so the physics callbacks
 * run before the next assertion. Each test reads player health and positions together with the
 * hazard's own fields, such as entered-player lists, teleport markers and materials.
 */
using UnityEngine;
using Xunit;

public class HazardTests
{
    /// <summary>
    /// Callers add their hazard component and set its fields before SetActive(true), so the
    /// component starts with them in place.
    /// </summary>
    static GameObject Box(string name, Vector3 at, bool trigger)
    {
        GameObject box = Arena.SceneObject(name, "Untagged");
        box.transform.position = at;
        BoxCollider collider = box.AddComponent<BoxCollider>();
        collider.size = new Vector3(2, 2, 2);
        collider.isTrigger = trigger;
        box.AddComponent<MeshRenderer>().material = new Material();
        return box;
    }

    static GameMaster Arena2(bool hazards)
    {
        Frames.Quiet();
        GameMaster gm = Arena.Build(2, 1, configure: g => Weapons.Arm(g, false));
        GameObject.FindWithTag("GR").GetComponent<Game_Rules>().mapHazards = hazards;
        Frames.Run(2.6f);
        return gm;
    }

    static void Put(GameMaster gm, int player, Vector3 at)
    {
        gm.player[player].transform.position = at;
        Host.Step(Frames.Frame);
    }

    [Fact]
    public void Death_zones_hurt_everyone_inside_on_their_beat_and_lava_burns_on_contact()
    {
        GameMaster gm = Arena2(true);
        Health health = gm.player[0].GetComponent<Health>();
        GameObject zone = Box("Zone", new Vector3(-3, 0, 5), true);
        zone.AddComponent<AudioSource>();
        Death_area da = zone.AddComponent<Death_area>();
        da.rateOfDeath = 0.5f;
        da.Damage = 5f;
        da.enteredPlayers = new GameObject[4];
        zone.SetActive(true);
        GameObject extra = Box("Extra", new Vector3(-3, 0, 7), true);
        extra.AddComponent<DeathAreaHelpers>().da = da;
        extra.SetActive(true);

        // Health starts at 30; entering the zone costs Damage 5 at once, giving 25, and lastHit
        // becomes 5.
        Put(gm, 0, new Vector3(-3, 0, 5));
        Host.Step(Frames.Frame);
        Assert.Equal(25f, health.health);
        Assert.Equal(5, health.lastHit);
        // Each further rateOfDeath of 0.5 s takes another 5: 20 inside the zone, then 15 inside
        // the DeathAreaHelpers box linked to it.
        Frames.Run(0.5f);
        Assert.Equal(20f, health.health);
        Put(gm, 0, new Vector3(-3, 0, 7.5f));
        Frames.Run(0.5f);
        Assert.Equal(15f, health.health);
        // Leaving the helper while still inside the zone keeps the damage going.
        Put(gm, 0, new Vector3(-3, 0, 6));
        Put(gm, 0, new Vector3(-3, 0, 5));
        Frames.Run(0.5f);
        Assert.Equal(10f, health.health);
        // Moving clear of both boxes holds health at 10 and empties enteredPlayers.
        Put(gm, 0, new Vector3(-3, 0, 12));
        Frames.Run(1f);
        Assert.Equal(10f, health.health);
        Assert.All(da.enteredPlayers, p => Assert.Null(p));

        GameObject lava = Box("Lava", new Vector3(-3, 0, -5), false);
        Lava hot = lava.AddComponent<Lava>();
        hot.Damage = 7f;
        hot.TrackMoveingSpeed = 1f;
        lava.SetActive(true);
        // Lava with Damage 7 takes health from 10 to 3 within half a second of contact, and its
        // texture offset scrolls diagonally, both axes equal and past 1.4.
        Put(gm, 0, new Vector3(-3, 0, -5));
        Frames.Run(0.5f);
        Assert.Equal(3f, health.health);
        Vector2 offset = lava.GetComponent<MeshRenderer>().material.GetTextureOffset(Shader.PropertyToID("_DetailAlbedoMap"));
        Assert.True(offset.x > 1.4f);
        Assert.Equal(offset.x, offset.y);
    }

    [Fact]
    public void Belts_black_holes_portals_and_teleporters_move_players()
    {
        GameMaster gm = Arena2(true);
        GameObject belt = Box("Belt", new Vector3(8, 0, -5), false);
        ConveyerBelt conveyer = belt.AddComponent<ConveyerBelt>();
        conveyer.TrackMoveingSpeed = 1f;
        belt.SetActive(true);
        Put(gm, 1, new Vector3(8, 0, -5.5f));
        Frames.Run(0.1f);
        // Belt speed 1 moves a player on it 10 units a second along +z: -5.5 to -4.5 in 0.1 s.
        Assert.Equal(-5.5f + 10f * 0.1f, gm.player[1].transform.position.z, 1);

        GameObject hole = Box("Hole", new Vector3(8, 0, 5), true);
        Black_Hole blackHole = hole.AddComponent<Black_Hole>();
        blackHole.possibleSpawns = new[] { Arena.Part(hole, "Exit", new Vector3(-16, 0, 5)).transform };
        hole.SetActive(true);
        Put(gm, 1, new Vector3(8, 0, 5));
        Host.Step(Frames.Frame);
        // The landing point (-8, 0, 10) is the hole's centre (8, 0, 5) plus the offset (-16, 0, 5)
        // given to the exit part.
        Assert.Equal(new Vector3(-8, 0, 10), gm.player[1].transform.position);

        GameObject portal = Box("Portal", new Vector3(10, 0, 0), true);
        portal.AddComponent<Portal>();
        portal.SetActive(true);
        Put(gm, 1, new Vector3(10, 0, 0));
        Host.Step(Frames.Frame);
        Assert.Equal(-9f, gm.player[1].transform.position.x, 3);

        GameObject wrap = Box("Wrap", new Vector3(0, 0, 10), true);
        Simple_Telaporter simple = wrap.AddComponent<Simple_Telaporter>();
        simple.flipPlayer = true;
        wrap.SetActive(true);
        Put(gm, 1, new Vector3(0, 0, 10));
        Host.Step(Frames.Frame);
        // flipPlayer mirrors z from 10 to -10 × 1.008 = -10.08 and sets yaw 0; the JustTelaported
        // marker it adds is gone within 0.2 s.
        Assert.Equal(-10f * 1.008f, gm.player[1].transform.position.z, 3);
        Assert.Equal(0f, gm.player[1].transform.eulerAngles.y, 1);
        Assert.NotNull(gm.player[1].GetComponent<JustTelaported>());
        Frames.Run(0.2f);
        Assert.Null(gm.player[1].GetComponent<JustTelaported>());

        TelaPorter[] ends = new TelaPorter[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject end = Box("Teleporter", new Vector3(-10 + 20 * i, 0, -10), true);
            ends[i] = end.AddComponent<TelaPorter>();
            ends[i].justTelaported = new GameObject[4];
        }
        // Each end points at the other; both are set up before either is activated.
        ends[0].otherEnd = ends[1].transform;
        ends[1].otherEnd = ends[0].transform;
        ends[0].gameObject.SetActive(true);
        ends[1].gameObject.SetActive(true);
        Put(gm, 0, new Vector3(-10, 0, -10));
        Frames.Run(0.2f);
        // Entering end 0 puts the player on end 1's centre, and end 1 keeps the player in slot 0
        // until the player steps off its box.
        Assert.Equal(new Vector3(10, 0, -10), gm.player[0].transform.position);
        Assert.Same(gm.player[0], ends[1].justTelaported[0]);
        Put(gm, 0, new Vector3(0, 0, -5));
        Host.Step(Frames.Frame);
        Assert.Null(ends[1].justTelaported[0]);
    }

    [Fact]
    public void With_map_hazards_off_the_hazards_stand_down()
    {
        GameMaster gm = Arena2(false);
        GameObject belt = Box("Belt", new Vector3(8, 0, -5), false);
        belt.AddComponent<ConveyerBelt>();
        GameObject hole = Box("Hole", new Vector3(8, 0, 5), true);
        hole.AddComponent<Black_Hole>();
        GameObject field = Box("Field", Vector3.zero, true);
        ForceFeildRegulator regulator = field.AddComponent<ForceFeildRegulator>();
        regulator.objects = new[] { Arena.Part(field, "Wall", Vector3.zero) };
        GameObject turret = Box("Turret", new Vector3(0, 0, -8), false);
        E_Turret eTurret = turret.AddComponent<E_Turret>();
        GameObject dark = Box("Dark", Vector3.zero, false);
        HazardControllerDark controller = dark.AddComponent<HazardControllerDark>();
        controller.lights = new[] { Arena.Part(dark, "Red", Vector3.zero) };
        controller.onlight = Arena.Part(dark, "Plain", Vector3.zero);
        controller.onlight.SetActive(false);
        HazardsSwitcher switcher = dark.AddComponent<HazardsSwitcher>();
        switcher.destorythis = Arena.Part(dark, "Spikes", Vector3.zero);
        switcher.alternetSpawnpoints = new[] { Arena.Part(dark, "Safe", Vector3.zero).transform };
        // Every hazard is configured before any is activated, then 0.2 s runs with mapHazards off.
        foreach (GameObject g in new[] { belt, hole, field, turret, dark })
        {
            g.SetActive(true);
        }
        Put(gm, 1, new Vector3(8, 0, -5.5f));
        Frames.Run(0.2f);

        // With hazards off: the belt leaves the player at -5.5, and the hole is raised to y = 1
        // with a solid collider. The field, its wall, the red light and the spikes are destroyed,
        // which makes Unity's bool check false. The turret is off, the plain light is shown, and
        // the game master takes the switcher's spawn array itself.
        Assert.Equal(-5.5f, gm.player[1].transform.position.z, 3);
        Assert.Equal(1f, hole.transform.position.y);
        Assert.False(hole.GetComponent<BoxCollider>().isTrigger);
        Assert.False(field);
        Assert.False(regulator.objects[0]);
        Assert.False(eTurret.on);
        Assert.False(controller.lights[0]);
        Assert.True(controller.onlight.activeSelf);
        Assert.False(switcher.destorythis);
        Assert.Same(switcher.alternetSpawnpoints, gm.spawnPoints);
    }

    [Fact]
    public void Timed_hazards_rise_flicker_and_fire_and_lights_follow_their_player_and_camera()
    {
        GameMaster gm = Arena2(true);
        GameObject tide = Box("Tide", new Vector3(0, -2, 0), false);
        Rising_Tide_DeathMover mover = tide.AddComponent<Rising_Tide_DeathMover>();
        mover.rateoftravel = 10f;
        mover.Destination = Arena.Part(tide, "Top", new Vector3(0, 2, 0)).transform;
        // Unparenting keeps the Destination at world (0, 0, 0) while the tide moves instead of
        // carrying it along.
        mover.Destination.parent = null;
        mover.warningTime = 0.5f;
        mover.timeDown = 1f;
        mover.timeUp = 1f;
        mover.lights = new[] { tide.GetComponent<MeshRenderer>() };
        mover.onmat = new Material();
        mover.offmat = new Material();
        GameObject field = Box("Field", Vector3.zero, true);
        ForceFeildRegulator regulator = field.AddComponent<ForceFeildRegulator>();
        regulator.timeToChange = 0.5f;
        regulator.objects = new[] { Arena.Part(field, "Wall", Vector3.zero) };
        GameObject turret = Box("Turret", new Vector3(-3, 0, -8), false);
        E_Turret eTurret = turret.AddComponent<E_Turret>();
        eTurret.shotSpeed = 0.5f;
        eTurret.shotSpawn = turret.transform;
        eTurret.shootEffect = Arena.Effect("Flash", true);
        eTurret.shot = Arena.Effect("TurretShot", true);
        eTurret.shot.GetComponent<BulletAudio>().timeToDie = 5f;
        eTurret.soundEffectsSource = turret.AddComponent<AudioSource>();
        GameObject spot = Arena.SceneObject("Spot", "Untagged");
        spot.AddComponent<Light>();
        spot.AddComponent<SpotLightSetUp>().player = 1;
        foreach (GameObject g in new[] { tide, field, turret, spot })
        {
            g.SetActive(true);
        }

        // After 0.3 s the tide shows offmat, the spotlight is parented to player 2's tank, the
        // turret faces player 1 within a degree, and one shot exists.
        Frames.Run(0.3f);
        Assert.Same(mover.offmat, mover.lights[0].material);
        Assert.Same(gm.player[1].transform, spot.transform.parent);
        Assert.Equal(0f, Quaternion.LookRotation(gm.player[0].transform.position - turret.transform.position).eulerAngles.y - turret.transform.eulerAngles.y, 1);
        Assert.Equal(1, Weapons.Count("TurretShot(Clone)"));
        // By 0.6 s the light shows onmat, the wall is off after timeToChange 0.5, and a second
        // shot exists, one per shotSpeed of 0.5 s.
        Frames.Run(0.3f);
        Assert.Same(mover.onmat, mover.lights[0].material);
        Assert.False(regulator.objects[0].activeSelf);
        Assert.Equal(2, Weapons.Count("TurretShot(Clone)"));
        Frames.Run(0.6f);
        Assert.True(regulator.objects[0].activeSelf);
        // By 1.2 s the wall is back and the tide sits on its Destination; 1.2 s later it is back
        // at its start.
        Assert.Equal(new Vector3(0, 0, 0), tide.transform.position);
        Frames.Run(1.2f);
        Assert.Equal(new Vector3(0, -2, 0), tide.transform.position);

        Weapons.Press("Pillar2");
        // Pressing Pillar2 turns off the light set up with player 1.
        Assert.False(spot.GetComponent<Light>().enabled);

        GameObject[] lights = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            lights[i] = new GameObject("Lamp") { tag = "Light", layer = 19 + i };
        }
        GameObject cam = new GameObject("Cam");
        cam.AddComponent<NoSeeLights>().whatlightdosee = 2;
        // With whatlightdosee 2 the camera hides the first lamp and keeps the second while it
        // renders; OnPostRender turns the hidden lamp back on.
        cam.SendMessage("OnPreRender");
        Assert.False(lights[0].activeSelf);
        Assert.True(lights[1].activeSelf);
        cam.SendMessage("OnPostRender");
        Assert.True(lights[0].activeSelf);
    }
}
