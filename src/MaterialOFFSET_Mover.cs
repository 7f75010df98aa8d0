/*
 * Scrolls this object's _DetailAlbedoMap texture sideways at TrackMovingSpeed per second; for
 * example, a speed of 0.5 gives an x offset of 1 after two seconds.
 */
using UnityEngine;

public class MaterialOFFSET_Mover : MonoBehaviour
{
    float currentoffset;
    public float TrackMovingSpeed;
    MeshRenderer mr;

	void Awake()
    {
        mr = GetComponent<MeshRenderer>();
	}
	
	void Update()
    {
        currentoffset += TrackMovingSpeed * Time.deltaTime;
        mr.material.SetTextureOffset(Shader.PropertyToID("_DetailAlbedoMap"), new Vector2(currentoffset, 0f));
    }
}
