/*
 * One-use trap: the first Player-tagged object with a Player component to enter gets
 * Health.DoDamage(50, 1), loses its mines and power shots along with their unlimited flags, and
 * the trap is destroyed.
 */
using UnityEngine;

public class T_Damager : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && other.gameObject.GetComponent<Player>() != null)
        {
            other.GetComponent<Health>().DoDamage(50, 1);
            other.GetComponent<Player>().infanateMines = false;
            other.GetComponent<Player>().infanatePowerShots = false;
            other.GetComponent<Player>().powerShots = 0;
            other.GetComponent<Player>().mines = 0;
            Destroy(this.gameObject);
        }
    }
}
