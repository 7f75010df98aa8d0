/*
 * A one-shot spawner. On its first Update it fires five tripleShot copies fanned around its own
 * yaw, gives each one its Team player, and then destroys itself.
 */
using UnityEngine;

public class TripleShotSpawner : MonoBehaviour
{
    public GameObject tripleShot; //bullet to fire
    public float spread1;
    public float spread2;

    /// <summary>
    /// Needs at least five slots.
    /// </summary>
    public GameObject[] bullets;

    void Update()
    {
        //spawn the 5 bullets
        bullets[0] = Instantiate(tripleShot, transform.position, Quaternion.Euler(new Vector3(90, transform.rotation.eulerAngles.y + spread2, 0)));
        // With yaw 30, spread1 10 and spread2 20, the five shots face 50, 40, 30, 20 and 10
        // degrees.
        bullets[1] = Instantiate(tripleShot, transform.position, Quaternion.Euler(new Vector3(90, transform.rotation.eulerAngles.y + spread1, 0)));
        bullets[2] = Instantiate(tripleShot, transform.position, Quaternion.Euler(new Vector3(90, transform.rotation.eulerAngles.y, 0)));
        bullets[3] = Instantiate(tripleShot, transform.position, Quaternion.Euler(new Vector3(90, transform.rotation.eulerAngles.y - spread1, 0)));
        bullets[4] = Instantiate(tripleShot, transform.position, Quaternion.Euler(new Vector3(90, transform.rotation.eulerAngles.y - spread2, 0)));

        foreach (GameObject bull in bullets)
        {
            //do a little bit of setting them up
            bull.GetComponent<Team>().player = GetComponent<Team>().player;
            // Each clone's Team.Awake already ran inside Instantiate with the prefab's player, so
            // UpdateTeam is needed to apply the new layer.
            bull.GetComponent<Team>().UpdateTeam();
            bull.GetComponent<Bullet_Health>().UpdateTeam();
        }
        Destroy(gameObject); //the spawner gets destroyed 
    }
}
