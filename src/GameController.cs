/*
 * LetTheGamesBegin only writes a message to the log.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	
	
	public void LetTheGamesBegin ()
    {
        Debug.Log("LetTheGamesBegin");
    }
}
