using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Button target that loads the Credits scene by name.
/// </summary>
public class SendTOCredits : MonoBehaviour
{
	// Start is called once before the first execution of Update after the MonoBehaviour is created
	void Start()
    {

	}
	// Update is called once per frame
	void Update()
    {

	}
	public void GOTOAway()
    {
		// The scene must keep the name Credits and stay in the build.
		SceneManager.LoadScene("Credits");
    }
}
