/*
 * QuitNow closes the application; in the editor, Application.Quit has no effect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Quit : MonoBehaviour
{
    public void QuitNow()
    {
        Application.Quit();
    }
}
