/*
 * Empty component; its only method, Awake, has no body.
 */
using UnityEngine;

public class Boom : MonoBehaviour
{
    void Awake()
    {
        
    }
}
