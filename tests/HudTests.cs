/*
 * Checks the player HUD, the scoreboard and the win screen. HudOf finds a player's DisplayScript
 * through its pl field. Each test then drives inputs, damage or game state and compares HUD texts,
 * colours, fill amounts and rotations.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HudTests
{
    /// <summary>
    /// Array.Find returns null when no HUD belongs to pl.
    /// </summary>
    static DisplayScript HudOf(Player pl) => System.Array.Find(Object.FindObjectsOfType<DisplayScript>(), d => d.pl == pl);

    [Fact]
    public void The_hud_follows_ammo_buttons_selector_round_table_and_health()
    {
        Player pl = Weapons.Ready(false, g =>
        {
            g.mines = 3;
            g.powerShots = 4;
        });
        DisplayScript hud = HudOf(pl);
        // The new layout is the default: hb points at hb1 and the old dis1 set stays hidden.
        Assert.Same(hud.hb1, hud.hb);
        Assert.False(hud.dis1);

        Host.Hold("Snippy1", true);
        Host.Hold("Mine1", true);
        // Holding Snippy1 and Mine1 while pressing Triple1 shows the loaded colour on the
        // selector, pressedColor on r1 and the mine icon, and ogColor on l1. The round table turns
        // to 60 degrees, and pressing Richo1 turns it back to 0.
        Weapons.Press("Triple1");
        Assert.Equal("3", hud.mines.text);
        Assert.Equal("4", hud.powerShotText.text);
        Assert.Equal(hud.loadedPowColor, hud.selector.color);
        Assert.Equal(hud.pressedColor, hud.r1.color);
        Assert.Equal(hud.ogColor, hud.l1.color);
        Assert.Equal(hud.pressedColor, hud.mineDis.color);
        Assert.Equal(60f, hud.powShotRoundTable.eulerAngles.z, 2);
        Weapons.Release("Triple1");
        Weapons.Press("Richo1");
        Assert.Equal(0f, hud.powShotRoundTable.eulerAngles.z, 2);
        Host.Hold("Snippy1", false);
        Host.Step(Frames.Frame);
        // Releasing Snippy1 returns the selector to black on the next frame.
        Assert.Equal(Color.black, hud.selector.color);

        pl.GetComponent<Health>().DoDamage(12f, 2);
        Host.Step(Frames.Frame);
        // 12 damage from 30 leaves 18, so the bar fills 0.6.
        Assert.Equal(18f / 30f, hud.hb.fillAmount, 4);
    }

    [Fact]
    public void The_old_layout_shows_every_count_and_an_independent_hud_picks_its_set_from_its_camera()
    {
        Frames.Quiet();
        GameMaster gm = Arena.Build(4, 1, configure: g => g.pillars = 2);
        DisplayScript hud = HudOf(gm.player[2].GetComponent<Player>());
        hud.newDisplay = false;
        Host.Step(Frames.Frame);
        // With newDisplay off the old set appears with raw counts: two pillars and no richos.
        Assert.True(hud.dis1);
        Assert.Equal("2", hud.pillars.text);
        Assert.Equal("0", hud.richos.text);

        foreach (float width in new[] { 1f, 0.5f })
        {
            GameObject cam = new GameObject("Camera");
            cam.AddComponent<Camera>().rect = new Rect(0, 0, width, 1);
            DisplayScript prefab = gm.playerCanvasPreFab.GetComponent<DisplayScript>();
            prefab.independant = true;
            prefab.GetComponent<Canvas>().worldCamera = cam.GetComponent<Camera>();
            DisplayScript own = Object.Instantiate(prefab);
            Host.Step(Frames.Frame);
            // An independent HUD picks its set from its canvas camera's viewport. Full width turns
            // dis2 on and dis1 off and points mines at mines1; half width does the reverse.
            Assert.Equal(width == 1f, !own.dis1);
            Assert.Equal(width == 1f, own.dis2);
            Assert.Equal(width == 1f, own.mines == own.mines1);
        }
    }

    [Fact]
    public void The_scoreboard_counts_down_then_shows_the_match_timer_and_fits_three_players()
    {
        Frames.Quiet();
        GameMaster gm = Arena.Build(3, 2, time: 30f);
        WinnerDisplay board = gm.screen.GetComponent<WinnerDisplay>();
        Host.Step(Frames.Frame);
        Assert.True(board.countDownText.enabled);
        Assert.Equal("3", board.countDownText.text);
        Assert.Equal(3, board.players);
        // With three players the board hides player 4's win pips and name, and colours player 3's
        // pips and IMG from the material database.
        Assert.False(board.pl4Wins[0]);
        Assert.False(board.PlayerText[3]);
        Assert.False(board.pl1Wins[1]);
        Material_DataBase md = GameObject.FindWithTag("MD").GetComponent<Material_DataBase>();
        Assert.Equal(md.p3.color, board.pl3Wins[0].color);
        Assert.Equal(md.p3.color, board.IMG.color);

        Frames.Run(3f);
        // When the three-second countdown ends its text hides and the match timer shows "26".
        Assert.False(board.countDownText.enabled);
        Assert.True(board.MatchEnds.enabled);
        Assert.Equal("26", board.MatchEnds.text);

        GameObject bubbles = Arena.SceneObject("Bubbles", "Untagged");
        WinbubbleTestScript bar = bubbles.AddComponent<WinbubbleTestScript>();
        Image[] fills = { Arena.Graphic<Image>(bubbles, "B"), Arena.Graphic<Image>(bubbles, "R"), Arena.Graphic<Image>(bubbles, "G"), Arena.Graphic<Image>(bubbles, "Y") };
        bar.IMB = fills[0];
        bar.IMR = fills[1];
        bar.IMG = fills[2];
        bar.IMY = fills[3];
        bar.IB = 1;
        bar.IR = 1;
        bar.IG = 2;
        bubbles.SetActive(true);
        Host.Step(Frames.Frame);
        // Each fill is a running share of the 4 wins: blue 1/4, red (1+1)/4, green (1+1+2)/4, and
        // yellow, with none, stays at 1.
        Assert.Equal(new[] { 0.25f, 0.5f, 1f, 1f }, System.Array.ConvertAll(fills, f => f.fillAmount));
    }

    [Theory]
    [InlineData(2, "Player 2 Wins!!!!!!!!!!!!", new[] { 2, 3, 4, 1 })]
    [InlineData(5, "Its a tie", new[] { 4, 1, 2, 3 })]
    public void The_win_screen_names_the_winner_first_or_a_tie_and_recolours_the_figures(int winner, string text, int[] order)
    {
        Frames.Quiet();
        Arena.Build(2, 1);
        GameObject.FindWithTag("GR").GetComponent<Game_Rules>().lastWinner = winner;
        Material_DataBase md = GameObject.FindWithTag("MD").GetComponent<Material_DataBase>();
        Material[] colours = { md.p1, md.p2, md.p3, md.p4 };
        SceneManager.LoadScene("WinScreen");
        Host.Step(Frames.Frame);

        WinText wt = Arena.BuildWinScreen();
        Host.Step(Frames.Frame);
        // The winner's figure comes first and the rest follow, wrapping after 4; a tie (5) starts
        // at 4 and destroys the first figure. Each figure wears its player's material.
        Assert.Equal(text, wt.text.text);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(order[i], wt.dummys[i].player);
            Assert.Equal(winner == 5 && i == 0, !wt.dummys[i]);
            Assert.Same(colours[order[i] - 1], wt.dummys[i].GetComponent<MeshRenderer>().material);
        }
    }
}
