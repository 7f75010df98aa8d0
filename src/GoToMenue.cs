/*
 * Loads the scene named Mene in place of the current one.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class GoToMenue : MonoBehaviour
{


    public void MainMenue()
    {
        SceneManager.LoadScene("Mene");
    }


}
