/*
 * Menue loads the scene named Mene; Awake does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Go_TO_Menue_Imiidiately : MonoBehaviour
{
    void Awake()
    {

    }
    public void Menue()
    {
        SceneManager.LoadScene("Mene");
    }
}
