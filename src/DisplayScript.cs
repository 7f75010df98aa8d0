/*
 * Mirrors one Player's state onto a UI canvas every frame: ammo counts in the old layout, or in
 * the new layout the mine and power-shot counts and button highlights, plus a health bar in both.
 * The canvas holds two display sets. When its camera's viewport spans the full width, dis1 is
 * destroyed and the references switch to the copies ending in 1; otherwise dis2 is destroyed.
 * Awake does this swap only when independant is set, and ChoosePlayer always does it, after
 * binding the Player and Health components that Update reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayScript : MonoBehaviour
{
    public GameObject dis1;
    public GameObject dis2;

    public Image hb;
    public Text pillars;
    public Text snippys;
    public Text mines;
    public Text shotguns;
    public Text richos;

    public Text powerShotText;
    public RectTransform powShotRoundTable;
    public Image r1;
    public Image l1;
    public Image selector;
    public Image mineDis;
    public Color loadedPowColor;
    public Color ogColor;
    public Color pressedColor;
    public float changeAmmoCoolDown;
    public float nextChangeOfAmmo;

    public bool newDisplay = true;
    public bool independant = false;

    public GameObject player;
    public Player pl;
    public Health hl;
    //inputs for independant set only
    public Image hb1;
    public Text mines1;

    public Text powerShotText1;
    public RectTransform powShotRoundTable1;
    public Image r11;
    public Image l11;
    public Image selector1;
    public Image mineDis1;

    private void Awake()
    {
        // ogColor is read before any swap, so it holds r1's inspector colour and serves as the
        // idle colour for whichever set remains.
        ogColor = r1.color;

        if (independant == true)
        {
            // A viewport width of 1 means the camera covers the whole screen width.
            if (GetComponent<Canvas>().worldCamera.rect.width == 1)
            {
                Destroy(dis1);
                hb = hb1;
                mines = mines1;

                powerShotText = powerShotText1;
                r1 = r11;
                l1 = l11;
                selector = selector1;
                mines = mines1;
                powShotRoundTable = powShotRoundTable1;
               mineDis = mineDis1;
            }
            else
            {
                Destroy(dis2);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        //Health code is inside here
       
        
          if(newDisplay == false)
          {
            // These Text fields are never redirected by the swap, so they always write to the
            // original set.
            pillars.text = pl.pillars.ToString();
            snippys.text = pl.sniperShots.ToString();
            mines.text = pl.mines.ToString();
            shotguns.text = pl.tripleShots.ToString();
            richos.text = pl.richoShots.ToString();
          }


          if(newDisplay == true)
          {
            mines.text = pl.mines.ToString();

            // Each highlight is recomputed every frame from the Player's flags, so no colour stays
            // on after the flag clears.
            if(pl.loadFireSHot == true)
            {
                selector.color = loadedPowColor;
            }
            else
            {
                selector.color = Color.black;
            }

            if(pl.R1 == true)
            {
                r1.color = pressedColor;
            }
            else
            {
                r1.color = ogColor;
            }

            if (pl.L1 == true)
            {
                l1.color = pressedColor;
            }
            else
            {
                l1.color = ogColor;
            }

            if (pl.mineButton == true)
            {
                mineDis.color = pressedColor;
            }
            else
            {
                mineDis.color = ogColor;
            }


            // Each press turns the table 60 degrees, so six presses in one direction bring it back
            // to its start; R1 and L1 in the same frame cancel out.
            if (pl.R1Down == true)
            {
                powShotRoundTable.Rotate(new Vector3(0, 0, 60f));
                nextChangeOfAmmo = Time.time + changeAmmoCoolDown;
            }

            if(pl.L1Down == true)
            {
                powShotRoundTable.Rotate(new Vector3(0, 0, -60f));
                nextChangeOfAmmo = Time.time + changeAmmoCoolDown;
            }

            powerShotText.text = pl.powerShots.ToString();
        }

        // pl and hl must be set, in the inspector or by ChoosePlayer, before this runs; the bar
        // fills in proportion to health over maxHealth.
        hb.fillAmount = hl.health / hl.maxHealth;

    }

    public void ChoosePlayer(GameObject thePlayer)
    {
        player = thePlayer;     
        pl = thePlayer.GetComponent<Player>();
        hl = thePlayer.GetComponent<Health>();

        if (GetComponent<Canvas>().worldCamera.rect.width == 1)
        {
            Destroy(dis1);
            hb = hb1;
            mines = mines1;

            powerShotText = powerShotText1;
            r1 = r11;
            l1 = l11;
            selector = selector1;
            mines = mines1;
            powShotRoundTable = powShotRoundTable1;
            mineDis = mineDis1;
        }
        else
        {
            Destroy(dis2);
        }
    }
}
