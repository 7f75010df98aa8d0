/*
 * Any Player-tagged collider that enters loads the scene named Mene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class T_End : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            SceneManager.LoadScene("Mene");
        }
    }
}
