/*
 * A pickup spawned by PowerUpDispenser. ReallyStart picks the material for the power index and
 * creates a PowDisplay icon for each playing player's camera, or a single icon for the tutorial
 * camera. Update fills those icons as the cooldown runs out, and once it ends it shows the pickup
 * and allows collection. OnTriggerEnter gives the touching player the power and destroys the
 * pickup. ReallyStart has to run before the first Update, because Update reads cam1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pow_Script : MonoBehaviour
{
    GameMaster gm;

    public GameObject display;
    public Transform displaySpawn;
    public float cooldownTime;
    float nextGrab;
    bool canBeCollected = false;
    public int amountOfPowers;
    /// <summary>
    /// Further indices: 3 adds tripleShots, 4 sniperShots and 5 richoShots. Any other index grants
    /// nothing, but the pickup is still destroyed on touch.
    /// </summary>
    public int witchPower; //0 = health 1 = mine 2 = pOwEr shot

    public Sprite[] sprites;
    public Material[] mats;

    public GameObject cam1;
    public GameObject cam2;
    public GameObject cam3;
    public GameObject cam4;

    public Color displayColor;

    public GameObject[] powDisplay;

    public bool isthistutorial;
    public GameObject thecam;

    

    void Awake()
    {
        if(GameObject.FindWithTag("GM") != null)
        {
            gm = GameObject.FindWithTag("GM").GetComponent<GameMaster>();
        }
        

        // Time.time is read here in Awake, so cooldownTime must already be set when the object is
        // instantiated; the dispenser writes it onto the prefab for this reason.
        nextGrab = cooldownTime + Time.time;
    }

    public void ReallyStart(int thepow, bool tutorial, GameObject tutorialcam)//set everything up
    {
        isthistutorial = tutorial;
        thecam = tutorialcam;
        witchPower = thepow;
        GetComponent<MeshRenderer>().material = mats[witchPower];
        // The non-tutorial path reads cameras from the GameMaster found in Awake, so an object
        // tagged GM must exist.
        if (!tutorial)
        {
            // Each icon is spawned at displaySpawn, told its camera and team layer, and given this
            // power's sprite and colour. It is then reparented to the pickup so it is destroyed
            // along with it.
            cam1 = Instantiate(display, displaySpawn.transform);
            cam1.GetComponent<PowDisplay>().UpdateTheDisplay(gm.p1Cam.transform, 1);
            cam1.GetComponent<PowDisplay>().dis.sprite = sprites[witchPower];
            cam1.GetComponent<PowDisplay>().dis.color = displayColor;
            cam1.transform.parent = gameObject.transform;

        
            cam2 = Instantiate(display, displaySpawn.transform);
            cam2.GetComponent<PowDisplay>().UpdateTheDisplay(gm.p2Cam.transform, 2);
            cam2.GetComponent<PowDisplay>().dis.sprite = sprites[witchPower];
            cam2.GetComponent<PowDisplay>().dis.color = displayColor;
            cam2.transform.parent = gameObject.transform;
         
            if(gm.playingPlayers >= 3)
            {
            
                cam3 = Instantiate(display, displaySpawn.transform);
                cam3.GetComponent<PowDisplay>().UpdateTheDisplay(gm.p3Cam.transform, 3);
                cam3.GetComponent<PowDisplay>().dis.sprite = sprites[witchPower];
                cam3.GetComponent<PowDisplay>().dis.color = displayColor;
                cam3.transform.parent = gameObject.transform;
            }
            if(gm.playingPlayers >= 4)
            {

                cam4 = Instantiate(display, displaySpawn.transform);
                cam4.GetComponent<PowDisplay>().UpdateTheDisplay(gm.p4Cam.transform, 4);
                cam4.GetComponent<PowDisplay>().dis.sprite = sprites[witchPower];
                cam4.GetComponent<PowDisplay>().dis.color = displayColor;
                cam4.transform.parent = gameObject.transform;
            }
        }
        else if (tutorial)
        {

            cam1 = Instantiate(display, displaySpawn.transform);
            cam1.GetComponent<PowDisplay>().UpdateTheDisplay(thecam.transform, 1);
            cam1.GetComponent<PowDisplay>().dis.sprite = sprites[witchPower];
            cam1.GetComponent<PowDisplay>().dis.color = displayColor;
            cam1.transform.parent = gameObject.transform;
        }






    }

    // Update is called once per frame
    void Update()
    {
        if(nextGrab <= Time.time)
        {
            canBeCollected = true;
            GetComponent<MeshRenderer>().enabled = true;
        }

        // The fill is the elapsed share of the cooldown. With cooldownTime 4 and nextGrab 10, at
        // t=7 it is (4-3)/4 = 0.25, and at t=10 it is 1. Image.fillAmount clamps later values to
        // 1.
        cam1.GetComponent<PowDisplay>().dis.fillAmount = (cooldownTime - (nextGrab - Time.time)) / cooldownTime;
        if(isthistutorial == false)
        {
            cam2.GetComponent<PowDisplay>().dis.fillAmount = (cooldownTime - (nextGrab - Time.time)) / cooldownTime;
            if(gm.playingPlayers >= 3)
            {
                cam3.GetComponent<PowDisplay>().dis.fillAmount = (cooldownTime - (nextGrab - Time.time)) / cooldownTime;
            }
            if (gm.playingPlayers >= 4)
            {
                cam4.GetComponent<PowDisplay>().dis.fillAmount = (cooldownTime - (nextGrab - Time.time)) / cooldownTime;
            }
        }

        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && canBeCollected == true)
        {
            if(witchPower == 0)
            { 
                other.GetComponent<Health>().health += amountOfPowers;
            }
            else if (witchPower == 1)
            {
                other.GetComponent<Player>().mines += amountOfPowers;
            }
            else if (witchPower == 2)
            {
                // Power shots are added only while the count is under 10. So 9 plus an amount of 3
                // gives 12, while at 10 nothing is added, though the pickup is still used up.
                if(other.GetComponent<Player>().powerShots < 10)
                {
                    other.GetComponent<Player>().powerShots += amountOfPowers;
                }
            }
            else if (witchPower == 3)
            {
                other.GetComponent<Player>().tripleShots += amountOfPowers;
            }
            else if(witchPower == 4)
            {
                other.GetComponent<Player>().sniperShots += amountOfPowers;
            }
            else if (witchPower == 5)
            {
                other.GetComponent<Player>().richoShots += amountOfPowers;
            }

            

            // Destroying the pickup makes the dispenser's currentPow compare as null, which starts
            // the next spawn.
            Destroy(gameObject);
        }
    }

}
