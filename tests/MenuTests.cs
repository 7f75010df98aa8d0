/*
 * Builds the menu scene by hand from three parts: a Game_Rules object tagged GR, a CurrentData
 * object tagged C that holds the egg and dillan counts, and a menu object with 21 map slots, its
 * labels and the name and unlock helpers. The first test presses the menu's buttons and checks the
 * labels, the wrap-around and the rules handed to the game scene. The second checks that secret
 * maps unlock from the saved counts. The third checks that the hazard and keyboard toggles and the
 * canvas swap stay in step with Game_Rules.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The menu scene: rules, saved progress, 21 map slots and the menu object with its scripts.
    /// </summary>
    static Menue_Script Menu(int eggs = 0, int dillans = 0)
    {
        Frames.Quiet();
        Host.Reset("Mene");
        // Saves go to a fresh temporary folder, so each run writes into its own empty directory.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        GameObject rules = Arena.SceneObject("Game_Rules", "GR");
        Game_Rules gr = rules.AddComponent<Game_Rules>();
        gr.time = 120f;
        gr.health = 50f;
        rules.SetActive(true);
        GameObject data = Arena.SceneObject("Data", "C");
        CurrentData cd = data.AddComponent<CurrentData>();
        // Five slots for collected eggs, matching the "/5" in the locked label checked later.
        cd.collectedEggs = new bool[5];
        cd.eggs = eggs;
        cd.dillans = dillans;
        data.SetActive(true);

        GameObject menu = Arena.SceneObject("Menu", "Untagged");
        Menue_Script ms = menu.AddComponent<Menue_Script>();
        ms.maps = new GameObject[21];
        ms.mapNames = new string[21];
        ms.flavorTexts = new string[21];
        ms.canplay = new bool[21];
        for (int i = 0; i < 21; i++)
        {
            ms.maps[i] = Arena.Part(menu, "Map" + i, Vector3.zero);
            ms.mapNames[i] = "Map " + i;
            ms.flavorTexts[i] = "About map " + i;
            // Every map starts playable; the unlock script is expected to lock the secret ones by
            // itself.
            ms.canplay[i] = true;
        }
        ms.text = Arena.Graphic<Text>(menu, "Name");
        ms.flavorText = Arena.Graphic<Text>(menu, "Flavor");
        ms.gamemodeDisplay = Arena.Graphic<Text>(menu, "Mode");
        ms.HowManyPlayerText = Arena.Graphic<Text>(menu, "Players");
        ms.timeText = Arena.Graphic<Text>(menu, "Time");
        ms.healthText = Arena.Graphic<Text>(menu, "Health");
        // Starts from 3 players in mode 1, which the labels show as Last Man Standing.
        ms.Players = 3;
        ms.mode = 1;
        menu.AddComponent<Random_Name>();
        menu.AddComponent<UnlockablMaps>().lights = Arena.Part(menu, "Light", Vector3.zero).AddComponent<Light>();
        menu.SetActive(true);
        return ms;
    }

    [Fact]
    public void The_menu_steps_through_maps_players_modes_time_and_health_and_starts_the_chosen_map()
    {
        Menue_Script ms = Menu();
        Game_Rules gr = GameObject.FindWithTag("GR").GetComponent<Game_Rules>();
        Assert.Equal("Players: 3", ms.HowManyPlayerText.text);
        Assert.Equal("Mode: Last Man Standing", ms.gamemodeDisplay.text);
        Assert.Equal("Time: 120", ms.timeText.text);
        Assert.Equal("Health: 50", ms.healthText.text);

        // Going back from map 0 wraps to the last slot, 20.
        ms.GoBackWards();
        Assert.Equal(20, ms.map);
        ms.GoFoward();
        Assert.Equal(1, ms.map);
        ms.GoFoward();
        Assert.True(ms.maps[2].activeSelf);
        Assert.False(ms.maps[1].activeSelf);
        Assert.Equal("Map 2", ms.text.text);
        Assert.Equal("About map 2", ms.flavorText.text);

        // Three presses from 3 still read 4, so the player count stops at four instead of
        // wrapping.
        ms.PlayersUP();
        ms.PlayersUP();
        ms.PlayersUP();
        Assert.Equal("Players: 4", ms.HowManyPlayerText.text);
        ms.modeDeathMatch();
        Assert.Equal("DeathMatch", ms.gamemodeDisplay.text);
        ms.modeLastManStanding();
        Assert.Equal("Mode: Last Man Standing", ms.gamemodeDisplay.text);

        // Time steps by 30 and wraps. From 600, moreTime gives 30, lessTime returns to 600, and a
        // second lessTime gives 570. Each new value goes into Game_Rules as well as the label.
        ms.time = 600f;
        ms.moreTime();
        Assert.Equal(30f, gr.time);
        ms.lessTime();
        Assert.Equal("Time: 600", ms.timeText.text);
        ms.lessTime();
        Assert.Equal(570f, gr.time);
        // Health wraps the same way between 100 and 10.
        ms.health = 100f;
        ms.moreHealth();
        Assert.Equal(10f, gr.health);
        ms.LessHealth();
        Assert.Equal("Health: 100", ms.healthText.text);

        // Starting loads build index 2 with 4 players and mode 1 in Game_Rules, and the GR object
        // outlives the scene change.
        ms.StartGame();
        Host.Step(Frames.Frame);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(4, gr.Players);
        Assert.Equal(1, gr.gameMode);
        Assert.True(GameObject.FindWithTag("GR"));
    }

    [Fact]
    public void Secret_maps_stay_locked_and_dark_until_earned_and_map_4_has_a_garbled_name()
    {
        Menue_Script ms = Menu(eggs: 3);
        Light light = ms.GetComponent<UnlockablMaps>().lights;
        // Map 19 needs a dillan and map 20 needs all five eggs. With 0 dillans and 3 eggs, one
        // frame shows both as locked and keeps the light at 0.
        ms.map = 19;
        Host.Step(Frames.Frame);
        Assert.Equal("Locked", ms.mapNames[19]);
        Assert.Equal("Locked 3/5 Easter Eggs", ms.mapNames[20]);
        Assert.Equal(0f, light.intensity);
        // A locked map refuses to start, so the menu scene stays loaded.
        ms.StartGame();
        Host.Step(Frames.Frame);
        Assert.Equal("Mene", SceneManager.GetActiveScene().name);

        CurrentData cd = GameObject.FindWithTag("C").GetComponent<CurrentData>();
        cd.dillans = 1;
        cd.eggs = 5;
        // Raising the counts takes effect on the next frame with no call, so the unlock state is
        // re-read every frame.
        Host.Step(Frames.Frame);
        Assert.Equal("Dillan The Dinosour", ms.mapNames[19]);
        Assert.Equal(3f, light.intensity);
        Assert.Equal("Easter Egg Hunt!", ms.mapNames[20]);
        // The egg map stays unplayable in Last Man Standing and opens once DeathMatch is chosen.
        Assert.False(ms.canplay[20]);
        ms.modeDeathMatch();
        Host.Step(Frames.Frame);
        Assert.True(ms.canplay[20]);

        // Map 4's name changes over time. After a second only its fixed fragments are checked,
        // because the rest varies.
        ms.map = 4;
        Frames.Run(1f);
        Assert.StartsWith("Simpl", ms.text.text);
        Assert.Contains(" Ge", ms.text.text);
    }

    [Fact]
    public void Hazard_and_keyboard_toggles_keep_label_colour_and_setting_together_and_start_swaps_canvases()
    {
        // Hazards start on and keyboard controls off. One Change message reaches both components
        // on the shared object, so both flip together.
        Menu();
        Game_Rules gr = GameObject.FindWithTag("GR").GetComponent<Game_Rules>();
        GameObject buttons = Arena.SceneObject("Buttons", "Untagged");
        MapHazards hazards = buttons.AddComponent<MapHazards>();
        hazards.theText = Arena.Graphic<Text>(buttons, "HazardLabel");
        hazards.shader = Arena.Graphic<Image>(buttons, "HazardShade");
        hazards.color = Color.red;
        hazards.ogColor = Color.black;
        var keys = buttons.AddComponent<Menue_Player1Controlls>();
        keys.theText = Arena.Graphic<Text>(buttons, "KeyLabel");
        keys.shader = Arena.Graphic<Image>(buttons, "KeyShade");
        keys.color = Color.blue;
        keys.ogColor = Color.black;
        Start start = buttons.AddComponent<Start>();
        start.canvas1 = Arena.Part(buttons, "Canvas1", Vector3.zero);
        start.canvas2 = Arena.Part(buttons, "Canvas2", Vector3.zero);
        start.can1 = Arena.Part(buttons, "Can1", Vector3.zero);
        start.can2 = Arena.Part(buttons, "Can2", Vector3.zero);
        start.canvas2.SetActive(false);
        start.can2.SetActive(false);
        buttons.SetActive(true);
        Assert.Equal("Map Hazards : On", hazards.theText.text);
        Assert.Equal("Player 1 Keyboard Controls : Off", keys.theText.text);

        buttons.SendMessage("Change");
        Assert.False(gr.mapHazards);
        Assert.Equal("Map Hazards : Off", hazards.theText.text);
        // A setting that is off shows ogColor, and a setting that is on shows its own highlight
        // colour.
        Assert.Equal(Color.black, hazards.shader.color);
        Assert.True(gr.p1KeybourdControlls);
        Assert.Equal("Player 1 Keyboard Controls : On", keys.theText.text);
        Assert.Equal(Color.blue, keys.shader.color);

        // GOtoCan2 hides the first pair of canvases and shows the second.
        start.GOtoCan2();
        Assert.False(start.canvas1.activeSelf);
        Assert.True(start.canvas2.activeSelf);
        Assert.False(start.can1.activeSelf);
        Assert.True(start.can2.activeSelf);
    }
}
