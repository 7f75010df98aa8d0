using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Button target that loads the LevelSelect scene.
/// </summary>
public class Go_To_LevelSelect : MonoBehaviour
{
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Loads by scene name, so the scene must keep that name and stay in the build.
    /// </summary>
    public void GOTOAway()
    {
        SceneManager.LoadScene("LevelSelect");
    }
}
