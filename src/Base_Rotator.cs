using UnityEngine;

public class Base_Rotator : MonoBehaviour
{
    public Rigidbody rb;
    public Player pl;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 velocity = rb.velocity;

        if(!pl.dead)
        {
            if (new Vector3(velocity.x, 0f, velocity.z) != Vector3.zero)
            {
                // Faces the horizontal direction of travel; vertical velocity is dropped so the
                // base never tilts, and with no horizontal travel it keeps its heading.
                transform.rotation = Quaternion.LookRotation(new Vector3(velocity.x, 0f, velocity.z));
            }
            else if (rb.velocity == Vector3.zero && pl.RHorizontal != 0f)
                transform.Rotate(new Vector3(0f, pl.RHorizontal * -pl.turnSpeed * Time.deltaTime, 0f));
        }
    }
}
