/*
 * Exercises Health on a player in a three-player arena and on a test dummy. It covers the damage
 * flash and hitter marking, clamping above maxHealth, the wreck shown on death and its single
 * report to GameMaster, and Revive undoing all of it.
 */
using UnityEngine;
using Xunit;

public class HealthTests
{
    [Fact]
    public void Hits_flash_and_mark_the_hitter_death_wrecks_the_tank_and_reports_once_and_revive_undoes_it()
    {
        Frames.Quiet();
        GameMaster gm = Arena.Build(3, 1, configure: g => Weapons.Arm(g, false));
        Frames.Run(2.6f);
        Health health = gm.player[1].GetComponent<Health>();
        Player pl = gm.player[1].GetComponent<Player>();
        MeshRenderer hull = gm.player[1].GetComponent<MeshRenderer>();

        health.DoDamage(5f, 3);
        Assert.Same(health.damagedMaterial, hull.material);
        Assert.Equal(3, health.lastHit);
        Frames.Run(0.2f);
        // The damaged material is swapped back within 0.2 s.
        Assert.Same(health.origanalMaterial, hull.material);

        health.health = 100f;
        Host.Step(Frames.Frame);
        // A value above maxHealth is pulled back to it on the next frame.
        Assert.Equal(health.maxHealth, health.health);

        gm.player[1].AddComponent<Click_Of_Death>();
        gm.player[1].SendMessage("OnMouseDown");
        // Click_Of_Death's click marks player 2 as hitter; one more hit from player 1 leaves the
        // tank dead within 0.1 s.
        Assert.Equal(2, health.lastHit);
        Host.Step(Frames.Frame);
        health.DoDamage(5f, 1);
        Frames.Run(0.1f);
        Assert.True(pl.dead);
        Assert.All(health.body, b => Assert.False(b.activeSelf));
        Assert.False(hull.enabled);
        Assert.True(health.deadPlayer.activeSelf);
        Assert.Equal(RigidbodyConstraints.FreezeAll, gm.player[1].GetComponent<Rigidbody>().constraints);
        Assert.True(gm.player[1].GetComponent<CapsuleCollider>().isTrigger);
        // The death is reported once: three alive become two and deadplayers[1] is set.
        Assert.Equal(2, gm.alivePlayerNumber);
        Assert.True(gm.deadplayers[1]);

        health.Revive();
        Assert.False(pl.dead);
        Assert.All(health.body, b => Assert.True(b.activeSelf));
        Assert.True(hull.enabled);
        Assert.False(health.deadPlayer.activeSelf);
        // Revive restores FreezeRotation rather than clearing every constraint.
        Assert.Equal(RigidbodyConstraints.FreezeRotation, gm.player[1].GetComponent<Rigidbody>().constraints);
        Assert.False(gm.player[1].GetComponent<CapsuleCollider>().isTrigger);
        Assert.False(health.hasdied);
    }

    [Fact]
    public void A_dummy_dies_without_reporting_to_the_game_master()
    {
        Frames.Quiet();
        GameMaster gm = Arena.Build(3, 1);
        Health health = Weapons.Dummy();
        GameObject body = health.body[0];
        Host.Step(Frames.Frame);
        health.DoDamage(20f, 2);
        Host.Step(Frames.Frame);
        Assert.True(health.hasdied);
        Assert.False(body.activeSelf);
        // The dummy's death leaves the game master's alive count and dead flags untouched.
        Assert.Equal(3, gm.alivePlayerNumber);
        Assert.Equal(new[] { false, false, false, false }, gm.deadplayers);

        health.Revive();
        Assert.True(body.activeSelf);
        Assert.False(health.hasdied);
    }
}
