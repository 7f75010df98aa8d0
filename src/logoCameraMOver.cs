using UnityEngine;

/// <summary>
/// Empty component whose Start and Update methods have no body.
/// </summary>
public class logoCameraMOver : MonoBehaviour
{
	void Start()
    {
		
	}
	
	void Update()
    {
		
	}
}
