using UnityEngine;

/// <summary>
/// Moves players and bullets across the map by mirroring their x position.
/// </summary>
public class Portal : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" || other.tag == "Enemy" || other.tag == "P1Bullets" || other.tag == "P2Bullets")
        {
            // Scaling by -0.9 lands the object just inside the mirrored side, so it does not
            // immediately enter the opposite portal; for example x 10 becomes -9.
            other.gameObject.transform.position = new Vector3(other.transform.position.x * -.9f, other.transform.position.y, other.transform.position.z);
        }
    }
}
