/*
 * Scrolls the detail texture so the belt looks like it is moving, and pushes any Player resting on
 * it along the belt's forward axis. Both effects stop for good when Awake finds the GR object's
 * Game_Rules with mapHazards off.
 */
using UnityEngine;

public class ConveyerBelt : MonoBehaviour
{
    MeshRenderer mr;

    float theTrackSpeed;

    public float TrackMoveingSpeed;

    bool on = true;

    float currentoffset = 1;

    public float trackSpeed = 10;


    void Awake()
    {
        mr = GetComponent<MeshRenderer>();

        if (GameObject.FindWithTag("GR") != null)
        {
            if (!GameObject.FindWithTag("GR").GetComponent<Game_Rules>().mapHazards)
            {
                on = false;
            }

        }


    }

    // Update is called once per frame
    void Update()
    {
        if (on)
        {
            currentoffset += TrackMoveingSpeed * Time.deltaTime;
            mr.material.SetTextureOffset(Shader.PropertyToID("_DetailAlbedoMap"), new Vector2(0, currentoffset));
        }

    }

    public void OnCollisionStay(Collision collision)
    {
            if (on)
            {
            if (collision.collider.tag == "Player")
            {
                // The push is scaled by the step time, so trackSpeed is in units per second;
                // trackSpeed 10 with a 0.02 s step pushes 0.2 units.
                collision.collider.gameObject.transform.position = transform.forward * trackSpeed * Time.deltaTime + collision.collider.gameObject.transform.position;
            }
            }

    }

}
