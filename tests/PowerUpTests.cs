/*
 * Builds a power-up dispenser over six copies of one pickup prefab and checks how it cycles or
 * randomly picks enabled powers. The pickup carries six sprites and materials indexed by power and
 * an icon prefab made for each camera. The tests also check how icons are set per camera and what
 * each pickup grants once its cooldown ends. Touch moves a player off the spawn point and back so
 * the trigger sees a fresh entry.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PowerUpTests
{
    static PowerUpDispenser Dispenser(bool randoms, bool[] enabled, GameObject tutorialCam = null)
    {
        GameObject pickup = Host.Prefab("Pickup");
        Pow_Script pow = pickup.AddComponent<Pow_Script>();
        pickup.AddComponent<MeshRenderer>().enabled = false;
        pickup.AddComponent<BoxCollider>().isTrigger = true;
        pow.displaySpawn = Arena.Part(pickup, "DisplaySpawn", new Vector3(0, 1, 0)).transform;
        // One sprite and one material per power index; the icons are checked against sprites[0].
        pow.sprites = new Sprite[6];
        pow.mats = new Material[6];
        for (int i = 0; i < 6; i++)
        {
            pow.sprites[i] = new Sprite();
            pow.mats[i] = new Material();
        }
        pow.displayColor = Color.white;
        pow.display = Host.Prefab("PowDisplay");
        pow.display.AddComponent<PowDisplay>().dis = Arena.Part(pow.display, "Icon", Vector3.zero).AddComponent<Image>();

        GameObject d = Arena.SceneObject("Dispenser", "Untagged");
        PowerUpDispenser dispenser = d.AddComponent<PowerUpDispenser>();
        dispenser.powerSpawn = Arena.Part(d, "Spawn", new Vector3(0, 0, -6)).transform;
        dispenser.resetSpeed = 1f;
        dispenser.powers = new[] { pickup, pickup, pickup, pickup, pickup, pickup };
        dispenser.randomPowers = enabled;
        // Amounts per power index are 5, 2, 3, 1, 1 and 1. The tests expect index 0 to add 5
        // health, index 3 one triple shot and index 4 one sniper shot.
        dispenser.tamountOfPowers = new[] { 5, 2, 3, 1, 1, 1 };
        dispenser.randoms = randoms;
        // Passing a tutorial camera switches on tutorial mode, in which only one icon is made.
        dispenser.tutorial = tutorialCam != null;
        dispenser.tutorialcam = tutorialCam;
        d.SetActive(true);
        Host.Step(Frames.Frame);
        return dispenser;
    }

    static void Touch(Player pl, PowerUpDispenser dispenser)
    {
        pl.transform.position = new Vector3(5, 0, 5);
        Host.Step(Frames.Frame);
        pl.transform.position = dispenser.powerSpawn.position;
        // Running 0.1 s of frames gives the trigger time to fire after the move.
        Frames.Run(0.1f);
    }

    [Fact]
    public void The_dispenser_cycles_enabled_powers_shows_an_icon_per_camera_and_grants_after_the_cooldown()
    {
        Frames.Quiet();
        GameMaster gm = Arena.Build(4, 1, configure: g => Weapons.Arm(g, false));
        Frames.Run(2.6f);
        Player pl = gm.player[0].GetComponent<Player>();
        Health health = pl.GetComponent<Health>();
        // The enabled indices are 0, 2 and 3, so the dispenser runs 0, 2, 3 and back to 0.
        PowerUpDispenser dispenser = Dispenser(false, new[] { true, false, true, true, false, false });

        Pow_Script pow = dispenser.currentPow.GetComponent<Pow_Script>();
        Assert.Equal(0, pow.witchPower);
        Assert.Equal(5, pow.amountOfPowers);
        Assert.False(pow.GetComponent<MeshRenderer>().enabled);
        GameObject[] icons = { pow.cam1, pow.cam2, pow.cam3, pow.cam4 };
        GameObject[] cams = { gm.p1Cam, gm.p2Cam, gm.p3Cam, gm.p4Cam };
        for (int i = 0; i < 4; i++)
        {
            PowDisplay icon = icons[i].GetComponent<PowDisplay>();
            // Icon i sits on layer 19 + i and points at camera i.
            Assert.Equal(19 + i, icon.gameObject.layer);
            Assert.Same(cams[i].transform, icon.cam);
            Assert.Same(pow.sprites[0], icon.dis.sprite);
        }
        Frames.Run(0.5f);
        // With resetSpeed 1, half a second of cooldown leaves the icon half filled.
        Assert.Equal(0.5f, icons[3].GetComponent<PowDisplay>().dis.fillAmount, 1);
        Vector3 toCamera = (gm.p4Cam.transform.position - icons[3].transform.position).normalized;
        Assert.Equal(toCamera, icons[3].GetComponent<PowDisplay>().dis.transform.forward);

        health.DoDamage(10f, 2);
        // The pickup is still hidden, so touching it changes nothing: health reads 20 after the 10
        // damage and the same pickup remains.
        Touch(pl, dispenser);
        Assert.Equal(20f, health.health);
        Assert.Same(pow, dispenser.currentPow.GetComponent<Pow_Script>());
        Frames.Run(0.5f);
        Assert.True(pow.GetComponent<MeshRenderer>().enabled);
        Touch(pl, dispenser);
        // After a full second the pickup shows, adds 5 health (20 to 25) and destroys itself.
        Assert.Equal(25f, health.health);
        Assert.False(pow);

        pow = dispenser.currentPow.GetComponent<Pow_Script>();
        Assert.Equal(2, pow.witchPower);
        pl.powerShots = 10;
        Frames.Run(1f);
        Touch(pl, dispenser);
        Assert.False(pow);
        // With powerShots already at 10, the pickup is used up but the count stays at 10.
        Assert.Equal(10, pl.powerShots);

        Assert.Equal(3, dispenser.currentPow.GetComponent<Pow_Script>().witchPower);
        Frames.Run(1f);
        Touch(pl, dispenser);
        Assert.Equal(1, pl.tripleShots);
        Assert.Equal(0, dispenser.currentPow.GetComponent<Pow_Script>().witchPower);
    }

    [Fact]
    public void A_random_tutorial_dispenser_picks_only_enabled_powers_and_shows_one_icon()
    {
        Frames.Quiet();
        GameMaster gm = Arena.Build(2, 1, configure: g => Weapons.Arm(g, false));
        PowerUpDispenser dispenser = Dispenser(true, new[] { false, false, false, false, true, false }, gm.p1Cam);
        Pow_Script pow = dispenser.currentPow.GetComponent<Pow_Script>();
        // Only index 4 is enabled, so the random pick can land nowhere else, and it picks 4 again
        // after use.
        Assert.Equal(4, pow.witchPower);
        Assert.Null(pow.cam2);
        Assert.Equal(19, pow.cam1.layer);
        Frames.Run(3f);
        Player pl = gm.player[0].GetComponent<Player>();
        Touch(pl, dispenser);
        Assert.Equal(1, pl.sniperShots);
        Assert.Equal(4, dispenser.currentPow.GetComponent<Pow_Script>().witchPower);
    }
}
