using UnityEngine;

/// <summary>
/// Damages players on contact and scrolls its texture diagonally while map hazards are on.
/// </summary>
public class Lava : MonoBehaviour
{


    MeshRenderer mr;

    float theTrackSpeed;

    public float TrackMoveingSpeed;

    public float Damage;

    bool on = true;

    float currentoffset = 1;

    public float trackSpeed = 10;

    public float curretoffset2 = 1;

    void Awake()
    {
        mr = GetComponent<MeshRenderer>();

        if (GameObject.FindWithTag("GR") != null)
        {
            // Hazards off stops both the scroll and the damage, as on ConveyerBelt.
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
            // The same offset goes on both axes, so the texture drifts along the diagonal.
            mr.material.SetTextureOffset(Shader.PropertyToID("_DetailAlbedoMap"), new Vector2(currentoffset, currentoffset));
        }

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (on && collision.collider.tag == "Player")
        {

            // Only the first contact frame deals damage; a player resting on the lava is not hit
            // again until it leaves and touches it again.
            collision.collider.gameObject.GetComponent<Health>().DoDamage(Damage, 5);

        }

    }

}
