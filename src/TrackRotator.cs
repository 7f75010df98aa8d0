/*
 * Scrolls a track texture in step with a player's left stick. Each frame, the larger absolute
 * stick axis times trackSpeed is added to a running offset. That offset is applied to the
 * material's _DetailAlbedoMap along x when inside is true and along y otherwise.
 */
using UnityEngine;

public class TrackRotator : MonoBehaviour
{
    MeshRenderer mr;
    public Player pl;
    public float trackSpeed = 10;
    float currentoffset = 1;
    public bool inside = true;
    void Awake()
    {
        mr = GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        var realspeed = 0f;
        // For example, LVertical -0.8 and LHorizontal 0.3 with trackSpeed 10 give 8 per second;
        // with equal magnitudes, either axis gives the same speed.
        if (Mathf.Abs(pl.LVertical) > Mathf.Abs(pl.LHorizontal))
        {
            realspeed = Mathf.Abs(pl.LVertical) * trackSpeed;
        }
        else if (Mathf.Abs(pl.LVertical) < Mathf.Abs(pl.LHorizontal))
        {
            realspeed = Mathf.Abs(pl.LHorizontal) * trackSpeed;
        }
        else if (Mathf.Abs(pl.LVertical) == Mathf.Abs(pl.LHorizontal))
        {
            realspeed = Mathf.Abs(pl.LHorizontal) * trackSpeed;
        }
        currentoffset += realspeed *Time.deltaTime;
        // inside picks the scroll axis so the texture can move along x or y.
        if (inside == true)
        {
            mr.material.SetTextureOffset(Shader.PropertyToID("_DetailAlbedoMap"), new Vector2(currentoffset, 0f));
        }
        else if (inside == false)
        {
            mr.material.SetTextureOffset(Shader.PropertyToID("_DetailAlbedoMap"), new Vector2(0f, currentoffset));
        }
    }
}
