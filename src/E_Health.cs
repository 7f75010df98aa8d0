using UnityEngine;

/// <summary>
/// Empty component; it holds no state and does nothing each frame.
/// </summary>
public class E_Health : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
