using UnityEngine;

/// <summary>
/// Spins the object around world Y at rotatorSpeed degrees per second, independent of frame rate.
/// </summary>
public class PowerUp_Rotator : MonoBehaviour
{
    public float rotatorSpeed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, rotatorSpeed * Time.deltaTime, 0);
    }
}
