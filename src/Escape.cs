using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persists across scene loads, so the Escape button returns to the menu from any scene.
/// </summary>
public class Escape : MonoBehaviour
{


    public void Awake()
    {
        // Each load of a scene containing this object adds another persistent copy.
        DontDestroyOnLoad(gameObject);
    }


    // Update is called once per frame
    void Update()
    {

        bool b = Input.GetButtonDown("Escape");


        if (b)
        {
            SceneManager.LoadScene("Mene");
        }

    }



}
