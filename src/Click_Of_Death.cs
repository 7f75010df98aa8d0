using UnityEngine;

/// <summary>
/// Test helper: clicking an object with a collider and a Health component deals lethal damage.
/// </summary>
public class Click_Of_Death : MonoBehaviour
{
    float damage = 1000;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    private void OnMouseDown()
    {
        // Throws if the object has no Health component.
        GetComponent<Health>().DoDamage(damage, 2);
    }
}
