using UnityEngine;

/// <summary>
/// SpawnTime is exposed to the Inspector but nothing uses it yet.
/// </summary>
public class PowerUpSpawner : MonoBehaviour
{
    public float SpawnTime;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
