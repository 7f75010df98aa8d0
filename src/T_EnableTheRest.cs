/*
 * The first Player-tagged object with a Player component to enter gets enbumpers set and activates
 * can, and the trigger destroys itself.
 */
using UnityEngine;

public class T_EnableTheRest : MonoBehaviour
{
    public GameObject can;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && other.gameObject.GetComponent<Player>() != null)
        {
            other.gameObject.GetComponent<Player>().enbumpers = true;
            can.SetActive(true);
            Destroy(this.gameObject);

        }
    }
}
