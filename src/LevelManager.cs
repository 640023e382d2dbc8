using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handles SceneEntrances and save data.
/// </summary>
public class LevelManager : MonoBehaviour {
	//	Name of each level scene
	public static List<string> levelNames = new List<string>();
	
    public List<string> publicLevelNames = new List<string>() {
        "ForestEntrance",
        "WhiteOakTrees",
        "MoonlightForest",
        "TroublingTrees",
		"LivngLibrary",
		"AcidRain",
		"LostLake",
		"ShadowForest",
		"DeepDownDark",
		"DarkRoots"
    };

	//	Completion and lantern status for each level scene
	public static List<bool> levelsFinished = new List<bool>();
	public static List<bool> levelgotLantern = new List<bool>();
	
	public static int finishedLevels = 0;
	public static int lanternsObtained = 0;
	
	public static bool cheated = false;
	
	/// <summary>
	/// Initialize level and player progress
	/// </summary>
	private void Start () {
		// Skips loading when the static list already refers to this component's list.
		if (levelNames == publicLevelNames) {
			return;
		}
		
		PlayerManager.lobbySpawnPoint = new Vector3 (PlayerPrefs.GetFloat("LobbySpawnX"), PlayerPrefs.GetFloat("LobbySpawnY"), PlayerPrefs.GetFloat("LobbySpawnZ"));
		// The saved score is appended to the score list.
		PlayerManager.playerScores.Add (PlayerPrefs.GetInt ("Score"));
		
		levelNames = publicLevelNames;
		
		// Save data is decoded only when the status lists do not yet match the level count, so a
		// reload does not append a second time.
		if (levelsFinished.Count != levelNames.Count) {
			foreach (string n in levelNames) {
				// The saved value counts up: 0 is not finished, 1 finished, 2 finished with
				// lantern.
				var progress = PlayerPrefs.GetInt(n);
				if (progress > 0) {
					levelsFinished.Add (true);
					progress--;
				} else {
					levelsFinished.Add (false);
				}
					
				if (progress >= 1) {
					levelgotLantern.Add (true);
					progress--;
				} else {
					levelgotLantern.Add (false);
				}
			}
		}
		
		finishedLevels = 0;
		foreach (bool level in levelsFinished) {
			if (level) {
				finishedLevels++;
			}
		}
		
		lanternsObtained = 0;
		foreach (bool lantern in levelgotLantern) {
			if (lantern) {
				lanternsObtained++;
			}
		}
	}
	
	/// <summary>
	/// Resets all save game data
	/// </summary>
	public static void NewGame () {
		var index = 0;
		
		cheated = false;
		
		foreach (string n in levelNames) {
			PlayerPrefs.SetInt(n, 0);
			// IndexOf finds the first match, so level names have to be unique for each entry to be
			// reset.
			index = levelNames.IndexOf(n);
			levelsFinished[index] = false;
			levelgotLantern[index] = false;
		}
		
		PlayerPrefs.SetFloat ("LobbySpawnX", 0f);
		PlayerPrefs.SetFloat ("LobbySpawnY", 0f);
		PlayerPrefs.SetFloat ("LobbySpawnZ", 0f);
		PlayerManager.lobbySpawnPoint = Vector3.zero;
		PlayerPrefs.SetInt ("Score", 0);
	}
	
	/// <summary>
	/// Sets all save game data as complete
	/// </summary>
	public static void CheatGame () {
		var index = 0;
		
		cheated = true;
		
		foreach (string n in levelNames) {
			// Stored as 1, so every level loads as finished without a lantern.
			PlayerPrefs.SetInt(n, 1);
			index = levelNames.IndexOf(n);
			levelsFinished[index] = true;
			levelgotLantern[index] = false;
		}
	}
	
	/// <summary>
	/// capsulates data and saves it
	/// </summary>
	public static void Save () {
		foreach (string n in levelNames) {
			var index = levelNames.IndexOf(n);
			int progress = 0;
			if (levelsFinished[index]) {
				progress++;
			}
			if (levelgotLantern[index]) {
				progress++;
			}
			// Stored value is 0, 1 or 2 in the same encoding that Start decodes.
			PlayerPrefs.SetInt(n, progress);
		}
		
		var score = 0;
		// Scores of all players are summed into one saved total.
		foreach (int k in PlayerManager.playerScores)
		{
			score += k;
		}
		
		PlayerPrefs.SetInt ("Score", score);
	}
	
	/// <summary>
	/// Gets the level unlock status
	/// </summary>
	/// <returns>true for the first or an unknown level, otherwise whether the previous level was finished</returns>
	/// <param name="levelName">Level name.</param>
	public static bool GetLevelFinished (string levelName) {
		int index = levelNames.FindIndex(s => s == levelName);
		// Index 0 (the first level) and -1 (an unknown name) both count as unlocked.
		if (index < 1) {
			return true;
		}
		
		// Without a purchase, levels after the tenth entry stay locked.
		if (!MainMneu.purchasedGame && index > 9) {
			return false;
		}
		
		return levelsFinished[index - 1];
	}
	
	/// <summary>
	/// Gets the level progress.
	/// </summary>
	/// <returns>2 if level was completed with lantern. 1 if level was completed. 0 if level is marked incomplete.</returns>
	/// <param name="levelName">Level name.</param>
	public static int GetLevelProgress (string levelName) {
		int index = levelNames.FindIndex(s => s == levelName);
		if (index < 0) {
			return 0;
		}
		
		if (levelsFinished[index]) {
			if (levelgotLantern[index]) {
				return 2;
			}
			
			return 1;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Sets the level to finished
	/// </summary>
	/// <param name="levelName">Level name.</param>
	/// <param name="lantern">True if lantern was obtained</param>
	public static void LevelFinished (string levelName, bool lantern) {
		int index = levelNames.FindIndex(s => s == levelName);
		if (index < 0) {
			return;
		}
		
		levelsFinished[index] = true;
		// A lantern flag already set is never cleared here.
		if (lantern) {
			levelgotLantern[index] = true;
		}
	}
}
