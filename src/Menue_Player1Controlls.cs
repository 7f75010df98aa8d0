/*
 * Menu toggle for player 1 keyboard controls. Awake reads p1KeybourdControlls from the GR-tagged
 * Game_Rules and shows it with a label and the image color, color for on and ogColor for off.
 * Change flips the flag in Game_Rules and rewrites both.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Menue_Player1Controlls : MonoBehaviour
{
    public Text theText;
    public Color color;
    public Color ogColor;
    public Image shader;
    private Game_Rules gr;
    void Awake()
    {
        // Requires an object tagged GR with Game_Rules when Awake runs.
        gr = GameObject.FindWithTag("GR").GetComponent<Game_Rules>();
        if (gr.p1KeybourdControlls == false)
        {
            theText.text = "Player 1 Keyboard Controls : Off";
            shader.color = ogColor;
        }
        else if (gr.p1KeybourdControlls == true)
        {
            shader.color = color;
            theText.text = "Player 1 Keyboard Controls : On";
        }
    }

    void Update()
    {
		
	}
    /// <summary>
    /// Game_Rules holds the state, so the choice carries into whatever reads it after this menu.
    /// </summary>
    public void Change()
    {
        if(gr.p1KeybourdControlls== false)
        {
            shader.color = color;
            theText.text = "Player 1 Keyboard Controls : On";
            gr.p1KeybourdControlls = true;
        }
        else if(gr.p1KeybourdControlls == true)
        {
            gr.p1KeybourdControlls = false;
            shader.color = ogColor;
            theText.text = "Player 1 Keyboard Controls : Off";
        }
    }
}
