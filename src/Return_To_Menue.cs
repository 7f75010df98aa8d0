/*
 * Unlike GoToMenue, this MainMenue loads the LevelSelect scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;



public class Return_To_Menue : MonoBehaviour
{


    public void MainMenue()
    {
        SceneManager.LoadScene("LevelSelect");
    }


}
