/*
 * Fires single projectiles from a ready player's prefabs and checks damage, team filtering and hit
 * attribution. It also checks particle bursts in the colour of what was hit, mine damage flashes,
 * the triple pellets' lifetime and ricochet bouncing. Burst looks for any particle system whose
 * start colour equals the given colour in gamma space.
 */
using UnityEngine;
using Xunit;

public class ProjectileTests
{
    static bool Burst(Color colour) => System.Array.Exists(Object.FindObjectsOfType<ParticleSystem>(), p => p.main.startColor.color == colour.gamma);

    [Fact]
    public void A_bullet_damages_rivals_for_its_shooter_passes_its_own_team_and_bursts_on_walls_and_bullets()
    {
        Player pl = Weapons.Ready(false);
        Health health = pl.GetComponent<Health>();
        GameObject prefab = pl.basicShot;

        // A team 2 shot travelling along +x from (-6, 0, 0) hits the player, takes 10 health and
        // records 2 as lastHit.
        Weapons.Fire(prefab, 2, new Vector3(-6, 0, 0), 90f);
        Frames.Run(0.3f);
        Assert.Equal(20f, health.health);
        Assert.Equal(2, health.lastHit);
        Assert.True(Burst(health.origanalMaterial.color));

        // A shot from the player's own team passes through and flies on until a wall beyond x = 13
        // stops it.
        GameObject own = Weapons.Fire(prefab, 1, new Vector3(-6, 0, 0), 90f);
        Frames.Run(0.3f);
        Assert.True(own);
        Assert.Equal(20f, health.health);
        Frames.RunUntil(() => !own, 2f);
        Assert.True(own.transform.position.x > 13f);
        Assert.True(Burst(GameObject.FindWithTag("Wall").GetComponent<MeshRenderer>().material.color));

        // A shot from team 5 still deals 10 damage but leaves lastHit at 3.
        health.lastHit = 3;
        Weapons.Fire(prefab, 5, new Vector3(-6, 0, 0), 90f);
        Frames.Run(0.3f);
        Assert.Equal(10f, health.health);
        Assert.Equal(3, health.lastHit);

        GameObject mine = Weapons.Fire(pl.mine, 2, new Vector3(3, 0, 5), 0f);
        Bullet_Health mineHealth = mine.GetComponent<Bullet_Health>();
        GameObject shot = Weapons.Fire(prefab, 1, new Vector3(0, 0, 5), 90f);
        Frames.RunUntil(() => !shot, 0.5f);
        // The team 1 shot drops the mine's health to 4 and shows its damaged material. Within 0.2
        // s the mine goes back to team 2's bullet material.
        Assert.Equal(4, mineHealth.health);
        Assert.Same(mineHealth.damagedMaterial, mineHealth.mr[0].material);
        Frames.Run(0.2f);
        Assert.Same(GameObject.FindWithTag("MD").GetComponent<Material_DataBase>().p2B, mineHealth.mr[0].material);
    }

    [Fact]
    public void Triple_pellets_expire_and_a_ricochet_bounces_off_walls_until_it_runs_out_of_bounces()
    {
        Player pl = Weapons.Ready(false);
        Material_DataBase md = GameObject.FindWithTag("MD").GetComponent<Material_DataBase>();
        GameObject pellet = Weapons.Fire(pl.tripleShot.GetComponent<TripleShotSpawner>().tripleShot, 3, new Vector3(10, 0, -5), 270f);
        Assert.Same(md.p3B, pellet.GetComponent<Bullet_Health>().mr[0].material);
        Assert.Equal(16, pellet.GetComponent<Bullet_Health>().tips[0].layer);
        // Pellets live between 0.9 and 1.1 s and expire without any burst.
        Frames.Run(0.9f);
        Assert.True(pellet);
        Frames.Run(0.2f);
        Assert.False(pellet);
        Assert.Equal(0, Weapons.Count<ParticleSystem>());

        Richo_Bullet richo = Weapons.Fire(pl.richoShot, 1, new Vector3(10, 0, -5), 90f).GetComponent<Richo_Bullet>();
        Assert.Equal(0, richo.GetComponent<Bullet_Health>().tips[0].layer);
        Frames.Run(0.1f);
        Assert.Equal(richo.baseDamage, richo.damage);
        Frames.Run(0.5f);
        // By 0.6 s the ricochet has bounced once: it switches to bounceDamage and bouncedMaterial
        // and turns from 90 to 270 degrees.
        Assert.Equal(1, richo.richotimes);
        Assert.Equal(richo.bounceDamage, richo.damage);
        Assert.Same(richo.bouncedMaterial, richo.ttips[0].GetComponent<MeshRenderer>().material);
        Assert.Equal(270f, richo.transform.eulerAngles.y, 1);
        Frames.RunUntil(() => !richo, 8f);
        Assert.False(richo);
        Assert.True(richo.transform.position.x > 13f);
    }
}
