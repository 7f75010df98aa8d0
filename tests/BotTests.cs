/*
 * Tests the PBot controller and Nav_Test. Bot(seed) seeds Unity's random generator, builds a
 * two-player arena with both prefabs set to bot, hands player 1 back so it stands idle, runs 2.6
 * seconds and returns player 2's bot. The seed alone picks which power shot the bot rolls.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class BotTests
{
    /// <summary>
    /// A two-player arena where player 2 is a bot with two power shots, aimed at an idle player 1;
    /// the seed sets the shots it rolls.
    /// </summary>
    static PBot Bot(int seed)
    {
        Frames.Quiet();
        // Seeding comes before the build and the frames below, so every run gives the same roll;
        // the tests pair seed 9 with shot 2 and seed 4 with shot 3.
        Random.InitState(seed);
        GameMaster gm = Arena.Build(2, 1, configure: g =>
        {
            Weapons.Arm(g, false);
            g.playerPreFab.GetComponent<PBot>().enabled = true;
            g.playerPreFab.GetComponent<Player>().bot = true;
            g.powerShots = 2;
        });
        Arena.AimBots(gm);
        // The prefab change in configure reached both players, so player 1's bot is turned off
        // afterwards to leave it as the target.
        gm.player[0].GetComponent<PBot>().enabled = false;
        gm.player[0].GetComponent<Player>().bot = false;
        Frames.Run(2.6f);
        return gm.player[1].GetComponent<PBot>();
    }

    [Fact]
    public void A_bot_steers_by_its_agent_turns_toward_its_target_and_loads_and_fires_power_shots_at_players_it_sees()
    {
        PBot bot = Bot(1);
        Player pl = bot.pl;
        // The ray only tests the player layers, so a crate just ahead of the gun is not what it hits.
        GameObject crate = Arena.SceneObject("Crate", "Untagged");
        crate.transform.position = pl.shotSpawn.position + pl.transform.forward * 1.5f;
        BoxCollider box = crate.AddComponent<BoxCollider>();
        crate.SetActive(true);
        Host.Step(Frames.Frame);
        Assert.NotSame(box, bot.hit.collider);
        Object.Destroy(crate);

        Assert.Equal(1f, pl.RHorizontal);
        // The bot turns at full rate and copies its agent's desired velocity x and z into its left
        // stick.
        Assert.Equal(bot.ag.desiredVelocity.x, pl.LHorizontal);
        Assert.Equal(bot.ag.desiredVelocity.z, pl.LVertical);
        Assert.InRange(pl.currentPowShot, 1, 2);
        // Shot 1 sets the shotgun range and shot 2 the sniper range; shot 3 keeps standeredRange.
        Assert.Equal(pl.currentPowShot == 1 ? bot.shotgunRange : bot.sniperRange, bot.currentRange);
        Host.Step(Frames.Frame);
        // One frame later the rigidbody velocity is exactly the stick vector scaled by speed.
        Assert.Equal(new Vector3(pl.LHorizontal, 0, pl.LVertical) * pl.speed, pl.GetComponent<Rigidbody>().velocity);

        // When the first of two shots leaves, the ray has hit a Player-tagged collider and
        // loadFireSHot is set.
        Frames.RunUntil(() => pl.powerShots < 2, 3f);
        Assert.Equal(1, pl.powerShots);
        Assert.Equal("Player", bot.hit.collider.tag);
        Assert.True(pl.loadFireSHot);
        Frames.RunUntil(() => pl.RHorizontal == 0f, 2f);
        float facing = Quaternion.LookRotation(bot.target.position - pl.transform.position).eulerAngles.y;
        Assert.InRange(pl.transform.eulerAngles.y, facing - 3f, facing + 3f);

        // After both shots are spent, one frame clears loadFireSHot and resets the stopping
        // distance.
        Frames.RunUntil(() => pl.powerShots == 0, 3f);
        Host.Step(Frames.Frame);
        Assert.False(pl.loadFireSHot);
        Assert.Equal(bot.standeredRange, bot.ag.stoppingDistance);
    }

    [Fact]
    public void A_bot_with_the_sniper_rolled_fires_it_at_the_player_it_sees()
    {
        PBot bot = Bot(9);
        Health rival = bot.target.GetComponent<Health>();
        Assert.Equal(2, bot.pl.currentPowShot);

        Frames.RunUntil(() => rival.health < 30f, 3f);
        Assert.Equal(2, bot.pl.currentPowShot);
        Assert.Equal(1, bot.pl.powerShots);
        // The sniper takes the rival from 30 to 20 and records player 2 as hitter.
        Assert.Equal(20f, rival.health);
        Assert.Equal(2, rival.lastHit);
    }

    [Fact]
    public void A_bot_with_the_third_shot_rolled_keeps_standard_range_and_fires_a_ricochet()
    {
        PBot bot = Bot(4);
        Assert.Equal(3, bot.pl.currentPowShot);
        Assert.Equal(bot.standeredRange, bot.currentRange);

        Frames.RunUntil(() => bot.pl.powerShots < 2, 3f);
        Assert.Equal(1, Weapons.Count<Richo_Bullet>());
    }

    [Fact]
    public void Nav_test_keeps_sending_its_agent_after_a_moving_target()
    {
        Frames.Quiet();
        Host.Reset();
        GameObject target = new GameObject("Target");
        GameObject walker = Arena.SceneObject("Walker", "Untagged");
        NavMeshAgent agent = walker.AddComponent<NavMeshAgent>();
        agent.speed = 2f;
        Nav_Test nav = walker.AddComponent<Nav_Test>();
        nav.nma = agent;
        nav.tm = target.transform;
        walker.SetActive(true);

        // At speed 2 the walker covers about 2 units toward x = 10 in a second; moving the target
        // resets the destination, and after another second z reaches about 2 while x stays near 2.
        target.transform.position = new Vector3(10, 0, 0);
        Frames.Run(1f);
        Assert.Equal(2f, walker.transform.position.x, 1);
        target.transform.position = new Vector3(2, 0, 10);
        Frames.Run(1f);
        Assert.Equal(new Vector3(2, 0, 10), agent.destination);
        Assert.Equal(2f, walker.transform.position.x, 1);
        Assert.Equal(2f, walker.transform.position.z, 1);
    }
}
