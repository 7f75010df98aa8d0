/*
 * Draws the match HUD from a GameMaster's scores in one of two modes: mode 1 lights up to two win
 * icons per player, and mode 2 shows score text and stacked fill bars. SetUpGame stores the player
 * count, master and mode, prepares the icons, then redraws. UpdateScreen has to be called again
 * whenever points change. Update runs the start countdown and, in mode 2, the match timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinnerDisplay : MonoBehaviour
{
    public Text countDownText;

    public Image[] pl1Wins;
    public Image[] pl2Wins;
    public Image[] pl3Wins;
    public Image[] pl4Wins;

    public Text[] PlayerText;

    public int players;
    public GameMaster gm;
    public int mode;

    Material_DataBase md;

    float timetostart;

    public Image IMB;
    public Image IMR;
    public Image IMG;
    public Image IMY;

    public int IB;
    public int IR;
    public int IG;
    public int IY;

    public Text MatchEnds;

    // Use this for initialization
    void Awake()
    {
        // SetUpGame reads md, so it must run after this Awake; while mode is still 0, the
        // UpdateScreen call here draws nothing.
        md = GameObject.FindWithTag("MD").GetComponent<Material_DataBase>();

        UpdateScreen();


    }

    public void UpdateScreen()
    {

        if (mode == 1)
        {

            // Only counts of exactly 1 or 2 color an icon, and colors are never reset, so reaching
            // 2 after 1 leaves both icons lit.
            if (gm.playerPoints[0] == 1)
            {
                pl1Wins[0].color = md.p1.color;
            }
            if (gm.playerPoints[0] == 2)
            {
                pl1Wins[1].color = md.p1.color;
            }

            if (gm.playerPoints[1] == 1)
            {
                pl2Wins[0].color = md.p2.color;
            }
            if (gm.playerPoints[1] == 2)
            {
                pl2Wins[1].color = md.p2.color;
            }

            if (gm.playerPoints[2] == 1)
            {
                pl3Wins[0].color = md.p3.color;

            }
            if (gm.playerPoints[2] == 2)
            {
                pl3Wins[1].color = md.p3.color;

            }

            if (gm.playerPoints[3] == 1)
            {
                pl4Wins[0].color = md.p4.color;
            }
            if (gm.playerPoints[3] == 2)
            {

                pl4Wins[1].color = md.p4.color;

            }

        }

        if (mode == 2)
        {

            IB = gm.playerPoints[0];
            IR = gm.playerPoints[1];
            IG = gm.playerPoints[2];
            IY = gm.playerPoints[3];

            // update text
            PlayerText[0].text = IB.ToString();
            PlayerText[1].text = IR.ToString();
            // After SetUp4Player destroys the fourth text, Unity's overloaded null check reports
            // it as null, so this write is skipped.
            if (PlayerText[2] != null)
            {
                PlayerText[2].text = IG.ToString();
            }
            if (PlayerText[3] != null)
            {
                PlayerText[3].text = IY.ToString();
            }


            // Each player in play gets one extra share so that a zero score still shows a sliver;
            // for example, two players at 3 and 1 with the others at 0 give total 6, IB 4 and IR
            // 2.
            float total = 0;


            if (players == 2)
            {

                total = IB + IR + IG + IY + 2;

            }
            else if (players == 3)
            {

                total = IB + IR + IG + IY + 3;
                IG++;

            }
            else if (players == 4)
            {
                total = IB + IR + IG + IY + 4;
                IG++;
                IY++;
            }

            IB++;
            IR++;




            // Fills are cumulative in the order blue, red, yellow, green; in the example, blue
            // ends at 4/6 and red at 1, and so do yellow and green.
            IMB.fillAmount = IB / total;
            IMR.fillAmount = IR / total + IMB.fillAmount;
            IMY.fillAmount = IY / total + IMR.fillAmount;
            IMG.fillAmount = IG / total + IMY.fillAmount;




        }

    }

    // Update is called once per frame
    void Update()
    {



        // The seconds left before the start are rounded, so 2.6 shows 3, and the countdown hides
        // half a second early.
        if (Time.time < gm.timeTillStart - 0.5f)
        {

            countDownText.enabled = true;

            countDownText.text = Mathf.RoundToInt(gm.timeTillStart - Time.time).ToString();

        }
        else
        {
            MatchEnds.enabled = true;
            countDownText.enabled = false;
        }
        if (mode == 2)
        {
            MatchEnds.text = Mathf.Floor(gm.realMatchLength - Time.time).ToString();
        }
        else if (mode == 1)
        {
            // Mode 1 hides the timer every frame, which undoes the enable above.
            MatchEnds.enabled = false;
        }

    }

    public void SetUp4Player(int tplayers)
    {
        players = tplayers;

        // Only a count of 3 changes the layout; any other count just stores the value.
        if (tplayers == 3)
        {

            foreach (Image im in pl4Wins)
            {
                Destroy(im);
            }
            Destroy(PlayerText[3]);

        }

    }

    public void SetUpGame(int tplayers, GameMaster tgm, int gameMode)
    {
        players = tplayers;
        gm = tgm;
        mode = gameMode;

        if (gameMode == 2)
        {

            pl1Wins[0].color = md.p1.color;
            pl2Wins[0].color = md.p2.color;
            if (players >= 3)
            {
                pl3Wins[0].color = md.p3.color;
            }
            if (players >= 4)
            {
                pl4Wins[0].color = md.p4.color;
            }

            IMB.color = md.p1.color;
            IMR.color = md.p2.color;
            IMG.color = md.p3.color;
            IMY.color = md.p4.color;

            // Mode 2 keeps one icon per player as a color key, so the second icons are removed.
            Destroy(pl1Wins[1]);
            Destroy(pl2Wins[1]);
            Destroy(pl3Wins[1]);
            Destroy(pl4Wins[1]);

        }

        if (gameMode == 1)
        {

            foreach (Text t in PlayerText)
            {

                if (t != null)
                    t.enabled = false;

            }

        }

        UpdateScreen();
    }





}
