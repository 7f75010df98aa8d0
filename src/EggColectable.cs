using UnityEngine;

/// <summary>
/// Egg that grants itself once. Its collected flag is saved, so it stays gone on later loads.
/// </summary>
public class EggColectable : MonoBehaviour
{
    public GameObject effects;
    public int eggnum;

    /// <summary>
    /// eggnum must be a valid index into collectedEggs.
    /// </summary>
    void Awake()//if the player already has this egg destory it
    {
        if (GameObject.FindWithTag("C").GetComponent<CurrentData>().collectedEggs[eggnum])
        {
            Destroy(gameObject);
        }

    }

    private void OnMouseDown()//for demo only
    {
        //instantiate effect and destroy gameobject give the player the egg
        Instantiate(effects, transform.position, transform.rotation);
        GameObject.FindWithTag("C").GetComponent<CurrentData>().eggs += 1;
        GameObject.FindWithTag("C").GetComponent<CurrentData>().collectedEggs[eggnum] = true;
        // Saves straight away, so the collection survives even if the game quits.
        GameObject.FindWithTag("C").GetComponent<CurrentData>().Save();
        Destroy(gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Bullet") //when shot instantiate effects destory gameobject gieve egg
        {
            Instantiate(effects, transform.position, transform.rotation);
            GameObject.FindWithTag("C").GetComponent<CurrentData>().eggs += 1;
            GameObject.FindWithTag("C").GetComponent<CurrentData>().collectedEggs[eggnum] = true;
            GameObject.FindWithTag("C").GetComponent<CurrentData>().Save();
            Destroy(gameObject);
        }
    }
}
