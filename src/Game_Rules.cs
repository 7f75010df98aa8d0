/*
 * Holds match settings across scene loads; StarttheGame passes mode, player count, health and time
 * to the GameMaster on the object tagged GM.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game_Rules : MonoBehaviour
{
    [Range (1, 4)]
    public int Players;

    public bool p1KeybourdControlls;
    public float timer;
    public float health;
    public float time;
    public int lastWinner;

    [Tooltip("1 = LMS, 2 = DeathMatch"), Range(1, 2)]
    public int gameMode;
    public bool mapHazards = true;
    public bool aliveDog = true;
    public int[] playerPoints;


    private void Awake()
    {
        // Keeps this settings object alive when a new scene loads.
        DontDestroyOnLoad(gameObject);
    }

    public void StarttheGame()
    {
        GameObject.FindWithTag("GM").GetComponent<GameMaster>().LetTheGamesBegin(gameMode, Players, health, time);

    }


}
