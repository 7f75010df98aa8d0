/*
 * Sets up the two-tank prototype scene. Shot makes a bullet prefab tagged for its side, and Tank
 * places a tank facing its rival with a spawn point 1.2 units ahead and a side-specific health
 * component. Prototype wires both tanks to one GameRules object and two health bars. The tests
 * drive input through Host to check movement, firing cadence, bombs and crates, then scoring,
 * resets and the match end, and last a turret's bullets against player one.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PrototypeTests
{
    static GameObject Shot(string tag, bool first)
    {
        GameObject shot = Host.Prefab(tag);
        shot.tag = tag;
        if (first)
        {
            shot.AddComponent<Bullet>();
        }
        else
        {
            shot.AddComponent<Enemy_Bullet>();
        }
        shot.AddComponent<BulletHealth>().health = 1;
        shot.AddComponent<Rigidbody>();
        BoxCollider box = shot.AddComponent<BoxCollider>();
        box.size = new Vector3(0.3f, 0.3f, 0.3f);
        // A small trigger box lets shots overlap tanks without a physical collision.
        box.isTrigger = true;
        return shot;
    }

    static player Tank(string tag, bool first, float x)
    {
        GameObject tank = Arena.SceneObject(tag, tag);
        tank.transform.position = new Vector3(x, 0, 0);
        // Player one faces 90 degrees and the enemy 270, so at x = -5 and 5 they face each other.
        tank.transform.rotation = Quaternion.Euler(0, first ? 90 : 270, 0);
        tank.AddComponent<Rigidbody>();
        tank.AddComponent<BoxCollider>();
        tank.AddComponent<MeshRenderer>().material = new Material();
        player p = tank.AddComponent<player>();
        p.player1 = first;
        p.bullet = Shot(first ? "P1Bullets" : "P2Bullets", first);
        // transform.forward already includes the rotation set above, so the spawn point sits 1.2
        // units toward the opponent.
        p.bulletSpawn = Arena.Part(tank, "Spawn", tank.transform.forward * 1.2f).transform;
        p.bombsText = Arena.Graphic<Text>(tank, "Bombs");
        if (first)
        {
            tank.AddComponent<Player_Health>().damagedMaterial = new Material();
        }
        else
        {
            tank.AddComponent<Enemy_Health>().damagedMaterial = new Material();
        }
        return p;
    }

    /// <summary>
    /// The prototype's scene: two tanks, the rules with their win markers and texts, and a health
    /// bar for each.
    /// </summary>
    static GameRules Prototype()
    {
        Frames.Quiet();
        Host.Reset("Prototype");
        player p1 = Tank("Player", true, -5);
        player p2 = Tank("Enemy", false, 5);
        GameObject rulesObject = Arena.SceneObject("Rules", "Untagged");
        GameRules gr = rulesObject.AddComponent<GameRules>();
        p1.gr = gr;
        p2.gr = gr;
        p1.GetComponent<Player_Health>().gr = gr;
        p2.GetComponent<Enemy_Health>().gr = gr;
        gr.lwin = Arena.Graphic<Image>(rulesObject, "Left");
        gr.rwin = Arena.Graphic<Image>(rulesObject, "Right");
        gr.nuetralwin = Arena.Graphic<Image>(rulesObject, "Middle");
        gr.text = Arena.Graphic<Text>(rulesObject, "Text");
        gr.menueText = Arena.Graphic<Text>(rulesObject, "Menu");
        // The menu text and reset button start disabled; the match-end test expects both enabled
        // after two wins.
        gr.menueText.enabled = false;
        gr.resetButton = Arena.Part(rulesObject, "Reset", Vector3.zero).AddComponent<Button>();
        gr.resetButton.interactable = false;
        gr.player1 = p1.gameObject;
        gr.player2 = p2.gameObject;
        gr.plcom = new[] { p1, p2 };
        // The tests rely on these values: 10 damage, so three hits empty 30 health; bullet speed
        // 10; move speed 5; 3 degrees per turn step; 0.5 s between shots and between bombs; 25
        // bomb damage; two starting bombs.
        gr.damage = 10f;
        gr.bulletSpeed = 10f;
        gr.speed = 5f;
        gr.turnspeed = 3f;
        gr.bombCoolDown = 0.5f;
        gr.bombDamage = 25f;
        gr.startingBombs = 2;
        gr.rateOfFire = 0.5f;
        gr.maxhealth = 30f;
        GameObject bars = Arena.SceneObject("Bars", "Untagged");
        Health_Display bar1 = bars.AddComponent<Health_Display>();
        bar1.bg = Arena.Graphic<Image>(bars, "Bar1");
        bar1.pl = p1.GetComponent<Player_Health>();
        Player2_HealthDisplay bar2 = bars.AddComponent<Player2_HealthDisplay>();
        bar2.bg = Arena.Graphic<Image>(bars, "Bar2");
        bar2.pl = p2.GetComponent<Enemy_Health>();
        p1.gameObject.SetActive(true);
        p2.gameObject.SetActive(true);
        rulesObject.SetActive(true);
        bars.SetActive(true);
        return gr;
    }

    [Fact]
    public void Tanks_strafe_or_turn_fire_with_a_cooldown_drop_bombs_while_moving_and_pick_up_more()
    {
        GameRules gr = Prototype();
        player p1 = gr.plcom[0];
        Host.SetAxis("Horizontal", 1f);
        Host.Step(Frames.Frame);
        Host.Step(Frames.Frame);
        // After two frames, a Horizontal axis of 1 gives a velocity of transform.right times 5, a
        // sideways strafe at the move speed.
        Assert.Equal(p1.transform.right * 5f, p1.GetComponent<Rigidbody>().velocity);
        Host.Hold("Shift", true);
        Frames.Run(0.1f);
        // Holding Shift turns the tank instead. In 0.1 s that makes four or five steps of 3
        // degrees, so the yaw lands between 102 and 105.
        Assert.InRange(p1.transform.eulerAngles.y, 90f + 3f * 4, 90f + 3f * 5);
        Host.Hold("Shift", false);

        Weapons.Press("Jump");
        Frames.Run(0.3f);
        // A held Jump fires once within the first 0.3 s and a second time by 0.6 s.
        Assert.Equal(1, Weapons.Count<Bullet>());
        Assert.Equal(10f, Object.FindObjectsOfType<Bullet>()[0].speed);
        Frames.Run(0.3f);
        Assert.Equal(2, Weapons.Count<Bullet>());
        Weapons.Release("Jump");

        // Horizontal is still 1, so the tank is moving when SupSpeed drops a bomb: a Bullet with
        // speed 0 and 25 damage, leaving 1 bomb.
        Weapons.Press("SupSpeed");
        Host.Step(Frames.Frame);
        Assert.Equal(1, p1.bombs);
        Assert.Equal("1", p1.bombsText.text);
        Bullet bomb = System.Array.Find(Object.FindObjectsOfType<Bullet>(), b => b.speed == 0f);
        Assert.Equal(25f, bomb.damage);
        Assert.Equal(30f, bomb.GetComponent<BulletHealth>().health);
        // After the 0.5 s cooldown the last bomb drops, and holding the key longer cannot take the
        // count below 0.
        Frames.Run(0.6f);
        Assert.Equal(0, p1.bombs);
        Frames.Run(0.6f);
        Assert.Equal(0, p1.bombs);
        Weapons.Release("SupSpeed");

        GameObject crate = Arena.SceneObject("Bombs", "Untagged");
        crate.transform.position = new Vector3(-8, 0, 6);
        crate.AddComponent<BoxCollider>().isTrigger = true;
        crate.AddComponent<MeshRenderer>();
        Extra_Bombs extra = crate.AddComponent<Extra_Bombs>();
        extra.bombs = 3;
        extra.rateOfGeneration = 2f;
        extra.timerImage = new[] { Arena.Graphic<Image>(crate, "Timer") };
        crate.SetActive(true);
        Frames.Run(0.2f);
        // The crate hides right after starting and its timer image mirrors the timer; by 0.6 s it
        // shows again.
        Assert.False(crate.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(extra.timer, extra.timerImage[0].fillAmount);
        Frames.Run(0.4f);
        Assert.True(crate.GetComponent<MeshRenderer>().enabled);
        p1.transform.position = crate.transform.position;
        Host.SetAxis("Horizontal", 0f);
        Host.Step(Frames.Frame);
        // Standing on the crate with the axis at 0 gives 3 bombs and restarts the timer at 0.
        Assert.Equal(3, p1.bombs);
        Assert.Equal(0f, extra.timer, 1);
    }

    [Fact]
    public void Hits_wear_health_down_a_zeroed_tank_scores_the_other_and_two_wins_end_the_match()
    {
        GameRules gr = Prototype();
        player p1 = gr.plcom[0];
        Enemy_Health enemy = gr.player2.GetComponent<Enemy_Health>();
        Weapons.Press("Jump");
        Frames.RunUntil(() => enemy.health < 30f, 2f);
        // The first hit takes the enemy from 30 to 20 and swaps in the damaged material, and the
        // next frame the bar shows 20/30.
        Assert.Equal(20f, enemy.health);
        Assert.Same(enemy.damagedMaterial, enemy.GetComponent<MeshRenderer>().material);
        Host.Step(Frames.Frame);
        Assert.Equal(20f / 30f, Object.FindObjectsOfType<Player2_HealthDisplay>()[0].bg.fillAmount, 3);

        // Emptying the enemy scores a point for player one and lights the right marker blue. It
        // also restores the enemy to 30, puts player one back at (-5, 0, 0) with two bombs, and
        // clears the bullets on the following frame.
        Frames.RunUntil(() => gr.pl1score == 1, 3f);
        Assert.Equal(Color.blue, gr.rwin.color);
        Assert.Equal(30f, enemy.health);
        Assert.Equal(new Vector3(-5, 0, 0), gr.player1.transform.position);
        Assert.Equal(2, p1.bombs);
        Host.Step(Frames.Frame);
        Assert.Equal(0, Weapons.Count<Bullet>());

        // A second point ends the match: the win text appears, the middle marker turns blue, the
        // reset button and menu text are enabled, and the enemy is left with no health.
        Frames.RunUntil(() => gr.pl1score == 2, 5f);
        Assert.Equal("Player 1 Wins!!!!!!!!!!!!!!", gr.text.text);
        Assert.Equal(Color.blue, gr.nuetralwin.color);
        Assert.True(gr.resetButton.interactable);
        Assert.True(gr.menueText.enabled);
        Assert.True(enemy.health <= 0f);

        // After the match ends, moving the enemy and waiting 2 s changes nothing. The score stays
        // 2 to 0, the enemy stays put with no health, and the text is unchanged.
        enemy.transform.position = new Vector3(5, 0, 4);
        Frames.Run(2f);
        Assert.Equal(2f, gr.pl1score);
        Assert.Equal(0f, gr.pl2score);
        Assert.True(enemy.health <= 0f);
        Assert.Equal(new Vector3(5, 0, 4), enemy.transform.position);
        Assert.Equal("Player 1 Wins!!!!!!!!!!!!!!", gr.text.text);
    }

    [Fact]
    public void The_turret_fires_enemy_bullets_that_hurt_and_flash_player_one()
    {
        GameRules gr = Prototype();
        Player_Health health = gr.player1.GetComponent<Player_Health>();
        GameObject turret = Arena.SceneObject("Turret", "Untagged");
        turret.transform.position = new Vector3(-5, 0, 8);
        Turret t = turret.AddComponent<Turret>();
        t.bullet = Shot("P2Bullets", false);
        t.bulletSpawn = turret.transform;
        t.rateOfFire = 2f;
        t.bulletSpeed = 10f;
        t.damage = 4f;
        turret.SetActive(true);
        Frames.Run(1f);
        // The turret at (-5, 0, 8) turns to 180 degrees to face player one at (-5, 0, 0).
        Assert.Equal(180f, turret.transform.eulerAngles.y, 1);
        // One 4-point hit lands within the first second, leaving 26 of 30 health, the damaged
        // material in place and the bar at 26/30.
        Assert.Equal(26f, health.health);
        Assert.Same(health.damagedMaterial, gr.player1.GetComponent<MeshRenderer>().material);
        Assert.Equal(26f / 30f, Object.FindObjectsOfType<Health_Display>()[0].bg.fillAmount, 3);
    }
}
