/*
 * The first Player-tagged object with a Player component to enter gets enLoading set, and the
 * trigger destroys itself.
 */
using UnityEngine;
public class T_EnableLoading : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && other.gameObject.GetComponent<Player>() != null)
        {
            other.gameObject.GetComponent<Player>().enLoading = true;
            Destroy(this.gameObject);

        }
    }
}
