/*
 * Checks the lobby's doors. Each test loads the scene, places the player with Play.Put and presses
 * up, then reads the player position, the overlay colour or the loaded scene name. Progress is
 * written through PlayerPrefs or LevelManager before the lobby loads again, so the doors see it
 * when they are set up.
 */
using UnityEngine;
using Xunit;

public class DoorTests {
	static void Lobby() {
		Play.Start("Lobby");
		Play.Run("250");
	}

	[Fact]
	public void DoorMovesThePlayersToItsTargetAfterTheFade() {
		Lobby();
		Play.Put(-6f, 0f);
		Assert.Contains("\"Enter\"", Play.Run("1"));
		Play.Run("5 up");
		Assert.Equal("run", PlayerManager.createdPlayers[0].GetComponent<Animation>().playing);
		Assert.False(PlayerManager.createdPlayers[0].GetComponent<PlayerControlTwo>().enabled);
		// The player is moved by 60 frames, the overlay is opaque black by 120, and control and a
		// clear overlay return by 180.
		Play.Run("60");
		Assert.Equal(-30f, Play.Player().x);
		Play.Run("60");
		Assert.Equal(new Color(0f, 0f, 0f, 1f), PlayerAnimations.GetScreenOverlayColor());
		Play.Run("60");
		Assert.True(PlayerManager.createdPlayers[0].GetComponent<PlayerControlTwo>().enabled);
		Assert.Equal(Color.clear, PlayerAnimations.GetScreenOverlayColor());
	}

	[Fact]
	public void SecretDoorShowsNoTooltipAndWorldOneDoorPlacesTheDiamondOnlyBeforeAnyLevel() {
		Lobby();
		Assert.Equal(new Vector3(-18f, 3.5f, 0f), Play.Find("Diamond").transform.position);
		Play.Put(-34f, 0f);
		Assert.DoesNotContain("\"Enter\"", Play.Run("1"));
		Play.Run("5 up");
		Play.Run("150");
		Assert.Equal(-10f, Play.Player().x);
		// Marking the first level finished and saving means the reloaded lobby no longer places
		// the Diamond.
		LevelManager.LevelFinished("ForestEntrance", false);
		LevelManager.Save();
		Play.Go("Lobby");
		Assert.Null(Play.Find("Diamond"));
	}

	[Fact]
	public void LevelDoorShowsEnterOrLockedAndProgressAndEntersOnlyWhenOpen() {
		Play.Start("Splash");
		// Set before the lobby loads, so the door at 6 reads the stored value 2 and draws the
		// crystal and lantern icons.
		PlayerPrefs.SetInt("ForestEntrance", 2);
		Engine.LoadScene("Lobby");
		Play.Run("250");
		Play.Put(6f, 0f);
		string open = Play.Run("1");
		Assert.Contains("[crystal]", open);
		Assert.Contains("[lanternObtained]", open);
		Play.Put(14f, 0f);
		string locked = Play.Run("1");
		Assert.Contains("\"Locked\"", locked);
		Assert.DoesNotContain("[crystal]", locked);
		Play.Run("5 up");
		// The locked door at 14 must leave the scene unchanged even after 300 frames.
		Play.Run("300");
		Assert.Equal("Lobby", Application.loadedLevelName);
		Play.Put(10f, 0f);
		Assert.Contains("\"Enter\"", Play.Run("5 up"));
		Play.Run("260");
		Assert.Equal("WhiteOakTrees", Application.loadedLevelName);
		// Entering stores the door's x of 10, which the lobby spawn reads back later.
		Assert.Equal(10f, PlayerPrefs.GetFloat("LobbySpawnX"));
	}

	[Fact]
	public void BonusDoorOpensWithLanternsAndLetsInOnlyOnceBought() {
		Lobby();
		Play.Put(50f, 0f);
		string locked = Play.Run("1");
		Assert.Contains("\" × 3\"", locked);
		Assert.NotNull(Play.Find("Lock(Clone)"));
		foreach (string level in new[] { "ForestEntrance", "WhiteOakTrees", "MoonlightForest" })
			LevelManager.LevelFinished(level, true);
		Play.Go("Lobby");
		Play.Run("250");
		Play.Put(50f, 0f);
		Assert.Contains("\"Enter\"", Play.Run("1"));
		Play.Run("5 up");
		Play.Run("300");
		Assert.Equal("Lobby", Application.loadedLevelName);
		// Before the purchase, the open bonus door still leaves the lobby loaded; once the flag is
		// set, the same press gets through.
		MainMneu.purchasedGame = true;
		Play.Run("5 up");
		Play.Run("260");
		Assert.Equal(Scenes.bonusLevel, Application.loadedLevelName);
	}
}
