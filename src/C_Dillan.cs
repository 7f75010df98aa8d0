/*
 * A collectable hit by a Bullet spawns effects, raises dillans on the C object's CurrentData,
 * saves, and removes itself. Awake removes it at once when dillans is already 1.
 */
using UnityEngine;

public class C_Dillan : MonoBehaviour
{
    public GameObject effects;

    private void Awake()
    {
        if (GameObject.FindWithTag("C").GetComponent<CurrentData>().dillans == 1)
        {
            Destroy(gameObject);
        }
    }

    private void OnMouseDown()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Bullet")
        {
            Instantiate(effects, transform.position, transform.rotation);

            GameObject.FindWithTag("C").GetComponent<CurrentData>().dillans += 1;

            GameObject.FindWithTag("C").GetComponent<CurrentData>().Save();

            Destroy(gameObject);
        }

    }
}
