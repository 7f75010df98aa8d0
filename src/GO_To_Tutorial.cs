/*
 * Button handlers that load a tutorial scene by name; the second first turns on player 1 keyboard
 * controls in the GR-tagged Game_Rules.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GO_To_Tutorial : MonoBehaviour
{
    public void GOToTutorial()
    {
        SceneManager.LoadScene("Tutorial");
    }
    public void GOTOTutorial2()
    {
        GameObject.FindWithTag("GR").GetComponent<Game_Rules>().p1KeybourdControlls = true;
        SceneManager.LoadScene("Tutorial 1");
    }
}
