/*
 * Checks the tutorial's one-use triggers, its gate and its dog. Trigger builds an inactive,
 * untagged object carrying a trigger collider and one trigger script. The first test moves player
 * 1 onto each trigger in turn and expects the trigger to destroy itself after changing the player.
 * The second test kills health dummies to open the gate, then checks that the dog's death outlasts
 * a reload of the Tutorial scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TutorialTests
{
    static GameObject Trigger<T>(Vector3 at) where T : Component
    {
        GameObject trigger = Arena.SceneObject(typeof(T).Name, "Untagged");
        trigger.transform.position = at;
        trigger.AddComponent<BoxCollider>().isTrigger = true;
        trigger.AddComponent<T>();
        return trigger;
    }

    [Fact]
    public void One_use_triggers_change_the_player_once_and_vanish()
    {
        Frames.Quiet();
        // 100 health and nonzero mines and power shots give the triggers values to visibly change.
        GameMaster gm = Arena.Build(3, 1, health: 100f, configure: g =>
        {
            Weapons.Arm(g, false);
            g.mines = 3;
            g.powerShots = 4;
        });
        Frames.Run(2.6f);
        Player pl = gm.player[0].GetComponent<Player>();
        // Each flag starts opposite to the value a trigger is expected to set.
        pl.enLoading = false;
        pl.enbumpers = false;
        pl.enMines = false;
        pl.infanatePowerShots = true;
        GameObject[] triggers =
        {
            Trigger<T_Damager>(new Vector3(-3, 0, 5)),
            Trigger<T_EnableLoading>(new Vector3(-3, 0, 8)),
            Trigger<T_EnableTheRest>(new Vector3(-3, 0, 11)),
            Trigger<T_MinesEnable>(new Vector3(-8, 0, 5)),
        };
        GameObject can = Arena.SceneObject("Can", "Untagged");
        triggers[2].GetComponent<T_EnableTheRest>().can = can;
        // Triggers are activated one at a time, with the player teleported onto each, so each
        // result comes from a single trigger.
        foreach (GameObject t in triggers)
        {
            t.SetActive(true);
            gm.player[0].transform.position = t.transform.position;
            Frames.Run(0.1f);
            Assert.False(t);
        }
        // Taken together, the four triggers halve health from 100 to 50, empty both ammo counts,
        // turn off infinite power shots, and enable the rest.
        Assert.Equal(50f, pl.GetComponent<Health>().health);
        Assert.Equal(0, pl.mines);
        Assert.Equal(0, pl.powerShots);
        Assert.False(pl.infanatePowerShots);
        Assert.True(pl.enLoading);
        Assert.True(pl.enbumpers);
        Assert.True(can.activeSelf);
        Assert.True(pl.enMines);
    }

    [Fact]
    public void The_gate_opens_when_its_health_dies_and_a_killed_dog_stays_gone()
    {
        Frames.Quiet();
        Arena.Build(2, 1);
        // The aliveDog flag is read from the Game_Rules found by the "GR" tag.
        Game_Rules gr = GameObject.FindWithTag("GR").GetComponent<Game_Rules>();
        // Dummies have 10 health, so each hit of 20 below is lethal.
        Health gateHealth = Weapons.Dummy();
        GameObject gate = Arena.SceneObject("Gate", "Untagged");
        gate.AddComponent<T_Gate>().hl = gateHealth;
        gate.SetActive(true);
        Health dogHealth = Weapons.Dummy();
        GameObject killer = Arena.SceneObject("DogKiller", "Untagged");
        killer.AddComponent<DogKiller>().hl = dogHealth;
        GameObject dog = Arena.SceneObject("Dog", "Untagged");
        dog.AddComponent<DogScript>();
        killer.SetActive(true);
        dog.SetActive(true);

        Frames.Run(0.2f);
        Assert.True(gate);
        Assert.True(dog);
        gateHealth.DoDamage(20f, 1);
        Frames.Run(0.1f);
        Assert.False(gate);
        Assert.True(gr.aliveDog);

        dogHealth.DoDamage(20f, 1);
        Frames.Run(0.1f);
        Assert.False(gr.aliveDog);
        // After the reload a new dog is spawned; it is destroyed in its first frame, which relies
        // on the dead-dog state surviving the scene load.
        SceneManager.LoadScene("Tutorial");
        Host.Step(Frames.Frame);
        dog = Arena.SceneObject("Dog", "Untagged");
        dog.AddComponent<DogScript>();
        dog.SetActive(true);
        Host.Step(Frames.Frame);
        Assert.False(dog);
    }
}
