/*
 * Drives player 1's weapons through simulated buttons and axes in an arena from Weapons.Ready.
 * Button names end in 1 for the first gamepad. With regular controls off, Fire11 fires the
 * selected power shot while Snippy1 is held, and the bumpers cycle the selection. With regular
 * controls on, each weapon has its own button and its own count.
 */
using UnityEngine;
using Xunit;

public class WeaponTests
{
    [Fact]
    public void Basic_shot_waits_its_cooldown_bumpers_cycle_with_wrap_and_an_empty_power_shot_is_refused()
    {
        Player pl = Weapons.Ready(false);
        Weapons.Press("Fire11");
        Assert.Equal(1, Weapons.Count<BasicProjectile>());
        Assert.Equal(1, Object.FindObjectsOfType<BasicProjectile>()[0].GetComponent<Team>().player);
        // Fire11 stays held, so one shot after 0.3 s and two after 0.6 s put the basic cooldown
        // between those times.
        Frames.Run(0.3f);
        Assert.Equal(1, Weapons.Count<BasicProjectile>());
        Frames.Run(0.3f);
        Assert.Equal(2, Weapons.Count<BasicProjectile>());
        Weapons.Release("Fire11");

        pl.powerShots = 12;
        Host.Step(Frames.Frame);
        // 12 becomes 10 in one frame, so power shots are capped at 10.
        Assert.Equal(10, pl.powerShots);

        // From the default selection of 1, Triple1 wraps down to 3 and Richo1 wraps up to 1, then
        // moves to 2, so the selection cycles through 1 to 3.
        Weapons.Press("Triple1");
        Assert.Equal(3, pl.currentPowShot);
        Weapons.Release("Triple1");
        Weapons.Press("Richo1");
        Assert.Equal(1, pl.currentPowShot);
        Weapons.Release("Richo1");
        Weapons.Press("Richo1");
        Assert.Equal(2, pl.currentPowShot);
        Weapons.Release("Richo1");

        pl.powerShots = 0;
        // 0.6 s clears the cooldowns, so the refusal below comes from the empty count alone.
        Frames.Run(0.6f);
        Host.Hold("Snippy1", true);
        Weapons.Press("Fire11");
        Host.Step(Frames.Frame);
        // The refusal shows as the damaged material on the turret, with no marker and no shot;
        // after 0.4 s the turret is back to highMat.
        Assert.Same(pl.GetComponent<Health>().damagedMaterial, pl.turretMR.material);
        Assert.Equal(0, Weapons.Count("Target(Clone)"));
        Assert.Equal(0, Weapons.Count<BasicProjectile>());
        Frames.Run(0.4f);
        Assert.Same(pl.highMat, pl.turretMR.material);
    }

    [Fact]
    public void Power_shots_fan_a_triple_aim_and_fire_a_sniper_and_ricochet_waits_its_own_rate()
    {
        Player pl = Weapons.Ready(false, g => g.powerShots = 6);
        Material_DataBase md = GameObject.FindWithTag("MD").GetComponent<Material_DataBase>();
        Host.Hold("Snippy1", true);
        Weapons.Press("Fire11");
        Weapons.Release("Fire11");
        TripleShot[] fan = Object.FindObjectsOfType<TripleShot>();
        // The triple fan gives five pellets on layer 10 and spends one power shot.
        Assert.Equal(5, fan.Length);
        Assert.All(fan, t => Assert.Equal(10, t.gameObject.layer));
        Assert.Equal(5, pl.powerShots);

        pl.currentPowShot = 2;
        float speed = pl.speed;
        // Holding Snippy1 with the sniper selected for 0.4 s slows the tank to a quarter speed and
        // shows a layer-19 marker in material p1T.
        Frames.Run(0.4f);
        Assert.Equal(speed / 4, pl.speed);
        Assert.Equal(19, pl.target.layer);
        Assert.Same(md.p1T, pl.target.GetComponent<MeshRenderer>().material);
        Weapons.Press("Fire11");
        Weapons.Release("Fire11");
        // Sniper shots use basicShot (see Weapons.Arm). Firing restores full speed and costs one
        // power shot.
        Assert.Equal(1, Weapons.Count<BasicProjectile>());
        Assert.Equal(speed, pl.speed);
        Assert.Equal(4, pl.powerShots);

        Frames.Run(0.4f);
        Assert.Equal(1, Weapons.Count("Target(Clone)"));
        // Releasing aim without firing removes the marker and spends nothing.
        Weapons.Release("Snippy1");
        Assert.Equal(0, Weapons.Count("Target(Clone)"));
        Assert.Equal(speed, pl.speed);
        Assert.Equal(4, pl.powerShots);

        pl.currentPowShot = 3;
        Host.Hold("Snippy1", true);
        Weapons.Press("Fire11");
        Assert.Equal(1, Weapons.Count<Richo_Bullet>());
        Assert.Equal(3, pl.powerShots);
        // Fire11 is never released, so the ricochet repeats; the count stays at 3 until
        // rateOfRichoShot (2 s) has passed, then drops to 2.
        Frames.Run(pl.rateOfRichoShot - 0.2f);
        Assert.Equal(3, pl.powerShots);
        Frames.Run(0.3f);
        Assert.Equal(2, pl.powerShots);
    }

    [Fact]
    public void Mines_drop_only_while_moving_and_disabled_bumpers_loading_and_mines_ignore_their_buttons()
    {
        Player pl = Weapons.Ready(false, g => g.mines = 3);
        // A mine drops only once the forward axis is nonzero, so standing still yields none.
        Weapons.Press("Mine1");
        Assert.Equal(0, Weapons.Count("Mine(Clone)"));
        Host.SetAxis("LVertical1", 1f);
        Host.Step(Frames.Frame);
        Assert.Equal(1, Weapons.Count("Mine(Clone)"));
        Assert.Equal(2, pl.mines);

        pl.enMines = false;
        // 0.6 s exceeds the 0.5 s deployable rate, yet with enMines off the held button drops
        // nothing.
        Frames.Run(0.6f);
        Assert.Equal(2, pl.mines);
        Weapons.Release("Mine1");

        pl.enbumpers = false;
        Weapons.Press("Triple1");
        Assert.Equal(1, pl.currentPowShot);

        pl.enLoading = false;
        pl.powerShots = 5;
        Host.Hold("Snippy1", true);
        // With enLoading off, aiming and firing gives a plain basic shot and keeps all five power
        // shots.
        Weapons.Press("Fire11");
        Assert.Equal(1, Weapons.Count<BasicProjectile>());
        Assert.Equal(5, pl.powerShots);
    }

    [Fact]
    public void Regular_controls_fire_each_weapon_from_its_button_and_spend_its_count_unless_infinite()
    {
        Player pl = Weapons.Ready(true, g =>
        {
            g.tripleShots = 1;
            g.sniperShots = 1;
            g.richoShots = 1;
            g.pillars = 1;
            g.infanateMines = true;
        });
        // Each regular-control weapon spends its own count; the second triple press, after the 0.3
        // s rate has passed, fails only because the count is 0.
        Weapons.Press("Triple1");
        Assert.Equal(1, Weapons.Count("TripleShot(Clone)"));
        Assert.Equal(0, pl.tripleShots);
        Weapons.Release("Triple1");
        Frames.Run(0.4f);
        Weapons.Press("Triple1");
        Assert.Equal(0, Weapons.Count("TripleShot(Clone)"));
        Weapons.Release("Triple1");

        // The sniper shows its marker on press and fires on release.
        Weapons.Press("Snippy1");
        Assert.Equal(1, Weapons.Count("Target(Clone)"));
        Assert.Equal(0, Weapons.Count<BasicProjectile>());
        Weapons.Release("Snippy1");
        Assert.Equal(1, Weapons.Count<BasicProjectile>());
        Assert.Equal(0, pl.sniperShots);

        Frames.Run(0.4f);
        Weapons.Press("Richo1");
        Assert.Equal(1, Weapons.Count<Richo_Bullet>());
        Assert.Equal(0, pl.richoShots);

        Host.SetAxis("LVertical1", 1f);
        Weapons.Press("Pillar1");
        Assert.Equal(1, Weapons.Count("Pillar(Clone)"));
        Assert.Equal(0, pl.pillars);
        Weapons.Release("Pillar1");
        Frames.Run(0.6f);
        Weapons.Press("Mine1");
        Assert.Equal(1, Weapons.Count("Mine(Clone)"));
        // mines was never set and infanateMines is on, so the mine still drops and the count falls
        // to -1 instead of blocking.
        Assert.Equal(-1, pl.mines);
    }
}
