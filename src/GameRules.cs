/*
 * Runs a first-to-two-wins match between player1 and player2. Awake records each player's spawn
 * pose, copies the tuning values into every player component in plcom, and sets both healths to
 * maxhealth. When a player's health reaches zero, its health component calls SomeoneWon, which
 * counts the round and colours the win markers. SomeoneWon then either declares the match winner
 * or calls Reset, which restores poses, health, report flags and bombs and destroys every bullet.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameRules : MonoBehaviour
{
    public Image lwin;

    public Image rwin;

    public Image nuetralwin;

    public Text text;

    public Button resetButton;

    public Text menueText;

    public float pl1score;

    public float pl2score;

    public GameObject player1;

    public GameObject player2;

    public player[] plcom;

    public float damage;
    public float bulletSpeed;
    public float speed;
    public float turnspeed;
    public float superSpeed;
    public float extraSpeedTime;

    public float bombCoolDown;

    public float bombDamage;
    public int startingBombs;

    public float rateOfFire;

    public float maxhealth;

    Vector3 p1SpawnTransform;
    Vector3 p2SpawnTransform;

    Quaternion p1SpawnRotation;
    Quaternion p2SpawnRotation;

    void Awake()
    {

        // These poses are recorded only here, so Reset always returns players to where they stood
        // when the scene started.
        p1SpawnTransform = player1.transform.position;
        p2SpawnTransform = player2.transform.position;

        p1SpawnRotation = player1.transform.rotation;
        p2SpawnRotation = player2.transform.rotation;


        foreach (player p in plcom)
        {
            p.damage = damage;
            p.bulletSpeed = bulletSpeed;
            p.turnSpeed = turnspeed;
            p.speed = speed;
            p.speedOfShoot = rateOfFire;
            p.extraSpeedTime = extraSpeedTime;
            // regspeed is read after speed is assigned, so it holds the GameRules speed value.
            p.regspeed = p.speed;

            p.bombDamage = bombDamage;
            p.bombCoolDown = bombCoolDown;

            p.bombs = startingBombs;

            player1.GetComponent<Player_Health>().health = maxhealth;
            player2.GetComponent<Enemy_Health>().health = maxhealth;
        }



    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Player_Health passes 2 and Enemy_Health passes 1, so the argument names the player who
    /// survived. Any other value scores nothing but still runs the checks below.
    /// </summary>
    public void SomeoneWon(float whoWon)
    {
        if (whoWon == 1)
        {
            pl1score++;
        }
        else if (whoWon == 2)
        {
            pl2score++;
        }

        if (pl1score >= 1)
        {
            rwin.color = Color.blue;
        }
        if (pl2score >= 1)
        {
            lwin.color = Color.red;
        }


        // Scores rise by one per call, so this exact test fires on the second win: pl1score going
        // from 1 to 2 turns nuetralwin blue and no further Reset is called.
        if (pl1score == 2)
        {
            nuetralwin.color = Color.blue;

            text.text = "Player 1 Wins!!!!!!!!!!!!!!";

            resetButton.interactable = true;

            menueText.enabled = true;

        }
        if (pl2score == 2)
        {
            nuetralwin.color = Color.red;

            text.text = "Player 2 Wins!!!!!!!!!!!!!!";

            resetButton.interactable = true;

            menueText.enabled = true;

        }



        // Until a player has two wins the next round starts at once.
        if (pl2score != 2 && pl1score != 2)
        {
            Reset();
        }

    }

    /// <summary>
    /// pl1score and pl2score are not touched here, so round wins build up from one round to the
    /// next.
    /// </summary>
    public void Reset()
    {
        player1.transform.position = p1SpawnTransform;
        player1.transform.rotation = p1SpawnRotation;
        player2.transform.position = p2SpawnTransform;
        player2.transform.rotation = p2SpawnRotation;

        player1.GetComponent<Player_Health>().health = maxhealth;
        player2.GetComponent<Enemy_Health>().health = maxhealth;

        player1.GetComponent<Player_Health>().sentmessage = false;
        player2.GetComponent<Enemy_Health>().sentmessage = false;

        player1.GetComponent<player>().bombs = startingBombs;
        player2.GetComponent<player>().bombs = startingBombs;


        // Destroys every object tagged P1Bullets or P2Bullets, so no shot from the finished round
        // hits anyone after the respawn.
        GameObject[] bulletlist1 = GameObject.FindGameObjectsWithTag("P1Bullets");
        GameObject[] bulletlist2 = GameObject.FindGameObjectsWithTag("P2Bullets");
        foreach (GameObject g in bulletlist1)
        {
            Destroy(g);
        }
        foreach (GameObject g in bulletlist2)
        {
            Destroy(g);
        }


    }
}
