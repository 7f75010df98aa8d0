/*
 * Shows the result screen. On awake it reads the last winner from the object tagged GR and gives
 * four dummy teams player numbers with the winner first. It then sets the banner text and has each
 * dummy refresh its colors from its new number.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinText : MonoBehaviour
{

    public Text text;

    public Team[] dummys;

    // Use this for initialization
    void Awake()
    {
        // Without a GR object nothing changes, so the scene's own dummies and text stay as they
        // are.
        if (GameObject.FindWithTag("GR") != null)
        {
            Game_Rules gr = GameObject.FindWithTag("GR").GetComponent<Game_Rules>();
            if (gr.lastWinner == 1)
            {
                // Each branch puts the winner on the first dummy; for example, lastWinner 2 makes
                // the dummies 2, 3, 4, 1.
                dummys[0].player = 1;
                dummys[1].player = 2;
                dummys[2].player = 3;
                dummys[3].player = 4;
                text.text = "Player 1 Wins!!!!!!!!!!!!";
            }
            if (gr.lastWinner == 2)
            {
                dummys[0].player = 2;
                dummys[1].player = 3;
                dummys[2].player = 4;
                dummys[3].player = 1;
                text.text = "Player 2 Wins!!!!!!!!!!!!";
            }
            if (gr.lastWinner == 3)
            {
                dummys[0].player = 3;
                dummys[1].player = 4;
                dummys[2].player = 2;
                dummys[3].player = 1;
                text.text = "Player 3 Wins!!!!!!!!!!!!";
            }
            if (gr.lastWinner == 4)
            {
                dummys[0].player = 4;
                dummys[1].player = 1;
                dummys[2].player = 2;
                dummys[3].player = 3;
                text.text = "Player 4 Wins!!!!!!!!!!!!";
            }
            if (gr.lastWinner == 5)
            {
                dummys[0].player = 4;
                dummys[1].player = 1;
                dummys[2].player = 2;
                dummys[3].player = 3;
                // A tie reuses the winner-4 order, then removes the dummy set to 4, so only
                // players 1, 2 and 3 remain.
                Destroy(dummys[0].gameObject);
                text.text = "Its a tie";
            }




            // Destroy takes effect at the end of the frame, so the dummy removed on a tie is still
            // refreshed here.
            foreach (Team t in dummys)
            {
                t.gameObject.GetComponent<Player_Material_Selector>().UpdateColors();
            }

        }
    }
}
