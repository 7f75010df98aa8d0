using UnityEngine;

/// <summary>
/// Rotates by rotationSpeed degrees every frame, so the speed depends on frame rate.
/// </summary>
public class SunRotator : MonoBehaviour
{

    public Vector3 rotationSpeed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        transform.Rotate(rotationSpeed);

    }
}
