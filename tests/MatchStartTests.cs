/*
 * Builds a 2- or 4-player arena with 40 health, four power shots and two mines. It then checks
 * each used slot's spawn point, team number, layer, colour, camera, HUD and gear, and checks that
 * unused slots stay empty and parked. Finally it runs the clock to confirm the players come alive
 * only near the countdown.
 */
using UnityEngine;
using Xunit;

public class MatchStartTests
{
    [Theory]
    [InlineData(2)]
    [InlineData(4)]
    public void Players_spawn_with_teams_cameras_huds_and_gear_and_stay_frozen_until_the_countdown(int players)
    {
        Frames.Quiet();
        GameMaster gm = Arena.Build(players, 1, health: 40f, configure: g =>
        {
            g.powerShots = 4;
            g.mines = 2;
        });
        Material_DataBase md = GameObject.FindWithTag("MD").GetComponent<Material_DataBase>();
        Material[] colours = { md.p1, md.p2, md.p3, md.p4 };
        GameObject[] cams = { gm.p1Cam, gm.p2Cam, gm.p3Cam, gm.p4Cam };
        DisplayScript[] huds = Object.FindObjectsOfType<DisplayScript>();
        // One frame lets the spawned components start before anything is read.
        Host.Step(Frames.Frame);

        Assert.Equal(players, huds.Length);
        for (int i = 0; i < players; i++)
        {
            GameObject p = gm.player[i];
            Player pl = p.GetComponent<Player>();
            Assert.Equal(gm.spawnPoints[i].position, p.transform.position);
            Assert.Equal(i + 1, p.GetComponent<Team>().player);
            Assert.Equal(10 + i, p.layer);
            Assert.Same(colours[i], p.GetComponent<MeshRenderer>().material);
            Assert.Same(pl.cameraStand, cams[i].transform.parent);
            // Two players get full-width views and four get half-width ones.
            Assert.Equal(players == 2 ? 1f : 0.5f, cams[i].GetComponent<Camera>().rect.width);
            Assert.Single(huds, h => h.pl == pl && h.GetComponent<Canvas>().worldCamera == cams[i].GetComponent<Camera>());
            Assert.Equal(4, pl.powerShots);
            Assert.Equal(2, pl.mines);
            Assert.Equal(40f, p.GetComponent<Health>().health);
            // Every player starts flagged dead, which keeps them frozen until the countdown
            // releases them.
            Assert.True(pl.dead);
        }
        for (int i = players; i < 4; i++)
        {
            Assert.Null(gm.player[i].GetComponent<Player>());
            // Slots past the player count carry no Player and sit parked at (200, 200, 200).
            Assert.Equal(new Vector3(200, 200, 200), gm.player[i].transform.position);
        }
        Assert.Equal(players, gm.screen.GetComponent<WinnerDisplay>().players);
        Assert.Equal(1, gm.screen.GetComponent<WinnerDisplay>().mode);

        // Runs until half a second before timeTillStart, with a 5 s cap, and then one more frame
        // must have revived every player.
        Frames.RunUntil(() => Time.time > gm.timeTillStart - 0.5f, 5f);
        Host.Step(Frames.Frame);
        for (int i = 0; i < players; i++)
        {
            Assert.False(gm.player[i].GetComponent<Player>().dead);
        }
    }
}
