using UnityEngine;

/// <summary>
/// Jitters the object around where it started, on about 20% of frames.
/// </summary>
public class RandomMover : MonoBehaviour
{
    Vector3 vec;
	void Awake()
    {
        vec = transform.position;
    }
	
	void Update()
    {
        // The integer overload excludes 10, so only 8 and 9 pass.
        if (Random.Range(0, 10) > 7)
        {
            // The integer Range(-1, 2) excludes 2, so each offset is -1, 0 or 1.
            transform.position = new Vector3(vec.x + Random.Range(-1, 2), vec.y + Random.Range(-1, 2), vec.z + Random.Range(-1, 2));
        }
	}
}
