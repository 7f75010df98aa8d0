using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persists across scene loads, so the Escape button returns to the menu from any scene.
/// </summary>
public class Escape : MonoBehaviour
{


    static Escape kept;

    public void Awake()
    {
        // One copy is kept; a later load of a scene containing this object removes the new one.
        if (kept != null)
        {
            Destroy(gameObject);
            return;
        }
        kept = this;
        DontDestroyOnLoad(gameObject);
    }


    // Update is called once per frame
    void Update()
    {

        if (Input.GetButtonDown("Escape"))
        {
            SceneManager.LoadScene("Mene");
        }

    }



}
