/*
 * Damages every player standing in the zone at a fixed interval. The trigger callbacks keep
 * enteredPlayers up to date, with one slot per player number. Update then walks the first four
 * slots, calls Health.DoDamage on each occupied one and plays the hit clip through that player's
 * own AudioSource.
 */
using UnityEngine;

public class Death_area : MonoBehaviour
{
    public float rateOfDeath;
    public float Damage;
    float nextdanage;
    /// <summary>
    /// Indexed by player number minus one, so it needs at least four slots; a null slot means that
    /// player is outside.
    /// </summary>
    public GameObject[] enteredPlayers;
    public bool hashit;
    public AudioClip hit;

    public AudioSource source;

    private void Awake()
    {
        source = GetComponent<AudioSource>();
    }
    // Update is called once per frame
    void Update()
    {
        // nextdanage starts at 0, so the first pass runs at once. With rateOfDeath 0.5 and a pass
        // at t=2.0, the next pass comes after 2.5. The timer restarts even when the zone is empty,
        // so a player who walks in may wait up to one interval.
        if(Time.time > nextdanage) //deal damage to all players in the zone
        {
            if(enteredPlayers[0] != null)
            {
                enteredPlayers[0].GetComponent<Health>().DoDamage(Damage, 5);
                enteredPlayers[0].GetComponent<AudioSource>().PlayOneShot(hit, Random.Range(0.05f, 0.1f));
            }
            
            if(enteredPlayers[1] != null)
            {
                enteredPlayers[1].GetComponent<Health>().DoDamage(Damage, 5);
                enteredPlayers[1].GetComponent<AudioSource>().PlayOneShot(hit, Random.Range(0.05f, 0.1f));
            }
            if (enteredPlayers[2] != null)
            {
                enteredPlayers[2].GetComponent<Health>().DoDamage(Damage, 5);
                enteredPlayers[2].GetComponent<AudioSource>().PlayOneShot(hit, Random.Range(0.05f, 0.1f));
            }
            if (enteredPlayers[3] != null)
            {
                enteredPlayers[3].GetComponent<Health>().DoDamage(Damage, 5);
                enteredPlayers[3].GetComponent<AudioSource>().PlayOneShot(hit, Random.Range(0.05f, 0.1f));
            }
            nextdanage = Time.time + rateOfDeath;
        }
    }

    private void OnTriggerEnter(Collider other)//who entered 
    {
        if (other.gameObject.tag == "Player")
        {
            // Player 3 writes slot 2, and the exit handler clears that same slot.
            enteredPlayers[other.GetComponent<Team>().player - 1] = other.gameObject;
        }
    }

    // Re-marks a player still inside, so leaving a DeathAreaHelpers collider does not end the damage.
    private void OnTriggerStay(Collider other)
    {
        OnTriggerEnter(other);
    }

    private void OnTriggerExit(Collider other)//who left
    {
        if (other.gameObject.tag == "Player")
        {
            enteredPlayers[other.GetComponent<Team>().player - 1] = null;
        }
    }
}
