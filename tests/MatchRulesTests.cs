/*
 * Plays matches through GameMaster, with aimed bots or direct calls, and checks scoring, round
 * resets, respawns and the hand-over to the WinScreen scene. Rules finds the Game_Rules object by
 * its GR tag on each read, after the last winner and points have been written to it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MatchRulesTests
{
    static Game_Rules Rules => GameObject.FindWithTag("GR").GetComponent<Game_Rules>();

    [Fact]
    public void Last_man_standing_scores_the_survivor_resets_the_round_and_ends_on_the_third_win()
    {
        Frames.Quiet();
        GameMaster gm = Arena.Build(2, 1);
        Frames.Run(3f);

        // A double knock-out: both shots land in the same frame, nobody scores and a new round starts.
        for (int i = 0; i < 2; i++)
        {
            gm.player[i].GetComponent<Health>().health = 10f;
            // Each shot is spawned 3 units along -z from player i and credited to the other
            // player, so both players at 10 health go down together.
            Weapons.Fire(gm.player[i].GetComponent<Player>().basicShot, 2 - i, gm.player[i].transform.position - new Vector3(0, 0, 3), 0f);
        }
        Frames.RunUntil(() => gm.timeTillStart > 3f, 1f);
        Assert.Equal(new[] { 0, 0, 0, 0 }, gm.playerPoints);
        Assert.Equal(2, gm.alivePlayerNumber);
        // The restart sets timeTillStart to now plus standeredTimeTillStart, restores 30 health
        // and returns each player to its spawn point.
        Assert.Equal(Time.time + gm.standeredTimeTillStart, gm.timeTillStart, 3);
        for (int i = 0; i < 2; i++)
        {
            Health health = gm.player[i].GetComponent<Health>();
            Assert.Equal(2 - i, health.lastHit);
            Assert.Equal(30f, health.health);
            Assert.False(health.hasdied);
            Assert.Equal(gm.spawnPoints[i].position, gm.player[i].transform.position);
        }

        Arena.AimBots(gm);
        Material_DataBase md = GameObject.FindWithTag("MD").GetComponent<Material_DataBase>();
        WinnerDisplay board = gm.screen.GetComponent<WinnerDisplay>();

        Frames.RunUntil(() => gm.playerPoints[0] + gm.playerPoints[1] == 1, 30f);
        int winner = gm.playerPoints[0] == 1 ? 0 : 1;
        Assert.Equal(winner == 0 ? md.p1.color : md.p2.color, (winner == 0 ? board.pl1Wins : board.pl2Wins)[0].color);
        Assert.Equal(2, gm.alivePlayerNumber);
        Assert.Equal(Time.time + gm.standeredTimeTillStart, gm.timeTillStart, 3);
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(gm.spawnPoints[i].position, gm.player[i].transform.position);
            Assert.Equal(30f, gm.player[i].GetComponent<Health>().health);
            // During the new countdown both players are flagged dead; in the driving test that
            // flag holds a tank in place.
            Assert.True(gm.player[i].GetComponent<Player>().dead);
            Assert.False(gm.player[i].GetComponent<Health>().hasdied);
        }
        Host.Step(Frames.Frame);
        // Bullets left from the round are gone one frame later.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));

        Frames.RunUntil(() => SceneManager.GetActiveScene().name == "WinScreen", 60f);
        Assert.Equal("WinScreen", SceneManager.GetActiveScene().name);
        // The third win loads WinScreen, stores the 1-based winner in lastWinner and removes the
        // game master.
        Assert.Equal(3, gm.playerPoints[winner]);
        Assert.Equal(winner + 1, Rules.lastWinner);
        Assert.Null(GameObject.FindWithTag("GM"));
    }

    [Fact]
    public void Deathmatch_credits_the_last_hitter_respawns_with_respawn_gear_and_hands_the_points_over()
    {
        Frames.Quiet();
        GameMaster gm = Arena.Build(2, 2, time: 20f, configure: g => g.Rmines = 3);
        Arena.AimBots(gm);
        WinnerDisplay board = gm.screen.GetComponent<WinnerDisplay>();

        Frames.RunUntil(() => gm.deadplayers[0] || gm.deadplayers[1], 20f);
        int dead = gm.deadplayers[0] ? 0 : 1;
        Health victim = gm.player[dead].GetComponent<Health>();
        // The point goes to the victim's lastHit, a 1-based number. The victim's respawn is set to
        // now plus RespawnTime, and the timer reads floor(realMatchLength - now).
        Assert.Equal(1, gm.playerPoints[victim.lastHit - 1]);
        Assert.Equal("1", board.PlayerText[victim.lastHit - 1].text);
        Assert.Equal(Time.time + gm.RespawnTime, gm.nextRespawn[dead], 3);
        Assert.Equal(Mathf.Floor(gm.realMatchLength - Time.time).ToString(), board.MatchEnds.text);

        Frames.RunUntil(() => !gm.deadplayers[dead], 5f);
        Assert.False(victim.hasdied);
        Assert.Equal(3, gm.player[dead].GetComponent<Player>().mines);
        // The respawned player gets Rmines 3 and stands on spawn point 2 or 3.
        Assert.Contains(gm.player[dead].transform.position, new[] { gm.spawnPoints[2].position, gm.spawnPoints[3].position });

        Frames.RunUntil(() => SceneManager.GetActiveScene().name == "WinScreen", 20f);
        Assert.Same(gm.playerPoints, Rules.playerPoints);
        // Game_Rules receives the same points array; lastWinner is the 1-based leader, or 5 on a
        // tie.
        int top = gm.playerPoints[0] == gm.playerPoints[1] ? 5 : gm.playerPoints[0] > gm.playerPoints[1] ? 1 : 2;
        Assert.Equal(top, Rules.lastWinner);
    }

    [Fact]
    public void Deathmatch_rules_an_unowned_kill_scores_nobody_and_a_shared_top_score_is_a_draw()
    {
        Frames.Quiet();
        GameMaster gm = Arena.Build(3, 2, time: 5f);
        Frames.Run(3f);

        gm.PlayerDied(2, 5);
        // Killer number 5 matches no player, so nobody scores.
        Assert.Equal(new[] { 0, 0, 0, 0 }, gm.playerPoints);
        gm.PlayerDied(3, 1);
        gm.PlayerDied(1, 3);
        gm.PlayerDied(2, 2);
        WinnerDisplay board = gm.screen.GetComponent<WinnerDisplay>();
        // One point each plus one slice per player: blue 2/6, red 2/6, yellow (no player) 0, green 2/6.
        Assert.Equal(2f / 6f, board.IMB.fillAmount, 4);
        Assert.Equal(4f / 6f, board.IMR.fillAmount, 4);
        Assert.Equal(4f / 6f, board.IMY.fillAmount, 4);
        Assert.Equal(1f, board.IMG.fillAmount, 4);

        Frames.RunUntil(() => SceneManager.GetActiveScene().name == "WinScreen", 5f);
        // Three players tied at one point each end as a draw, lastWinner 5.
        Assert.Equal(5, Rules.lastWinner);
    }

    [Fact]
    public void Without_game_rules_the_scene_starts_a_two_player_last_man_standing_match()
    {
        Frames.Quiet();
        GameMaster gm = Arena.Build(4, 2, configure: g => Weapons.Arm(g, false), rules: false);
        // Without Game_Rules the game master uses mode 1 with two players, and the third slot gets
        // no Player.
        Assert.Equal(1, gm.gameMode);
        Assert.Equal(2, gm.playingPlayers);
        Assert.Null(gm.player[2].GetComponent<Player>());

        // The third win ends the match, with no Game_Rules to take the winner.
        Frames.Run(3f);
        gm.playerPoints[0] = 2;
        gm.player[1].GetComponent<Health>().DoDamage(100f, 1);
        Frames.RunUntil(() => SceneManager.GetActiveScene().name == "WinScreen", 1f);
        Assert.Equal("WinScreen", SceneManager.GetActiveScene().name);
        // With 2 points preset, one hit from player 1 finishes player 2, giving 3 and the win
        // screen.
        Assert.Equal(3, gm.playerPoints[0]);
    }
}
