/*
 * Checks every scene-change button. After an arena is built and a persistent object added, sending
 * the button its message and stepping once must load the named scene. It must also destroy the
 * button and the GM object while keeping the persistent object, the MD object and Game_Rules. The
 * second test covers Escape, the tutorial's end trigger and quitting.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class NavigationTests
{
    [Theory]
    [InlineData(typeof(GoToMenue), "MainMenue", "Mene")]
    [InlineData(typeof(Go_TO_Menue_Imiidiately), "Menue", "Mene")]
    [InlineData(typeof(Return_To_Menue), "MainMenue", "LevelSelect")]
    [InlineData(typeof(Go_To_LevelSelect), "GOTOAway", "LevelSelect")]
    [InlineData(typeof(SendTOCredits), "GOTOAway", "Credits")]
    [InlineData(typeof(GO_To_Tutorial), "GOToTutorial", "Tutorial")]
    [InlineData(typeof(GO_To_Tutorial), "GOTOTutorial2", "Tutorial 1")]
    public void Each_button_loads_its_scene_and_the_kept_objects_survive(Type button, string click, string scene)
    {
        Frames.Quiet();
        Arena.Build(2, 1);
        GameObject kept = Arena.SceneObject("Kept", "Untagged");
        kept.AddComponent<DontDestroyOnLoad>();
        kept.SetActive(true);
        GameObject ui = new GameObject("Button");
        // AddComponent(Type) lets one test body serve every button class, with the message names
        // taken from the InlineData rows.
        ui.AddComponent(button);
        ui.SendMessage(click);
        Host.Step(Frames.Frame);

        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.False(ui);
        Assert.Null(GameObject.FindWithTag("GM"));
        Assert.True(kept);
        Assert.NotNull(GameObject.FindWithTag("MD"));
        // Only the second tutorial entry turns on player 1 keyboard controls.
        Assert.Equal(scene == "Tutorial 1", GameObject.FindWithTag("GR").GetComponent<Game_Rules>().p1KeybourdControlls);
    }

    [Fact]
    public void Escape_answers_from_any_scene_the_tutorial_end_returns_a_player_to_the_menu_and_quit_ends_the_game()
    {
        Frames.Quiet();
        Host.Reset("Credits");
        // The Escape object is created in Credits and still answers after LevelSelect loads, so it
        // must survive scene loads.
        new GameObject("Escape").AddComponent<Escape>();
        SceneManager.LoadScene("LevelSelect");
        Host.Step(Frames.Frame);
        Weapons.Press("Escape");
        Assert.Equal("Mene", SceneManager.GetActiveScene().name);

        SceneManager.LoadScene("Tutorial");
        Host.Step(Frames.Frame);
        GameObject end = new GameObject("End");
        end.AddComponent<BoxCollider>().isTrigger = true;
        end.AddComponent<T_End>();
        // A tagged player with a body and collider at the origin overlaps the end trigger, and the
        // next frame sends the game to the menu.
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        Host.Step(Frames.Frame);
        Assert.Equal("Mene", SceneManager.GetActiveScene().name);

        new GameObject("Quit").AddComponent<Quit>().QuitNow();
        Assert.True(Host.QuitRequested);
    }
}
