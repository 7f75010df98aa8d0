/*
 * Menu toggle for map hazards. Awake reads the GR-tagged Game_Rules and shows its mapHazards value
 * through the text and the image color, color for on and ogColor for off. Change flips the flag in
 * Game_Rules and updates both to match.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MapHazards : MonoBehaviour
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
        if (gr.mapHazards == false)
        {
            shader.color = ogColor;
            theText.text = "Map Hazards : Off";
        }
        else if(gr.mapHazards==true)
        {
            theText.text = "Map Hazards : On";
            shader.color = color;
        }
    }

    void Update()
    {
		
	}
    public void Change()
    {
        if (gr.mapHazards == false)
        {
            shader.color = color;
            theText.text = "Map Hazards : On";
            gr.mapHazards = true;
        }
        else if (gr.mapHazards == true)
        {
            gr.mapHazards = false;
            theText.text = "Map Hazards : Off";
            shader.color = ogColor;
        }
    }
}
