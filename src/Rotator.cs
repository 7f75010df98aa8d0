using UnityEngine;

/// <summary>
/// Spins about the Y axis at RateOfRotate degrees per second, independent of frame rate.
/// </summary>
public class Rotator : MonoBehaviour
{
    public float RateOfRotate;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        transform.Rotate(new Vector3(0,RateOfRotate * Time.deltaTime, 0));

    }
}
