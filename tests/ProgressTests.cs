/*
 * Checks how game progress is written to PlayerPrefs and read back. One test runs the program
 * twice in the same folder so that the second run depends on the saved file. The others save
 * directly, then use the cheat and new-game paths. Each test starts from the game's first static
 * state, and tests in the assembly run one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests {
	/// <summary>Runs the program as a user would, with typed input, in a folder of its own.</summary>
	static string Program(string folder, string scene, string input) {
		// Unlike Play.Start, this leaves PlayerPrefs alone, so the program's own loading decides
		// what progress it sees.
		Play.Fresh();
		string before = Directory.GetCurrentDirectory();
		TextReader stdin = Console.In;
		TextWriter stdout = Console.Out;
		StringWriter output = new StringWriter();
		// The finally block restores the console streams and working directory even if Main
		// throws, so later tests get normal I/O.
		try {
			Directory.SetCurrentDirectory(folder);
			Console.SetIn(new StringReader(input));
			Console.SetOut(output);
			global::Program.Main(new[] { scene });
		} finally {
			Console.SetIn(stdin);
			Console.SetOut(stdout);
			Directory.SetCurrentDirectory(before);
		}
		return output.ToString();
	}

	[Fact]
	public void SecondRunFindsTheProgressScoreAndSpawnTheFirstSaved() {
		string folder = Directory.CreateTempSubdirectory().FullName;
		Program(folder, "Lobby", "40\n45 right\n5 up\n260\n60\n190 right\n60 right jump\n60 right\n400\n");
		Assert.Equal("Lobby", Application.loadedLevelName);
		// Carriage returns are removed so the check also holds for a file written with Windows
		// line endings.
		Assert.Contains("ForestEntrance\tint\t2", File.ReadAllText(Path.Combine(folder, "playerprefs.txt")).Replace("\r", ""));
		// Clearing prefs in memory means the second run's results must come from what it reads
		// back in the folder.
		PlayerPrefs.DeleteAll();

		string screen = Program(folder, "Lobby", "30\n");
		Assert.True(LevelManager.levelsFinished[0]);
		Assert.Equal(1, LevelManager.finishedLevels);
		Assert.True(LevelManager.GetLevelFinished("WhiteOakTrees"));
		Assert.False(LevelManager.GetLevelFinished("MoonlightForest"));
		Assert.True(Play.Player() == new Vector3(6f, 0f, 0f));
		Assert.Null(Play.Find("Diamond"));
		Assert.Contains("health 2 score 36", screen);
	}

	[Fact]
	public void SaveEncodesProgressAndLanternAndSumsTheScores() {
		Play.Start("Lobby");
		PlayerPrefs.SetInt("WhiteOakTrees", 2);
		// These prefs are written after Play.Start cleared them, and the reload below makes the
		// lobby read them.
		PlayerPrefs.SetInt("Score", 40);
		PlayerPrefs.SetFloat("LobbySpawnX", 14f);
		Engine.LoadScene("Lobby");
		Play.Run("2");
		Assert.Equal(2, LevelManager.GetLevelProgress("WhiteOakTrees"));
		Assert.Equal(0, LevelManager.GetLevelProgress("ForestEntrance"));
		Assert.Equal(0, LevelManager.GetLevelProgress("NoSuchLevel"));
		Assert.True(LevelManager.GetLevelFinished("NoSuchLevel"));
		Assert.True(LevelManager.GetLevelFinished("MoonlightForest"));
		Assert.Equal(1, LevelManager.lanternsObtained);
		Assert.Equal(14f, Play.Player().x);
		LevelManager.LevelFinished("ForestEntrance", false);
		LevelManager.LevelFinished("WhiteOakTrees", false);
		// The extra 5 makes the saved Score differ from the loaded 40 unless Save sums the current
		// scores.
		PlayerManager.playerScores[0] += 5;
		LevelManager.Save();
		Assert.Equal(1, PlayerPrefs.GetInt("ForestEntrance"));
		Assert.Equal(2, PlayerPrefs.GetInt("WhiteOakTrees"));
		int sum = 0;
		PlayerManager.playerScores.ForEach(s => sum += s);
		Assert.Equal(sum, PlayerPrefs.GetInt("Score"));
	}

	[Fact]
	public void CheatGameCompletesEverythingAndNewGameResetsIt() {
		Play.Start("Lobby");
		Play.Run("2");
		LevelManager.CheatGame();
		Assert.True(LevelManager.cheated);
		Assert.True(LevelManager.levelsFinished.TrueForAll(f => f));
		Assert.Equal(1, PlayerPrefs.GetInt("DarkRoots"));
		Engine.LoadScene("Lobby");
		Play.Run("2");
		Assert.Null(Play.Find("Lock(Clone)"));
		// Non-default spawn and score values make NewGame's reset to zero visible.
		PlayerManager.lobbySpawnPoint = new Vector3(3f, 0f, 0f);
		PlayerPrefs.SetInt("Score", 9);
		LevelManager.NewGame();
		Assert.False(LevelManager.cheated);
		Assert.True(LevelManager.levelsFinished.TrueForAll(f => !f));
		Assert.Equal(0, PlayerPrefs.GetInt("DarkRoots"));
		Assert.Equal(0, PlayerPrefs.GetInt("Score"));
		Assert.Equal(Vector3.zero, PlayerManager.lobbySpawnPoint);
	}
}
