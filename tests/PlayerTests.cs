/*
 * Drives the player through LostLake with scripted input and checks running, a jump above height
 * 2, a grounded landing at zero, and no engine exceptions.
 */
using UnityEngine;
using Xunit;

public class PlayerTests {
	[Fact]
	public void SpawnedPlayerRunsJumpsAndLandsOnTheBox() {
		Play.Start("LostLake");
		Play.Run("30");
		Vector3 start = Play.Player();
		Assert.Equal(0f, start.y, 3);
		Play.Run("30 right");
		Assert.True(Play.Player().x > start.x + 3f);
		Play.Run("10 right jump");
		Assert.True(Play.Player().y > 2f);
		Play.Run("60 right");
		Assert.Equal(0f, Play.Player().y, 3);
		Assert.True(PlayerManager.createdPlayers[0].GetComponent<CharacterController>().isGrounded);
		Assert.Empty(Engine.exceptions);
	}
}
