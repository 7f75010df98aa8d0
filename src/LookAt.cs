using UnityEngine;

/// <summary>
/// Keeps this object facing the assigned target every frame.
/// </summary>
public class LookAt : MonoBehaviour
{

    public Transform lookAt;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(lookAt);
    }
}
