using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Player manager that handles player spawn, death and creation
/// </summary>
public class PlayerManager : MonoBehaviour {
	public static PlayerManager instance;
	
	//	The player object, instantiated into each level
	public Object playerObject;
	
	//	Materials to clothe the players with
	public List<Material> playerMaterials = new List<Material>();
	
	//	Indicates whether the player is in the lobby
	public static bool inLobby = false;

	//	Index of the last loaded level and number of living players
	private static int lastLevelIndex;
	private static int alivePlayers;

	//	Number of players and multiplayer flag
	public static int players = 1;
	public static bool multiplayer = false;
	public static List<GameObject> createdPlayers = new List<GameObject>();
	public static List<GameObject> CreatedPlayers {
		get {
			return createdPlayers;
		}
	}
	//	Health and score for each player
	public static List<int> playerHealth = new List<int>();
	public static List<int> playerScores = new List<int>();
	public static List<int> totalPlayerScores = new List<int>();
	
	//	Level name of the lobby
	public static string lobbyName = "Lobby";
	
	//	Coordinates to spawn players
	public static Vector3 spawnPoint = Vector3.zero;
	public static Vector3 lobbySpawnPoint = Vector3.zero;
	
	//	Status flags for game over
	public static bool allDead = false;
	public static bool victory = false;
	
	//	Indicates whether the fading coroutine is running
	public static bool fading = false;

	//	Status flags for lantern collection in current level
	public static bool lantern = false;
	public static int keys = 0;
	
	/// <summary>
	/// Spawn player set player materials initializes other managers
	/// </summary>
	private void Start () {
		// Lobby status comes from the loaded scene name and must be set before Spawn reads it.
		if (Application.loadedLevelName.Equals(lobbyName)) {
			inLobby = true;
		} else {
			inLobby = false;
		}
		
		Application.targetFrameRate = 60;
		
		Spawn();
		instance = this;
		
		//	Create players
		players = 1;
		// Players is set to 1 just above, so multiplayer is always false here.
		if (players > 1) {
			multiplayer = true;
		} else {
			multiplayer = false;
		}
		for (int i = 0; i < players; i++) {
			//	Create player
			createdPlayers.Add(Instantiate(playerObject, transform.position + (i * 2) * Vector3.right, Quaternion.identity) as GameObject);
			playerHealth.Add(2);
			totalPlayerScores.Add (0);
			playerScores.Add(0);
			
			//	Adapt controls for the number of the player
            var playerControlTwo = createdPlayers[createdPlayers.Count - 1].GetComponentInChildren<PlayerControlTwo>();
            if (playerControlTwo != null)
            {
                playerControlTwo.Init(createdPlayers.Count - 1);
                playerControlTwo.playerSpeed = 9f;
                playerControlTwo.runSpeed = 12f;
                playerControlTwo.jumpSpeed = 23.5f;
            }
            else
            {
                var playerControlCircle = createdPlayers[createdPlayers.Count - 1].GetComponentInChildren<PlayerControlCircle>();
                if (playerControlCircle != null)
                {
                    playerControlCircle.Init(createdPlayers.Count - 1);
                    playerControlCircle.walkSpeed = 7.5f;
                    playerControlCircle.runSpeed = 10.5f;
                    playerControlCircle.jumpSpeed = 23.5f;
                }
            }
            
			var playerHit = createdPlayers[createdPlayers.Count - 1].GetComponentInChildren<PlayerHit>();
			playerHit.Init(createdPlayers.Count - 1);
			
			//	Clothe player
			if (playerMaterials.Count != 0 && playerMaterials[createdPlayers.Count - 1] != null) {
				var renderer = createdPlayers[createdPlayers.Count - 1].GetComponentInChildren<Renderer>();
				renderer.material = playerMaterials[createdPlayers.Count - 1];
			}
		}
	}
	
	/// <summary>
	/// Sets the spawn position for the lobby or the reloaded level
	/// </summary>
	private void Spawn () {
		if (inLobby) {
			if (lobbySpawnPoint != Vector3.zero) {
				transform.position = lobbySpawnPoint;
			}
		} else {
			// A saved checkpoint is reused only when the same level is reloaded, for example after
			// a death.
			if (Application.loadedLevel == lastLevelIndex && spawnPoint != Vector3.zero) {
				transform.position = spawnPoint;
			}
		}
		
		// The lantern belongs to the current level, so only a reload of the same level keeps it.
		if (Application.loadedLevel != lastLevelIndex) {
			lantern = false;
		}
		
		// Recorded after the check so the next Start can tell a reload from a new level.
		lastLevelIndex = Application.loadedLevel;
	}
	
	/// <summary>
	/// Updates the alive players.
	/// </summary>
	public static void UpdateAlivePlayers () {
		alivePlayers = 0;
		if (createdPlayers != null) {
			for (int i = 0; i < playerHealth.Count; i++) {
				if (playerHealth[i] > 0) {
					alivePlayers++;
				}
			}
			
			// Failure is not triggered once victory is set, so dying during the victory fade does
			// not restart the level.
			if (alivePlayers < 1 && !victory) {
				allDead = true;
				AllDied();
			}
		}
	}
	
	public static void GotoPosition (Vector3 pos) {
		// Moves the spawn origin, as Spawn does; the players stay where they are.
		if (instance != null) {
			instance.transform.position = pos;
		}
	}
	
	/// <summary>
	/// Handler for level completion
	/// </summary>
	public static void OnLevelComplete () {
		victory = true;
        instance.StartCoroutine(Fade(lobbyName));
	}
	
	/// <summary>
	/// Handler for failure
	/// </summary>
	public static void AllDied () {
        instance.StartCoroutine(Fade(Application.loadedLevelName));
	}
	
	/// <summary>
	/// Fading routine that wraps level transition
	/// </summary>
	/// <returns>Wrapped level transition</returns>
	/// <param name="levelName">Level name.</param>
	public static IEnumerator Fade (string levelName) {
		// A second call while a fade is running ends at once, so victory and death cannot load two
		// scenes.
		if (fading) {
			yield break;
		}
		
		fading = true;
		PlayerAnimations.StartFade(new Color(0f, 0f, 0f, 1.0f), 0.5f);
		
		// Waits about two seconds of smoothed frame time for the fade to black to cover the
		// screen.
		for (float i = 0f; i < 2f; i += Time.smoothDeltaTime) {
			yield return null;
		}
		
		createdPlayers.Clear();
		playerHealth.Clear();
		// A death returns each score to the total banked at the last checkpoint; any other fade banks
		// the scores as the new totals. Each is a copy, so the two lists stay apart.
		if (allDead) {
			playerScores = new List<int>(totalPlayerScores);
		} else {
			totalPlayerScores = new List<int>(playerScores);
		}
		allDead = false;
		
		// Victory waits two more seconds, then records completion and saves before loading the
		// next scene.
		if (victory) {
			for (float i = 0f; i < 2f; i += Time.smoothDeltaTime) {
				yield return null;
			}
			
			LevelManager.LevelFinished(Application.loadedLevelName, lantern);
			LevelManager.Save();
			
			if (!MainMneu.purchasedGame) {
				Ads.Show();
			}
			
			lantern = false;
			victory = false;
		}
		
		// The flag is cleared before LoadLevel so the next scene can start its own fade.
		fading = false;
		
		Application.LoadLevel(levelName);
	}
}
