using UnityEngine;

/// <summary>
/// Recolours the material with a random RGBA value on about one frame in ten.
/// </summary>
public class RandomColorer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only 9 out of the ten values 0 to 9 passes this test.
        if (Random.Range(0, 10) > 8)
        {
            GetComponent<MeshRenderer>().material.color = new Vector4(Random.Range(0f, 1f),Random.Range(0f, 1f),Random.Range(0f, 1f),Random.Range(0, 1f));
        }
    }
}
