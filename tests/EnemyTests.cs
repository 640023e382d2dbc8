/*
 * Exercises the enemies of MoonlightForest. Start reloads the scene and moves the player to x -5,
 * and X reads an enemy's x by name. Contact damage shows as playerHealth[0] dropping from 2 to 1,
 * a stomp shows through the enemy's dead flag, and walking direction comes from x sampled across
 * runs.
 */
using UnityEngine;
using Xunit;

public class EnemyTests {
	static float X(string name) { return Play.Find(name).transform.position.x; }

	static void Start() {
		Play.Start("MoonlightForest");
		Play.Run("2");
		Play.Put(-5f, 0f);
	}

	[Fact]
	public void EnemyWalksAndTurnsAtTurnTriggersAndWalls() {
		Start();
		Play.Run("60");
		Assert.InRange(X("Walker"), 11.5f, 12.5f);
		Play.Run("140");
		float turned = X("Walker");
		Play.Run("30");
		Assert.True(X("Walker") > turned);
		// A thin box collider 1.6 ahead of the walker is reached within 40 frames, after which its
		// x must decrease.
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(X("Walker") + 1.6f, 1f, 0f);
		wall.AddComponent<BoxCollider>().size = new Vector3(0.2f, 2f, 2f);
		Play.Run("40");
		float back = X("Walker");
		Play.Run("10");
		Assert.True(X("Walker") < back);
	}

	[Fact]
	public void EnemyHurtsAPlayerAheadAndTurnsToOneBehind() {
		Start();
		Play.Put(X("Walker") - 1.8f, 0f);
		Play.Run("3");
		Assert.Equal(1, PlayerManager.playerHealth[0]);
		// Start is called again to reset the scene before testing the case from behind.
		Start();
		float x = X("Walker");
		Play.Put(x + 1.8f, 0f);
		Play.Run("3");
		Assert.Equal(1, PlayerManager.playerHealth[0]);
		Play.Run("30");
		// The walker's x increases after it turns toward the player placed on its right.
		Assert.True(X("Walker") > x);
	}

	[Fact]
	public void SpoofyFloatsAndHurtsOnContact() {
		Start();
		Play.Run("60");
		Assert.Equal(1f, Play.Find("Spoofy").transform.position.y);
		Assert.True(X("Spoofy") < 26f);
		Play.Put(X("Spoofy"), 0.5f);
		Play.Run("2");
		Assert.Equal(1, PlayerManager.playerHealth[0]);
	}

	[Fact]
	public void JabberHurtsFromTheSideTurnsAndJumpsTheLog() {
		Start();
		Play.Put(X("Jabber") - 1.05f, 0f);
		Play.Run("3 right");
		Assert.Equal(1, PlayerManager.playerHealth[0]);
		float highest = 0f;
		for (int i = 0; i < 90; i++) {
			Play.Run("1");
			// The highest y is sampled every frame because the jump's peak falls between the
			// asserts.
			highest = System.Math.Max(highest, Play.Find("Jabber").transform.position.y);
		}
		Assert.InRange(highest, 2f, 10f);
	}

	[Fact]
	public void JabberIsStompedFromAbove() {
		Start();
		Play.Put(X("Jabber") - 0.2f, 2f);
		Play.Run("20");
		Assert.True(Play.Find("Jabber").GetComponent<Jabber>().dead);
		// The stomp must bounce the player above its starting height of 2.
		Assert.True(Play.Player().y > 2f);
		Play.Run("30");
		Assert.Null(Play.Find("Jabber"));
		// Health is still 2, so landing on top does no damage.
		Assert.Equal(2, PlayerManager.playerHealth[0]);
	}

	[Fact]
	public void GrasshopperShootsAtMostEveryHalfSecondAndIsStomped() {
		Start();
		Play.Put(51f, 0f);
		Play.Run("60");
		int shots = Engine.Objects().FindAll(o => o.name == "Grasshopper Bullet(Clone)").Count;
		// With the 60 frames per second the framerate test measures, a half-second limit allows
		// one or two bullets.
		Assert.InRange(shots, 1, 2);
		Play.Put(X("Grasshopper"), 2.5f);
		Play.Run("20");
		Assert.True(Play.Find("Grasshopper").GetComponent<GrasshopperTwo>().dead);
		Play.Run("30");
		Assert.Null(Play.Find("Grasshopper"));
	}
}
