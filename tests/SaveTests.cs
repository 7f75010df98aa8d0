/*
 * Checks that collected eggs and dillans survive a save and a scene reload, and that the save file
 * is read back from Application.persistentDataPath. Level builds the scene: a CurrentData object
 * tagged "C", then an egg and a dillan spaced along x, and optionally a bullet flying toward them.
 * The first test shoots both pickups, reloads the level and expects them gone at once. It then
 * clears one flag, saves, and collects that egg by click, checking the file on disk. The other
 * tests cover a save file of the wrong type and easter eggs that score points.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SaveTests
{
    /// <summary>
    /// A level with the saved progress (tag C), an egg, a dillan and a player bullet aimed at
    /// them when shoot is set.
    /// </summary>
    static CurrentData Level(bool shoot, int inspectorEggs = 0)
    {
        GameObject data = Arena.SceneObject("Data", "C");
        CurrentData cd = data.AddComponent<CurrentData>();
        // Five collected flags; the egg below uses eggnum 2, so slot 2 is the one the assertions
        // follow.
        cd.collectedEggs = new bool[5];
        cd.eggs = inspectorEggs;
        data.SetActive(true);
        GameObject effects = Host.Prefab("Sparkle");
        // x is pre-incremented, so the egg sits at x=3 and the dillan at x=6; a bullet from the
        // origin at 10 units/s reaches both within the 0.6 s a one-second run easily covers.
        float x = 0;
        foreach (System.Type t in new[] { typeof(EggColectable), typeof(C_Dillan) })
        {
            GameObject item = Arena.SceneObject(t.Name, "Untagged");
            item.transform.position = new Vector3(x += 3, 0, 0);
            item.AddComponent<BoxCollider>().isTrigger = true;
            Component c = item.AddComponent(t);
            if (c is EggColectable egg)
            {
                egg.effects = effects;
                egg.eggnum = 2;
            }
            else
            {
                ((C_Dillan)c).effects = effects;
            }
            item.SetActive(true);
        }
        if (shoot)
        {
            // Built without Arena.SceneObject and with no Team, so only its "Bullet" tag, collider
            // and velocity mark it as a shot.
            GameObject bullet = new GameObject("Bullet") { tag = "Bullet" };
            bullet.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
            bullet.AddComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);
        }
        return cd;
    }

    [Fact]
    public void A_shot_egg_and_dillan_count_are_saved_and_stay_gone_when_the_level_loads_again()
    {
        Frames.Quiet();
        Host.Reset("Level");
        // A fresh temp directory per test keeps one test's player.Fun from being loaded by
        // another.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // The inspector count of 2 is the starting value, so collecting the egg should give 3.
        CurrentData cd = Level(true, inspectorEggs: 2);
        Assert.Equal(2, cd.eggs);
        Frames.Run(1f);
        Assert.Equal(3, cd.eggs);
        Assert.True(cd.collectedEggs[2]);
        Assert.Equal(1, cd.dillans);
        Assert.Equal(0, Weapons.Count<EggColectable>() + Weapons.Count<C_Dillan>());
        // One sparkle clone per collected pickup.
        Assert.Equal(2, Weapons.Count("Sparkle(Clone)"));

        // After the reload, Level(false) adds no bullet, so the pickups can only disappear if the
        // saved flags and counts are applied in the first frame.
        SceneManager.LoadScene("Level");
        Host.Step(Frames.Frame);
        cd = Level(false);
        Host.Step(Frames.Frame);
        Assert.Equal(3, cd.eggs);
        Assert.Equal(1, cd.dillans);
        Assert.True(cd.collectedEggs[2]);
        Assert.Equal(0, Weapons.Count<EggColectable>() + Weapons.Count<C_Dillan>());

        // Clearing slot 2 and saving lets the next Level keep its egg, so that collecting it by
        // click can be tested.
        cd.collectedEggs[2] = false;
        cd.Save();
        Level(false);
        EggColectable clicked = Object.FindObjectsOfType<EggColectable>()[0];
        clicked.gameObject.SendMessage("OnMouseDown");
        Host.Step(Frames.Frame);
        // A destroyed UnityEngine.Object converts to false, so this asserts that the click
        // destroyed the egg.
        Assert.False(clicked);
        // The stored count goes from the saved 3 to 4, and the stored eg3 flag is set.
        Assert.Equal(4, Saver.Load().eggs);
        Assert.True(Saver.Load().eg3);
    }

    [Fact]
    public void A_save_file_holding_another_type_is_refused()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        using (FileStream stream = File.Create(Application.persistentDataPath + "/player.Fun"))
        {
            // A valid BinaryFormatter stream, but of a List<int>, so Load must fail on the type
            // rather than on corrupt bytes.
            new BinaryFormatter().Serialize(stream, new System.Collections.Generic.List<int> { 1 });
        }
        Assert.Throws<SerializationException>(() => Saver.Load());
    }

    [Fact]
    public void Each_shot_easter_egg_adds_a_point_for_the_shooter_and_refreshes_the_scoreboard()
    {
        Frames.Quiet();
        GameMaster gm = Arena.Build(2, 2, configure: g => Weapons.Arm(g, false));
        // 2.6 s lets the start countdown finish before the shot is placed.
        Frames.Run(2.6f);
        // Each of the two eggs adds one point, so 2 becomes the asserted 4.
        gm.playerPoints[1] = 2;
        for (int i = 0; i < 2; i++)
        {
            GameObject egg = Arena.SceneObject("Egg", "Untagged");
            // Eggs sit at x=5 and x=8 on z=-6, in the path of a shot fired from x=2 at yaw 90.
            egg.transform.position = new Vector3(5 + 3 * i, 0, -6);
            egg.AddComponent<BoxCollider>().isTrigger = true;
            egg.AddComponent<MeshRenderer>();
            EasterEGGpickup pickup = egg.AddComponent<EasterEGGpickup>();
            pickup.effects = Host.Prefab("Sparkle");
            pickup.materials = new[] { new Material(), new Material(), new Material(), new Material() };
            egg.SetActive(true);
        }
        // Team 2 is credited in playerPoints[1], the second player's slot.
        Weapons.Fire(gm.player[1].GetComponent<Player>().basicShot, 2, new Vector3(2, 0, -6), 90f);
        Frames.Run(0.6f);
        Assert.Equal(4, gm.playerPoints[1]);
        Assert.Equal("4", gm.screen.GetComponent<WinnerDisplay>().PlayerText[1].text);
        Assert.Equal(0, Weapons.Count<EasterEGGpickup>());
    }
}
