using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class BotTests
{
    [Fact]
    public void A_bot_steers_by_its_agent_turns_toward_its_target_and_loads_and_fires_power_shots_at_players_it_sees()
    {
        Frames.Quiet();
        Random.InitState(4);
        GameMaster gm = Arena.Build(2, 1, configure: g =>
        {
            Weapons.Arm(g, false);
            g.playerPreFab.GetComponent<PBot>().enabled = true;
            g.playerPreFab.GetComponent<Player>().bot = true;
            g.powerShots = 2;
        });
        Arena.AimBots(gm);
        Frames.Run(2.6f);
        PBot bot = gm.player[1].GetComponent<PBot>();
        Player pl = bot.pl;

        Assert.Equal(1f, pl.RHorizontal);
        Assert.Equal(bot.ag.desiredVelocity.x, pl.LHorizontal);
        Assert.Equal(bot.ag.desiredVelocity.z, pl.LVertical);
        Assert.InRange(pl.currentPowShot, 1, 2);
        Assert.Equal(pl.currentPowShot == 1 ? bot.shotgunRange : bot.sniperRange, bot.currentRange);
        Host.Step(Frames.Frame);
        Assert.Equal(new Vector3(pl.LHorizontal, 0, pl.LVertical) * pl.speed, pl.GetComponent<Rigidbody>().velocity);

        Frames.RunUntil(() => pl.powerShots < 2, 3f);
        Assert.Equal(1, pl.powerShots);
        Assert.Equal("Player", bot.hit.collider.tag);
        Assert.True(pl.loadFireSHot);
        Frames.RunUntil(() => pl.RHorizontal == 0f, 2f);
        float facing = Quaternion.LookRotation(bot.target.position - pl.transform.position).eulerAngles.y;
        Assert.InRange(pl.transform.eulerAngles.y, facing - 3f, facing + 3f);

        Frames.RunUntil(() => pl.powerShots == 0, 3f);
        Host.Step(Frames.Frame);
        Assert.False(pl.loadFireSHot);
        Assert.Equal(bot.standeredRange, bot.ag.stoppingDistance);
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
