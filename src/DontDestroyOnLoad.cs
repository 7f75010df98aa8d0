using UnityEngine;

/// <summary>
/// Keeps this object alive across scene loads.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour
{
    void Awake()
    {//make sure this object stays put between screen loading
        DontDestroyOnLoad(transform.gameObject);
    }
}
