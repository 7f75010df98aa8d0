/*
 * Drives the match setup menu: buttons cycle the map, player count, mode, health and time, and
 * each change rewrites its label. Health and time go straight into the Game_Rules found by tag GR
 * in Awake, while player count and mode are only copied there when StartGame runs. The map index
 * picks the active preview, its name and flavor text, whether it can be played, and the build
 * index of the scene loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menue_Script : MonoBehaviour
{
    /// <summary>
    /// Index into maps, mapNames, flavorTexts and canplay; the cycling buttons never set it to 0.
    /// </summary>
    public int map = 1;
    public GameObject[]maps;
    public string[] mapNames;
    public Text text;
    //Gamemodes
    public int mode = 0; // 1==Last Man Standing, 2==DeathMatch
    public string[] gamemodeNames;
    public Text gamemodeDisplay;
    private Game_Rules gr;
    public Text HowManyPlayerText;
    [Range(2, 4)]
    public int Players;

    //flavorTexts
    public Text flavorText;
    public string[] flavorTexts;
    /// <summary>
    /// StartGame checks this per map; UnlockablMaps rewrites entries 19 and 20.
    /// </summary>
    public bool[] canplay; 

    public float time;
    public Text timeText;
    public float health;
    public Text healthText;


    void Start()
    {
        
    }

    void Awake()
    {
        gr = GameObject.FindWithTag("GR").GetComponent<Game_Rules>();
        UpDateCamera();
        // The labels show the count and mode as they are, without changing them.
        HowManyPlayerText.text = "Players: " + Players.ToString();
        // A mode of 0 matches neither branch, so the label keeps its scene text.
        if (mode == 1)
        {
            gamemodeDisplay.text = "Mode: Last Man Standing";
        }
        else if (mode == 2)
        {
            gamemodeDisplay.text = "Mode: DeathMatch";
        }
        time = gr.time;
        health = gr.health;
        timeText.text = "Time: " + gr.time.ToString();
        healthText.text = "Health: " + gr.health.ToString();
    }


    /// <summary>
    /// Steps up by 10 and wraps 100 to 10, so 90 gives 100 and the next press gives 10; Game_Rules
    /// gets each new value at once.
    /// </summary>
    public void moreHealth()
    {
        if (health == 100)
        {
            health = 10;
            gr.health = health;
        }
        else
        {
            health += 10;
            gr.health = health;
        }
        healthText.text = "Health: " + health.ToString();
    }

    /// <summary>
    /// Steps down by 10 and wraps 10 to 100.
    /// </summary>
    public void LessHealth()
    {
        if (health == 10)
        {
            health = 100;
            gr.health = health;
        }
        else
        {
            health -= 10;
            gr.health = health;
        }
        healthText.text = "Health: " + health.ToString();
    }

    /// <summary>
    /// Steps up by 30 and wraps 600 to 30; above 600, only the label is rewritten.
    /// </summary>
    public void moreTime()
    {
        if (time == 600)
        {
            time = 30;
            gr.time = time;
        }
        else if (time < 600)
        {
            time += 30;
            gr.time = time;
            Debug.Log("Up");
        }
        timeText.text = "Time: " + time.ToString();
    }

    /// <summary>
    /// Steps down by 30 and wraps 30 to 600, so 60 gives 30 and the next press gives 600.
    /// </summary>
    public void lessTime()
    {
        if (time == 30)
        {
            time = 600;
            gr.time = time;
        }
        else if (time > 0)
        {
            time -= 30;
            gr.time = time;
            Debug.Log("Down");
        }
        timeText.text = "Time: " + time.ToString();
    }

    /// <summary>
    /// Advances while map is below the last index of mapNames and wraps to 1 once map equals the
    /// last index of maps.
    /// </summary>
    public void GoFoward()
    {
        if (mapNames.Length-1>map)
        {
            map++;
            UpDateCamera();
        }
        else if(maps.Length-1==map)
        {
            map = 1;
            UpDateCamera();
        }
    }

    /// <summary>
    /// Steps back to 1, then wraps to the last index of mapNames.
    /// </summary>
    public void GoBackWards()
    {
        if (map > 1)
        {
            map--;
            UpDateCamera();
        }
        else if(map== 1)
        {
            map = mapNames.Length-1;
            UpDateCamera(); 
        }
    }

    /// <summary>
    /// Caps the count at 4; PlayersDown keeps it at 2 or more.
    /// </summary>
    public void PlayersUP()
    {
        if (Players < 4)
        {
            Players++;
        }
        HowManyPlayerText.text="Players: "+Players.ToString(); 
    }
    public void PlayersDown()
    {
        if (Players > 2)
        {
            Players--;
        }
        HowManyPlayerText.text = "Players: " + Players.ToString();
    }

    /// <summary>
    /// Toggles between 1 and 2 like modeLastManStanding, but its labels lack the Mode: prefix; mode
    /// 0 is left alone.
    /// </summary>
    public void modeDeathMatch()
    {
        if (mode == 1)
        {
            mode = 2;
            gamemodeDisplay.text = "DeathMatch";
        }
        else if (mode == 2)
        {
            mode = 1;
            gamemodeDisplay.text = "Last Man Standing";
        }
    }
    public void modeLastManStanding()
    {
        if (mode == 1)
        {
            mode = 2;
            gamemodeDisplay.text = "Mode: DeathMatch";
        }
        else if (mode == 2)
        {
            mode = 1;
            gamemodeDisplay.text = "Mode: Last Man Standing";
        }
    }

    /// <summary>
    /// Only maps[map] stays active; map must be a valid index into maps, mapNames and flavorTexts.
    /// </summary>
    public void UpDateCamera()
    {
        foreach (GameObject go in maps)
        {
            if (go == maps[map])
            {
                go.SetActive(true);
            }
            if (go != maps[map])
            {
                go.SetActive(false);
            }
        }
        text.text = mapNames[map];
        flavorText.text = flavorTexts[map];
    }

    /// <summary>
    /// The mode label is not updated here.
    /// </summary>
    public void ChangeToDeathMatch()
    {
        mode = 2;
    }

    /// <summary>
    /// A map whose canplay entry is false does nothing; otherwise, player count and mode go to
    /// Game_Rules and the scene whose build index equals map loads.
    /// </summary>
    public void StartGame()
    {
        if(canplay[map]==true)
        {
            GameObject.FindWithTag("GR").GetComponent<Game_Rules>().Players = Players;
            GameObject.FindWithTag("GR").GetComponent<Game_Rules>().gameMode = mode;
            SceneManager.LoadScene(map);
        }

    }
}
