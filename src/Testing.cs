/*
 * Turns this renderer off when it becomes invisible to cameras and back on when it becomes
 * visible.
 */
using UnityEngine;

public class Testing : MonoBehaviour
{
    MeshRenderer mr;
	void Awake()
    {
        mr = GetComponent<MeshRenderer>();
    }
    void OnBecameInvisible()
    {
        mr.enabled = false;
        Debug.Log("JHI");
    }

    void OnBecameVisible()
    {
        mr.enabled = true;
    }
}
