/*
 * Awake detaches the object from its parent unless dontUmparent is set. Each frame, with a chance
 * of 4 in 10, it turns by random whole-degree amounts on all three axes.
 */
using UnityEngine;

public class RandomRotator : MonoBehaviour
{
    GameObject oldParent;

    MeshRenderer mr;

    bool parented;

    public bool dontUmparent;

    void Awake()
    {
        mr = GetComponent<MeshRenderer>();

        if (!dontUmparent)
        {
            transform.parent = null;
        }
    }

    // Update is called once per frame
    void Update()
    {
            if (Random.Range(0,10) > 5)
            {
              transform.Rotate(new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360)));
            }

    }
}
