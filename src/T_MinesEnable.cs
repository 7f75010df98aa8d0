/*
 * The first Player-tagged object with a Player component to enter gets enMines set, and the
 * trigger destroys itself.
 */
using UnityEngine;

public class T_MinesEnable : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && other.gameObject.GetComponent<Player>() != null)
        {
            other.gameObject.GetComponent<Player>().enMines = true;
            Destroy(this.gameObject);

        }
    }
}
