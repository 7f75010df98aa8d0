/*
 * Keeps one pickup at powerSpawn. Whenever currentPow is null, including after the previous pickup
 * was destroyed, it chooses an index allowed by randomPowers, either at random or by cycling, and
 * then configures the new Pow_Script.
 */
using UnityEngine;

public class PowerUpDispenser : MonoBehaviour
{
    public Transform powerSpawn;
    public float resetSpeed;

    public GameObject[] powers;
    public GameObject currentPow;

    [Tooltip("0 = health          1 = mine        2 = pOwSHot")]
    public int whitchPow;//what power to spawn 0 = health

    /// <summary>
    /// At least one of the first six entries must be true, or the selection loop never exits.
    /// </summary>
    public bool[] randomPowers;
    public int[] tamountOfPowers;

    public bool randoms;

    public int currentpownum;

    public bool tutorial;
    public GameObject tutorialcam;

 
    void Start()
    {
        
    }


    void Update()
    {
        
        if(currentPow == null) //if a power hasnt spawned spawn one
        {
            int powerup = 0;
            if (randoms)
            {
                do
                {
                    // The integer overload excludes the upper bound, so the candidates are 0 to 5.
                    powerup = Random.Range(0, 6);
                    Debug.Log(powerup);

                } while (randomPowers[powerup] == false);
            }
            else if (!randoms)
            {
                do
                {
                    powerup = currentpownum;
                    // Cycling example: with currentpownum 5 and only index 0 allowed, 5 is
                    // rejected and the counter wraps to 0. Then 0 is taken and the counter moves
                    // on to 1.
                    if(currentpownum == 5)
                    {
                        currentpownum = 0;
                    }
                    else
                    {
                        currentpownum++;
                    }
                } while (randomPowers[powerup] == false);
            }

            
            // Written onto the prefab before Instantiate, so the clone's Awake already sees
            // resetSpeed when it computes its first collection time.
            powers[powerup].GetComponent<Pow_Script>().cooldownTime = resetSpeed;
            currentPow = Instantiate(powers[powerup], powerSpawn.transform.position, powerSpawn.rotation);
            currentPow.GetComponent<Pow_Script>().amountOfPowers = tamountOfPowers[powerup];
            currentPow.GetComponent<Pow_Script>().witchPower = powerup;
            currentPow.GetComponent<Pow_Script>().ReallyStart(powerup,tutorial, tutorialcam); //set that power up to display properly
        }
    }
}
