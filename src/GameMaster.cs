/*
 * Runs a match for two to four players: it spawns each player with a following camera and a
 * personal HUD canvas, creates a shared scoreboard canvas, and drives either rounds or a timed
 * match from Update. Setup comes from a Game_Rules object tagged "GR" when one exists; otherwise
 * this component's own inspector values start mode 1 with two players. Shared state lives in
 * four-slot arrays indexed by player number minus one: player, deadplayers, playerPoints and
 * nextRespawn. PlayerDied, called with 1-based numbers, records deaths and kills. Update turns
 * those records into round resets, respawns and finally a switch to the "WinScreen" scene, with
 * the result stored on the Game_Rules object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The slot arrays must hold at least four entries, because slots 0 to 3 are indexed directly even
/// in two-player games.
/// </summary>
public class GameMaster : MonoBehaviour {

	/// <summary>
	/// Per-player cameras, created in LetTheGamesBegin and parented to each player's cameraStand so
	/// they move with it. p3Cam and p4Cam stay unset when there are fewer players.
	/// </summary>
	public GameObject p1Cam;
	public GameObject p2Cam;
	public GameObject p3Cam;
	public GameObject p4Cam;

	/// <summary>
	/// 1 plays rounds: the last survivor scores, and three wins end the match. 2 plays to a time
	/// limit with respawns and scores one point per kill. Any other value runs neither rule set.
	/// </summary>
	public int gameMode;
	public Transform[] spawnPoints;
	public GameObject playerPreFab;
	/// <summary>
	/// Slots 0 to 3, where slot i holds the player whose Team number is i + 1. In two- and
	/// three-player games the unused slots hold copies of blank placed at (200, 200, 200).
	/// </summary>
	public GameObject[] player;
	/// <summary>
	/// True while that slot's player is down. PlayerDied sets it; it is cleared at round end in
	/// mode 1 or on respawn in mode 2.
	/// </summary>
	public bool[] deadplayers;
	public int playingPlayers;
	/// <summary>
	/// Mode 1 only: PlayerDied counts it down, and it is reset to playingPlayers at each round end.
	/// </summary>
	public int alivePlayerNumber;
	/// <summary>
	/// Round wins in mode 1, kills in mode 2.
	/// </summary>
	public int[] playerPoints;

	[Header("PreFabs")]
	public GameObject[] cameras2;
	public GameObject[] cameras4;
	public GameObject playerCanvasPreFab;
	public GameObject twopCanvasPrefab;
	public GameObject threepCanvasPrefab;
	/// <summary>
	/// Filler instantiated into unused player slots, so code that reads those slots, such as the
	/// transform lookups in GetClosesDistance, still finds an object.
	/// </summary>
	public GameObject blank;

	[Header("PlayerStartStuff")]
	public bool infanatePowerShots = false;
	public int powerShots;
	public float maxHealth;
	public bool infanateTripleShots = false;
	public int tripleShots = 0;
	public bool infanateSniperShots = false;
	public int sniperShots;
	public bool infanateRichoShots = false;
	public int richoShots;
	public int pillars;
	public bool infanatePillars = false;
	public int mines;
	public bool infanateMines = false;

	[Header("PlayerRespawmStuff")]
	public int RPowerShots;
	public bool RinfanateTripleShots = false;
	public int RtripleShots = 0;
	public bool RinfanateSniperShots = false;
	public int RsniperShots;
	public bool RinfanateRichoShots = false;
	public int RrichoShots;
	public int Rpillars;
	public bool RinfanatePillars = false;
	public int Rmines;
	public bool RinfanateMines = false;

	[Header("DeathMatch")]
	public float matchLenth;
	public float realMatchLength;
	public float RespawnTime;
	/// <summary>
	/// Absolute Time.time for each slot, after which a dead mode 2 player comes back.
	/// </summary>
	public float[] nextRespawn;

	[Header("LMS Rules")]
	public float timeTillStart;
	public float standeredTimeTillStart;
	public float nextMatch;
	public AudioClip getready;

	/// <summary>
	/// False while players are held with dead = true before a start. Mode 2 never sets it back to
	/// false once play begins.
	/// </summary>
	private bool hasStarted = false;

	private Text startingText;

	public GameObject screen;

	// Use this for initialization
	public void Awake () {
		// A Game_Rules object tagged "GR" takes over setup through StarttheGame. Without one, the
		// scene starts a two-player mode 1 game from the inspector values.
		GameObject rules = GameObject.FindWithTag ("GR");
		if (rules != null && rules.GetComponent<Game_Rules> () != null) {
			rules.GetComponent<Game_Rules> ().StarttheGame ();
		} else {
			LetTheGamesBegin (1, 2, maxHealth, matchLenth);
			realMatchLength = matchLenth + Time.time;
		}
	}

	public void LetTheGamesBegin(int Mode, int Players, float health, float time)
	{
		// time is a length in seconds and is turned into an absolute end time. health becomes
		// maxHealth for every later reset.
		matchLenth = time;
		realMatchLength = matchLenth + Time.time;

		maxHealth = health;
		gameMode = Mode;

		// Creates the shared scoreboard canvas. With more than two players it is first switched to
		// its four-player layout before SetUpGame.
		if (Players == 2) {
			screen = Instantiate (twopCanvasPrefab);
			screen.GetComponent<WinnerDisplay> ().SetUpGame (Players, GetComponent<GameMaster>(), Mode);
		} else if (Players > 2) {
			screen = Instantiate (threepCanvasPrefab);
			screen.GetComponent<WinnerDisplay> ().SetUp4Player (Players);
			screen.GetComponent<WinnerDisplay> ().SetUpGame (Players,GetComponent<GameMaster>() , Mode);
		}

		if (Players == 2) {
			// Every player goes through the same steps: spawn at its own point, get its 1-based
			// Team number, refresh team and colours, get a camera under cameraStand, then get a
			// HUD canvas rendered by that camera and bound to the player.
			player [0] = Instantiate (playerPreFab, spawnPoints [0].position, Quaternion.Euler (spawnPoints [0].eulerAngles));
			player [0].GetComponent<Team> ().player = 1;
			player [0].GetComponent<Team> ().UpdateTeam ();
			player [0].GetComponent<Player_Material_Selector> ().UpdateColors ();

			p1Cam = Instantiate (cameras2[0], player [0].GetComponent<Player> ().cameraStand.position, player [0].GetComponent<Player> ().cameraStand.rotation);
			// Parenting keeps the camera on the stand as the player moves and turns.
			p1Cam.transform.parent = player [0].GetComponent<Player> ().cameraStand;

			GameObject screen1 = Instantiate (playerCanvasPreFab, Vector3.zero, Quaternion.identity);
			screen1.GetComponent<Canvas> ().worldCamera = p1Cam.GetComponent<Camera> ();
			screen1.GetComponent<DisplayScript> ().ChoosePlayer (player [0]);

			player [1] = Instantiate (playerPreFab, spawnPoints [1].position, Quaternion.Euler (spawnPoints [1].eulerAngles));
			player [1].GetComponent<Team> ().player = 2;
			player [1].GetComponent<Team> ().UpdateTeam ();
			player [1].GetComponent<Player_Material_Selector> ().UpdateColors ();

			p2Cam = Instantiate (cameras2[1], player [1].GetComponent<Player> ().cameraStand.position, player [1].GetComponent<Player> ().cameraStand.rotation);
			p2Cam.transform.parent = player [1].GetComponent<Player> ().cameraStand;

			GameObject screen2 = Instantiate (playerCanvasPreFab, Vector3.zero, Quaternion.identity);
			screen2.GetComponent<Canvas> ().worldCamera = p2Cam.GetComponent<Camera> ();
			screen2.GetComponent<DisplayScript> ().ChoosePlayer (player [1]);

			// Unused slots get far-off blank objects, so later code that reads slots 2 and 3 finds
			// a transform.
			player [2] = Instantiate (blank, new Vector3 (200, 200, 200), Quaternion.identity);
			player [3] = Instantiate (blank, new Vector3 (200, 200, 200), Quaternion.identity);
		}

		if (Players == 3) {
			player [0] = Instantiate (playerPreFab, spawnPoints [0].position, Quaternion.Euler (spawnPoints [0].eulerAngles));
			player [0].GetComponent<Team> ().player = 1;
			player [0].GetComponent<Team> ().UpdateTeam ();
			player [0].GetComponent<Player_Material_Selector> ().UpdateColors ();

			// Three or more players use the cameras4 set, even when slot 3 is blank.
			p1Cam = Instantiate (cameras4[0], player [0].GetComponent<Player> ().cameraStand.position, player [0].GetComponent<Player> ().cameraStand.rotation);
			p1Cam.transform.parent = player [0].GetComponent<Player> ().cameraStand;

			GameObject screen1 = Instantiate (playerCanvasPreFab, Vector3.zero, Quaternion.identity);
			screen1.GetComponent<Canvas> ().worldCamera = p1Cam.GetComponent<Camera> ();
			screen1.GetComponent<DisplayScript> ().ChoosePlayer (player [0]);

			player [1] = Instantiate (playerPreFab, spawnPoints [1].position, Quaternion.Euler (spawnPoints [1].eulerAngles));
			player [1].GetComponent<Team> ().player = 2;
			player [1].GetComponent<Team> ().UpdateTeam ();
			player [1].GetComponent<Player_Material_Selector> ().UpdateColors ();

			p2Cam = Instantiate (cameras4[1], player [1].GetComponent<Player> ().cameraStand.position, player [1].GetComponent<Player> ().cameraStand.rotation);
			p2Cam.transform.parent = player [1].GetComponent<Player> ().cameraStand;

			GameObject screen2 = Instantiate (playerCanvasPreFab, Vector3.zero, Quaternion.identity);
			screen2.GetComponent<Canvas> ().worldCamera = p2Cam.GetComponent<Camera> ();
			screen2.GetComponent<DisplayScript> ().ChoosePlayer (player [1]);

			player [2] = Instantiate (playerPreFab, spawnPoints [2].position, Quaternion.Euler (spawnPoints [2].eulerAngles));
			player [2].GetComponent<Team> ().player = 3;
			player [2].GetComponent<Team> ().UpdateTeam ();
			player [2].GetComponent<Player_Material_Selector> ().UpdateColors ();

			p3Cam = Instantiate (cameras4[2], player [2].GetComponent<Player> ().cameraStand.position, player [2].GetComponent<Player> ().cameraStand.rotation);
			p3Cam.transform.parent = player [2].GetComponent<Player> ().cameraStand;

			GameObject screen3 = Instantiate (playerCanvasPreFab, Vector3.zero, Quaternion.identity);
			screen3.GetComponent<Canvas> ().worldCamera = p3Cam.GetComponent<Camera> ();
			screen3.GetComponent<DisplayScript> ().ChoosePlayer (player [2]);


			player [3] = Instantiate (blank, new Vector3 (200, 200, 200), Quaternion.identity);
		} 

		if (Players == 4) {
			player [0] = Instantiate (playerPreFab, spawnPoints[0].position, Quaternion.Euler (spawnPoints [0].eulerAngles));
			player [0].GetComponent<Team> ().player = 1;
			player [0].GetComponent<Team> ().UpdateTeam ();
			player [0].GetComponent<Player_Material_Selector> ().UpdateColors ();

			p1Cam = Instantiate (cameras4[0], player [0].GetComponent<Player> ().cameraStand.position, player [0].GetComponent<Player> ().cameraStand.rotation);
			p1Cam.transform.parent = player [0].GetComponent<Player> ().cameraStand;

			GameObject screen1 = Instantiate (playerCanvasPreFab, Vector3.zero, Quaternion.identity);
			screen1.GetComponent<Canvas> ().worldCamera = p1Cam.GetComponent<Camera> ();
			screen1.GetComponent<DisplayScript> ().ChoosePlayer (player [0]);

			player [1] = Instantiate (playerPreFab, spawnPoints [1].position, Quaternion.Euler (spawnPoints [1].eulerAngles));
			player [1].GetComponent<Team> ().player = 2;
			player [1].GetComponent<Team> ().UpdateTeam ();
			player [1].GetComponent<Player_Material_Selector> ().UpdateColors ();

			p2Cam = Instantiate (cameras4[1], player [1].GetComponent<Player> ().cameraStand.position, player [1].GetComponent<Player> ().cameraStand.rotation);
			p2Cam.transform.parent = player [1].GetComponent<Player> ().cameraStand;

			GameObject screen2 = Instantiate (playerCanvasPreFab, Vector3.zero, Quaternion.identity);
			screen2.GetComponent<Canvas> ().worldCamera = p2Cam.GetComponent<Camera> ();
			screen2.GetComponent<DisplayScript> ().ChoosePlayer (player [1]);

			player [2] = Instantiate (playerPreFab, spawnPoints [2].position, Quaternion.Euler (spawnPoints [2].eulerAngles));
			player [2].GetComponent<Team> ().player = 3;
			player [2].GetComponent<Team> ().UpdateTeam ();
			player [2].GetComponent<Player_Material_Selector> ().UpdateColors ();

			p3Cam = Instantiate (cameras4[2], player [2].GetComponent<Player> ().cameraStand.position, player [2].GetComponent<Player> ().cameraStand.rotation);
			p3Cam.transform.parent = player [2].GetComponent<Player> ().cameraStand;

			GameObject screen3 = Instantiate (playerCanvasPreFab, Vector3.zero, Quaternion.identity);
			screen3.GetComponent<Canvas> ().worldCamera = p3Cam.GetComponent<Camera> ();
			screen3.GetComponent<DisplayScript> ().ChoosePlayer (player [2]);


			player [3] = Instantiate (playerPreFab, spawnPoints [3].position,Quaternion.Euler (spawnPoints [3].eulerAngles) );
			player [3].GetComponent<Team> ().player = 4;
			player [3].GetComponent<Team> ().UpdateTeam ();
			player [3].GetComponent<Player_Material_Selector> ().UpdateColors ();

			p4Cam = Instantiate (cameras4[3], player [3].GetComponent<Player> ().cameraStand.position, player [3].GetComponent<Player> ().cameraStand.rotation);
			p4Cam.transform.parent = player [3].GetComponent<Player> ().cameraStand;

			GameObject screen4 = Instantiate (playerCanvasPreFab, Vector3.zero, Quaternion.identity);
			screen4.GetComponent<Canvas> ().worldCamera = p4Cam.GetComponent<Camera> ();
			screen4.GetComponent<DisplayScript> ().ChoosePlayer (player [3]);
		}


		// playingPlayers must be set before ResetAllPlayers runs, because that method reads it to
		// decide whether to reset slots 2 and 3.
		alivePlayerNumber = Players;
		playingPlayers = Players;
		ResetAllPlayers ();
		// Players are held as dead after setup. Update releases them once the start time is near.
		player [0].GetComponent<Player> ().dead = true;
		player [1].GetComponent<Player> ().dead = true;
		if (playingPlayers >= 3) {
			player [2].GetComponent<Player>().dead = true;
		}
		if (playingPlayers >= 4) {
			player [3].GetComponent<Player>().dead = true;
		}
	}

	void Update()
	{
		// Releases held players half a second before timeTillStart. Example: a round ends at 60 s
		// with standeredTimeTillStart 4, so timeTillStart becomes 64 and players can move again
		// once Time.time passes 63.5.
		if (Time.time > timeTillStart - 0.50f && hasStarted == false) {
			player [0].GetComponent<Player>().dead = false;
			player [1].GetComponent<Player>().dead = false;
			if (playingPlayers >= 3) {
				player [2].GetComponent<Player>().dead = false;
			}
			if (playingPlayers >= 4) {
				player [3].GetComponent<Player>().dead = false;
			}
			hasStarted = true;
		}



		if (gameMode == 1) {
			// A round ends when one player or none is left; surviving slots score a point, so a
			// double knock-out scores nobody. Blank slots are skipped through the player count or
			// the blank check.
			if (hasStarted == true && alivePlayerNumber <= 1) {

				if (deadplayers [0] == false && player[0] != blank){
					playerPoints [0]++;
				}
				if (deadplayers [1] == false && player[1] != blank){
					playerPoints [1]++;
				}
				if (deadplayers [2] == false && playingPlayers >= 3){
					playerPoints [2]++;
				}
				if (deadplayers [3] == false && playingPlayers >= 4){
					playerPoints [3]++;
				}
				// The new round starts with every playing slot alive, back at its own spawn point,
				// with the starting loadout and no bullets left over from the last round.
				alivePlayerNumber = playingPlayers;
				ResetPlayers ();
				deadplayers [0] = false;
				deadplayers [1] = false;
				deadplayers [2] = false;
				deadplayers [3] = false;
				GameObject[] remainingBullets = GameObject.FindGameObjectsWithTag ("Bullet");
				foreach (GameObject item in remainingBullets) {
					Destroy (item);
				}

				// Refreshes the scoreboard after the points change and before the win check may
				// load another scene.
				screen.GetComponent<WinnerDisplay> ().UpdateScreen ();

				// Three round wins end the match. The winner goes to the "GR" object when there is
				// one; the fallback start in Awake creates none.
				if (playerPoints [0] == 3) {
					if (GameObject.FindWithTag ("GR") != null) {
						GameObject.FindWithTag ("GR").GetComponent<Game_Rules> ().lastWinner = 1;
					}
					// LoadScene returns, so the rest of this block still runs this frame. If two
					// slots reach 3 together, the lastWinner value from the later check is the one
					// kept.
					SceneManager.LoadScene ("WinScreen");
				}
				if (playerPoints [1] == 3) {
					if (GameObject.FindWithTag ("GR") != null) {
						GameObject.FindWithTag ("GR").GetComponent<Game_Rules> ().lastWinner = 2;
					}
					SceneManager.LoadScene ("WinScreen");
				}
				if (playerPoints [2] == 3) {
					if (GameObject.FindWithTag ("GR") != null) {
						GameObject.FindWithTag ("GR").GetComponent<Game_Rules> ().lastWinner = 3;
					}
					SceneManager.LoadScene ("WinScreen");
				}
				if (playerPoints [3] == 3) {
					if (GameObject.FindWithTag ("GR") != null) {
						GameObject.FindWithTag ("GR").GetComponent<Game_Rules> ().lastWinner = 4;
					}
					SceneManager.LoadScene ("WinScreen");
				}
				// Everyone is held again until the next countdown.
				player [0].GetComponent<Player> ().dead = true;
				player [1].GetComponent<Player> ().dead = true;
				if (playingPlayers >= 3) {
					player [2].GetComponent<Player> ().dead = true;
				}
				if (playingPlayers >= 4) {
					player [3].GetComponent<Player> ().dead = true;
				}
				hasStarted = false;
				timeTillStart = Time.time + standeredTimeTillStart;

			}
		}

		// Mode 2 runs only once play has started. The end-time check comes before this frame's
		// respawns.
		if (gameMode == 2 && hasStarted == true) {
			if (Time.time > realMatchLength) {
				// Two passes pick the winner. The first finds the highest score, and the first
				// slot holding it becomes the 1-based winner. The second turns the result into 5
				// if any other slot equals that score. Example: points 2, 3, 3, 0 give maxPoint 3
				// and winner 2, then slot 2 matches, so the result is 5. All-zero scores also give
				// 5.
				int maxPoint = 0;
				int theWinner = 0;
				if (playerPoints [0] > maxPoint) {
					maxPoint = playerPoints [0];
					theWinner = 1;
				}
				if (playerPoints [1] > maxPoint) {
					maxPoint = playerPoints [1];
					theWinner = 2;
				}
				if (playerPoints [2] > maxPoint) {
					maxPoint = playerPoints [2];
					theWinner = 3;
				}
				if (playerPoints [3] > maxPoint) {
					maxPoint = playerPoints [3];
					theWinner = 4;
				}
				if (theWinner != 1 && playerPoints [0] == maxPoint) {
					theWinner = 5;
				}
				if (theWinner != 2 && playerPoints [1] == maxPoint) {
					theWinner = 5;
				}
				if (theWinner != 3 && playerPoints [2] == maxPoint) {
					theWinner = 5;
				}
				if (theWinner != 4 && playerPoints [3] == maxPoint) {
					theWinner = 5;
				}
				// Game_Rules receives a reference to the same points array, not a separate copy.
				GameObject.FindWithTag ("GR").GetComponent<Game_Rules>().playerPoints = playerPoints;
				GameObject.FindWithTag ("GR").GetComponent<Game_Rules>().lastWinner = theWinner;
				SceneManager.LoadScene ("WinScreen");
			}
			// Each slot revives on its own once its timer passes. First come the respawn loadout
			// and full health, then Revive, then a spawn point away from the others, and only then
			// is the dead flag cleared. Slots 2 and 3 run here once PlayerDied has flagged them.
			if (deadplayers [0] == true && nextRespawn [0] < Time.time) {
				ResetPlayersStuffD (player [0].GetComponent<Player> (), player [0].GetComponent<Health> ());
				ReviveThisPlayer (player [0].GetComponent<Health> ());
				DeathMatchRespawn (player [0], 0);
				deadplayers [0] = false;
			}
			if (deadplayers [1] == true && nextRespawn [1] < Time.time) {
				ResetPlayersStuffD (player [1].GetComponent<Player> (), player [1].GetComponent<Health> ());
				ReviveThisPlayer (player [1].GetComponent<Health> ());
				DeathMatchRespawn (player [1], 1);
				deadplayers [1] = false;
			}
			if (deadplayers [2] == true && nextRespawn [2] < Time.time) {
				ResetPlayersStuffD (player [2].GetComponent<Player> (), player [2].GetComponent<Health> ());
				ReviveThisPlayer (player [2].GetComponent<Health> ());
				DeathMatchRespawn (player [2], 2);
				deadplayers [2] = false;
			}
			if (deadplayers [3] == true && nextRespawn [3] < Time.time) {
				ResetPlayersStuffD (player [3].GetComponent<Player> (), player [3].GetComponent<Health> ());
				ReviveThisPlayer (player [3].GetComponent<Health> ());
				DeathMatchRespawn (player [3], 3);
				deadplayers [3] = false;
			}
		}


	}
	/// <summary>
	/// Picks the spawn point whose nearest other player is farthest away; skippedPlayer is the
	/// respawning player's index, left out of the distance check. With no point better than 0,
	/// index 0 is used.
	/// </summary>
	public void DeathMatchRespawn(GameObject pl, int skippedPlayer)
	{
		int i = 0;
		int bestSpawn = 0;
		float bestDistance = 0f;
		// Needs at least four spawn points. A spawn point replaces the current best only when it
		// is strictly farther, so ties keep the earlier index. Example: nearest-player distances
		// of 5, 12, 8 and 12 pick index 1.
		for (i = 0; i < 4; i++) {
			Debug.Log (i.ToString ());
				if (bestDistance < Mathf.Abs(GetClosesDistance (spawnPoints [i],skippedPlayer))) {
					
					bestDistance = GetClosesDistance (spawnPoints [i],skippedPlayer);
					bestSpawn = i;
			}
		}
		// Only the position and rotation change here. Health, loadout and revival are handled by
		// the caller in Update.
		pl.transform.position = spawnPoints [bestSpawn].position;
		pl.transform.rotation = spawnPoints [bestSpawn].rotation;
}
	/// <summary>
	/// Returns the distance from startingpoint to the nearest player other than index
	/// skippedPlayer; blank slots also count, from their far-off spot.
	/// </summary>
	public float GetClosesDistance(Transform startingpoint, int skippedPlayer)
	{
		// A very large starting value, so any real distance replaces it. Each of the three slots
		// that are not skipped then lowers it if that player is closer. Players still waiting to
		// respawn count from where they are.
		float closesPoint = 1000000000000;
		// Each block skips only the slot passed as skippedPlayer, so the respawning player's own
		// position never affects where it is sent.
		if (skippedPlayer != 0)
		{
			Vector3 playerPosition = player [0].transform.position;
			Debug.Log ((playerPosition).ToString ());
			if (Vector3.Distance (startingpoint.position, playerPosition)  < closesPoint) {
				closesPoint = Vector3.Distance (startingpoint.position, playerPosition);
			}
			Debug.Log ("player1;  " + closesPoint.ToString ());
		}
		if (skippedPlayer != 1)
		{
			Vector3 playerPosition = player [1].transform.position;
			Debug.Log ((playerPosition).ToString ());
			if (Vector3.Distance (startingpoint.position, playerPosition) < closesPoint) {
				closesPoint = Vector3.Distance (startingpoint.position, playerPosition);
			}
			Debug.Log ("player2;  " + closesPoint.ToString ());
		}
		if (skippedPlayer != 2)
		{
			Vector3 playerPosition = player [2].transform.position;
			Debug.Log ((playerPosition).ToString ());
			if (Vector3.Distance (startingpoint.position, playerPosition) < closesPoint) {
				closesPoint = Vector3.Distance (startingpoint.position, playerPosition);
			}
			Debug.Log ("player3;  " + closesPoint.ToString ());
		}
		if (skippedPlayer != 3)
		{
			Vector3 playerPosition = player [3].transform.position;
			Debug.Log ((playerPosition).ToString ());
			if(Vector3.Distance (startingpoint.position, playerPosition ) < closesPoint) {
				closesPoint = Vector3.Distance (startingpoint.position, playerPosition);
			}
			Debug.Log ("player4;  " + closesPoint.ToString ());
		}
		return closesPoint;
	}

	public void ReviveThisPlayer(Health ht)
	{
		ht.Revive ();
	}
	/// <summary>
	/// Restores the starting loadout and full health and revives slots 0 and 1 always, and slots 2
	/// and 3 only when playingPlayers reaches 3 or 4, so blank slots are never touched.
	/// </summary>
	public void ResetAllPlayers()
	{
		ResetPlayersStuff (player[0].GetComponent<Player>(), player[0].GetComponent<Health>());
		ResetPlayersStuff (player[1].GetComponent<Player>(), player[1].GetComponent<Health>());
		ReviveThisPlayer (player[0].GetComponent<Health>());
		ReviveThisPlayer (player[1].GetComponent<Health>());
		if (playingPlayers >= 3) {
			ReviveThisPlayer (player [2].GetComponent<Health>());
			ResetPlayersStuff (player[2].GetComponent<Player>(), player[2].GetComponent<Health>());
		}
		if (playingPlayers >= 4) {
			ReviveThisPlayer (player [3].GetComponent<Health> ());
			ResetPlayersStuff (player[3].GetComponent<Player>(), player[3].GetComponent<Health>());
		}
	}
	/// <summary>
	/// Starting loadout: health and maxHealth both become the match maxHealth, and every ammo count
	/// and infanate flag is copied from this component.
	/// </summary>
	public void ResetPlayersStuff(Player pl, Health ht)
	{
		pl.infanatePowerShots = infanatePowerShots;
		pl.powerShots = powerShots;
		ht.health = maxHealth;
		ht.maxHealth = maxHealth;
		pl.infanateTripleShots = infanateTripleShots;
		pl.tripleShots = tripleShots;
		pl.infanateSniperShots = infanateSniperShots;
		pl.sniperShots = sniperShots;
		pl.infanateRichoShots = infanateRichoShots;
		pl.richoShots = richoShots;
		pl.infanatePillars = infanatePillars;
		pl.pillars = pillars;
		pl.infanateMines = infanateMines;
		pl.mines = mines;
	}
	/// <summary>
	/// Respawn loadout: the same shape as ResetPlayersStuff but using the R fields. Health still
	/// uses the starting maxHealth.
	/// </summary>
	public void ResetPlayersStuffD(Player pl, Health ht)
	{
		ht.health = maxHealth;
		ht.maxHealth = maxHealth;
		pl.infanateTripleShots = RinfanateTripleShots;
		pl.tripleShots = RtripleShots;
		pl.infanateSniperShots = RinfanateSniperShots;
		pl.sniperShots = RsniperShots;
		pl.infanateRichoShots = RinfanateRichoShots;
		pl.richoShots = RrichoShots;
		pl.infanatePillars = RinfanatePillars;
		pl.pillars = Rpillars;
		pl.infanateMines = RinfanateMines;
		pl.mines = Rmines;
		pl.powerShots = RPowerShots;

	}

	/// <summary>
	/// Puts each playing slot back on the spawn point with its own index, then restores the loadout
	/// and revives through ResetAllPlayers. Slot 2 is moved under both the three-player and
	/// four-player checks, so it moves once whichever applies.
	/// </summary>
	public void ResetPlayers()
	{
		player [0].transform.position = spawnPoints [0].position;
		player [1].transform.position = spawnPoints [1].position;
		player [0].transform.rotation = spawnPoints [0].rotation;
		player [1].transform.rotation = spawnPoints [1].rotation;
		if (playingPlayers == 3) {
			player [2].transform.position = spawnPoints [2].position;
			player [2].transform.rotation = spawnPoints [2].rotation;
		}
		if (playingPlayers == 4) {
			player [2].transform.position = spawnPoints [2].position;
			player [2].transform.rotation = spawnPoints [2].rotation;
			player [3].transform.position = spawnPoints [3].position;
			player [3].transform.rotation = spawnPoints [3].rotation;
		}
		ResetAllPlayers ();
	}

	/// <summary>
	/// playerDied and killer are 1-based player numbers. In mode 1 each call marks the slot and
	/// lowers alivePlayerNumber, so a repeated report for the same player counts twice.
	/// </summary>
	public void PlayerDied(int playerDied, int killer)
	{
		if (gameMode == 1) {
			deadplayers [playerDied-1] = true;
			alivePlayerNumber--;
		}
		if (gameMode == 2) {
			deadplayers [playerDied - 1] = true;
			// Example: player 3 killed by player 1 at 40 s with RespawnTime 3 sets deadplayers[2],
			// sets nextRespawn[2] to 43 and adds a point to playerPoints[0]. A killer value of 5
			// adds no point.
			nextRespawn[playerDied - 1] = Time.time + RespawnTime;
			if (killer != 5) {
				playerPoints [killer - 1]++;
			}
			screen.GetComponent<WinnerDisplay> ().UpdateScreen ();
		}
	}

}
