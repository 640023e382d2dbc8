/*
 * Covers a level from spawn to finish: where the player appears, what the HUD draws, pickups,
 * damage, death with reload, the die zone and the crystal. Tests read static PlayerManager fields
 * such as playerHealth, playerScores, lantern and spawnPoint, and search the string Play.Run or
 * Play.Go returns for HUD items. Values written to PlayerPrefs while on Splash are in place before
 * the next scene loads.
 */
using UnityEngine;
using Xunit;

public class LevelTests {
	[Fact]
	public void PlayerSpawnsAtStartCheckpointOrLobbySpawnAndTheHudShowsItsState() {
		Play.Start("Splash");
		PlayerPrefs.SetFloat("LobbySpawnX", 18f);
		PlayerPrefs.SetFloat("LobbySpawnY", 1.5f);
		PlayerPrefs.SetInt("Score", 7);
		Engine.LoadScene("Lobby");
		string lobby = Play.Run("60");
		// The stored x of 18 is used, but the stored y of 1.5 is not; the player is expected at y
		// 0.
		Assert.True(Play.Player() == new Vector3(18f, 0f, 0f));
		Assert.Contains("[coin]", lobby);
		Assert.DoesNotContain("[heartFull]", lobby);

		string level = Play.Go("ForestEntrance");
		Assert.True(Play.Player() == Vector3.zero);
		Assert.Contains("[heartFull]", level);
		Assert.Contains("[lanternNone]", level);
		Assert.Contains("\" × 7\"", level);
		Play.Put(16f, 0f);
		Play.Run("2");
		// Touching the checkpoint at x 16 moves the PlayerManager object there, raised to y 1.5.
		Assert.Equal(new Vector3(16f, 1.5f, 0f), Play.Find("PlayerManager").transform.position);
		Play.Put(30.5f, 0f);
		Play.Run("300");
		// After the die zone at 30.5 and 300 frames, the player is back at the checkpoint's x of
		// 16, not at 0.
		Assert.Equal(16f, Play.Player().x);
		// Adding two more health entries and setting index 2's score to 3 makes the HUD draw that
		// score.
		PlayerManager.playerHealth.AddRange(new[] { 2, 2 });
		PlayerManager.playerScores[2] = 3;
		Assert.Contains("\" × 3\"", Play.Run("1"));
	}

	[Fact]
	public void PickupsScoreAndAreTakenOnce() {
		Play.Start("ForestEntrance");
		Play.Run("1");
		string screen = Play.Run("110 right");
		// Running right for 110 frames collects the row of pickups; their sounds appear in this
		// order and the score totals 36.
		Assert.Contains("sounds coin, diamond, ruby, lantern, key", screen);
		Assert.Equal(36, PlayerManager.playerScores[0]);
		Assert.True(PlayerManager.lantern);
		Assert.Equal(1, PlayerManager.keys);
		Assert.Null(Play.Find("Coin"));
		Assert.NotNull(Play.Find("Flare(Clone)"));
		Play.Put(22f, 0f);
		Play.Run("2");
		Assert.Equal(2, PlayerManager.playerHealth[0]);
		Assert.Null(Play.Find("Heart"));
		// Reloading the level restores the heart, so it heals from 1 to 2 again.
		Play.Go("ForestEntrance");
		PlayerManager.playerHealth[0] = 1;
		Play.Put(22f, 0f);
		Play.Run("2");
		Assert.Equal(2, PlayerManager.playerHealth[0]);
		Play.Put(16f, 0f);
		Play.Run("2");
		Assert.Equal(new Vector3(16f, 1.5f, 0f), PlayerManager.spawnPoint);
		// After the checkpoint, the running scores and the totals hold equal values.
		Assert.Equal(PlayerManager.playerScores, PlayerManager.totalPlayerScores);
		Assert.True(PlayerManager.lantern);
		Play.Go("Lobby");
		// The lantern flag is cleared by the time another level loads from the lobby.
		Assert.Contains("[lanternNone]", Play.Go("LostLake"));
	}

	[Fact]
	public void HitBlinksSecondKillsAndWithNobodyAliveTheLevelReloads() {
		Play.Start("ForestEntrance");
		Play.Run("2");
		Play.Put(4f, 0f);
		Play.Run("2");
		Play.Put(16f, 0f);
		Play.Run("2");
		Play.Put(6f, 0f);
		Play.Run("2");
		// The score of 11 gathered here is 1 after the reload below.
		Assert.Equal(11, PlayerManager.playerScores[0]);
		PlayerHit hit = PlayerManager.createdPlayers[0].GetComponent<PlayerHit>();
		Renderer body = hit.GetComponent<Renderer>();
		// The first hit takes health to 1 and hides the body; a second hit while it is hidden
		// changes nothing, and after 130 frames a third hit kills.
		hit.OnHurt(Vector3.zero);
		Assert.Equal(1, PlayerManager.playerHealth[0]);
		Assert.Contains("[heartHalf]", Play.Run("1"));
		Assert.False(body.enabled);
		hit.OnHurt(Vector3.zero);
		Assert.Equal(1, PlayerManager.playerHealth[0]);
		Play.Run("130");
		Assert.True(body.enabled);
		hit.OnHurt(Vector3.zero);
		Assert.True(hit.dead);
		Assert.True(PlayerManager.allDead);
		Assert.Contains("[TooBadEnglish]", Play.Run("60"));
		// The dead player's slot in createdPlayers becomes null instead of being removed.
		Assert.Null(PlayerManager.createdPlayers[0]);
		Play.Run("80");
		// Within 140 frames of the death the same level loads again, with health back at 2.
		Assert.Equal("ForestEntrance", Application.loadedLevelName);
		Assert.False(PlayerManager.allDead);
		Assert.Equal(2, PlayerManager.playerHealth[0]);
		Assert.Equal(1, PlayerManager.playerScores[0]);
	}

	[Fact]
	public void DieZoneKills() {
		Play.Start("ForestEntrance");
		Play.Run("2");
		Play.Put(30.5f, 0f);
		Play.Run("1");
		Assert.Equal(0, PlayerManager.playerHealth[0]);
		Assert.True(PlayerManager.allDead);
	}

	[Fact]
	public void CrystalShowsVictorySavesShowsAnAdAndOpensTheNextDoor() {
		Play.Start("Lobby");
		Play.Run("2");
		Assert.NotNull(Play.Find("Lock(Clone)"));
		Play.Go("ForestEntrance");
		PlayerManager.lantern = true;
		int ads = Ads.shown;
		Play.Put(40f, 0f);
		Assert.Contains("[VictoryEnglish]", Play.Run("2"));
		Play.Run("230");
		Assert.Equal("ForestEntrance", Application.loadedLevelName);
		Play.Run("20");
		Assert.Equal("Lobby", Application.loadedLevelName);
		// Exactly one ad is counted for the victory, and the level's PlayerPrefs value becomes 2.
		Assert.Equal(ads + 1, Ads.shown);
		Assert.Equal(2, PlayerPrefs.GetInt("ForestEntrance"));
		Assert.False(PlayerManager.lantern);
		Play.Run("2");
		Play.Put(10f, 0f);
		Assert.Contains("\"Enter\"", Play.Run("1"));
		// Finishing opens the door at 10, while the one at 14 stays locked.
		Play.Put(14f, 0f);
		Assert.Contains("\"Locked\"", Play.Run("1"));
	}

	[Fact]
	public void BoughtGameShowsNoAdAtVictory() {
		Play.Start("LostLake");
		MainMneu.purchasedGame = true;
		Play.Run("2");
		int ads = Ads.shown;
		Play.Put(20f, 0f);
		Play.Run("260");
		Assert.Equal("Lobby", Application.loadedLevelName);
		Assert.Equal(ads, Ads.shown);
	}
}
