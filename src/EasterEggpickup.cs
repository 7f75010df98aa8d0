/*
 * An egg hit by a Bullet gives one point to the shooter's player in GameMaster.playerPoints. It
 * then spawns effects, refreshes the WinnerDisplay screen so the new count shows, and removes
 * itself.
 */
using UnityEngine;

public class EasterEGGpickup : MonoBehaviour
{
    public GameObject effects;

    public int eggnum;

    public Material[] materials;

    void Awake()
    {

        // Integer Random.Range excludes 4, so one of the first four materials is used; materials
        // needs at least four entries.
        GetComponent<MeshRenderer>().material = materials[Random.Range(0, 4)];
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Bullet")
        {
            // Team.player is 1-based, so player 1 scores in playerPoints[0].
            GameObject.FindWithTag("GM").GetComponent<GameMaster>().playerPoints[other.GetComponent<Team>().player - 1] += 1;

            Instantiate(effects, transform.position, transform.rotation);

            GameObject.FindWithTag("GM").GetComponent<GameMaster>().screen.GetComponent<WinnerDisplay>().UpdateScreen();

            Destroy(gameObject);
        }

    }

}
