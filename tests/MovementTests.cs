/*
 * Checks player movement: walking against running, gravity, jump pads, a pushed box, a moving
 * block, a throwing book, zero-gravity flight and the circular level with its camera. Extra
 * players are created by instantiating PlayerManager.instance.playerObject, started with Init and
 * an index, and added to createdPlayers so the level code sees them.
 */
using UnityEngine;
using Xunit;

public class MovementTests {
	[Fact]
	public void RunIsFasterThanWalkAndGravityPullsDown() {
		Play.Start("LostLake");
		Play.Run("2");
		Play.Run("30 right");
		float walked = Play.Player().x;
		Play.Put(0f, 0f);
		Play.Run("30 right run");
		// Running must cover more than 1.2 times the walked distance over the same 30 frames.
		Assert.True(Play.Player().x > walked * 1.2f);
		Play.Put(0f, 5f);
		Play.Run("10");
		// Ten frames after starting at height 5, the player is partway down, neither still at 5
		// nor landed.
		Assert.InRange(Play.Player().y, 0.1f, 4.9f);
	}

	[Fact]
	public void PadsPlateAndBlockMoveThePlayer() {
		Play.Start("WhiteOakTrees");
		Play.Run("2");
		Play.Put(6f, 0.5f);
		Assert.Contains("sounds jumpPad", Play.Run("20"));
		Assert.True(Play.Player().y > 5f);

		Play.Put(46f, 0f);
		Play.Run("90");
		Assert.Equal(new Vector3(50f, 3f, 0f), Play.Find("Magic Box").transform.position);
		// Holding rright and rup for 120 frames moves the box from (50, 3) to (57, 7).
		Play.Run("120 rright rup");
		Assert.Equal(new Vector3(57f, 7f, 0f), Play.Find("Magic Box").transform.position);

		Play.Put(62f, 2f);
		Play.Run("20");
		float before = Play.Player().x;
		float block = Play.Find("Moving Block").transform.position.x;
		Play.Run("30");
		float moved = Play.Find("Moving Block").transform.position.x - block;
		Assert.True(Mathf.Abs(moved) > 0.5f);
		// A player riding the block moves by the same x as the block, to two decimals.
		Assert.Equal(moved, Play.Player().x - before, 2);

		GameObject second = Object.Instantiate((GameObject)PlayerManager.instance.playerObject, new Vector3(31.7f, 8f, 0f), Quaternion.identity);
		second.GetComponent<PlayerControlTwo>().Init(1);
		PlayerManager.createdPlayers.Add(second);
		Play.Put(16f, 0f);
		Play.Run("2");
		Assert.Equal("book_jump_player", Play.Find("Book").GetComponent<Animation>().playing);
		Play.Run("30");
		// The book sends the first player to within 1 of (30, 8); 90 frames later they are back at
		// y 0.
		Assert.True(Vector3.Distance(Play.Player(), new Vector3(30f, 8f, 0f)) < 1f);
		Play.Run("90");
		Assert.Equal(0f, Play.Player().y, 3);
	}

	[Fact]
	public void ZeroGravityFliesWhereTheStickPoints() {
		Play.Start("LivngLibrary");
		Play.Run("2");
		Play.Put(0f, 3f);
		Play.Run("30");
		Assert.Equal(3f, Play.Player().y, 3);
		// With no stick input the player keeps height 3 and the rotation stays a number.
		Assert.False(float.IsNaN(PlayerManager.createdPlayers[0].transform.eulerAngles.x));
		Play.Run("30 up right");
		Assert.True(Play.Player().y > 5f);
		Assert.True(Play.Player().x > 2f);
	}

	[Fact]
	public void CircleLevelKeepsThePlayerOnItsCircleAndTheCameraFacingTheCentre() {
		Play.Start("AcidRain");
		TwoPlayerCircleCamera circleCamera = Play.Find("Main Camera").GetComponent<TwoPlayerCircleCamera>();
		// Moving the circle centre to x 5 moves the camera, whose x settles at -17.5.
		circleCamera.circleCenter = new Vector3(5f, 0f, 0f);
		Play.Run("90");
		Assert.Equal(-17.5f, circleCamera.transform.position.x, 1);
		circleCamera.circleCenter = Vector3.zero;
		Play.Run("30");
		Play.Run("120 right");
		Vector3 p = Play.Player();
		// Horizontal distance from the centre stays near 10 while the player has gone far enough
		// round for |z| to exceed 3.
		Assert.InRange(new Vector3(p.x, 0f, p.z).magnitude, 9.5f, 10.5f);
		Assert.True(Mathf.Abs(p.z) > 3f);
		Transform cam = Play.Find("Main Camera").transform;
		Vector3 flat = new Vector3(cam.position.x, 0f, cam.position.z);
		Assert.True(flat.magnitude > 11f);
		Vector3 forward = cam.rotation * Vector3.forward;
		// The camera is outside the circle, and its flattened forward points back toward the
		// centre within 0.3.
		Assert.True(Vector3.Distance(new Vector3(forward.x, 0f, forward.z).normalized, -flat.normalized) < 0.3f);

		GameObject second = Object.Instantiate((GameObject)PlayerManager.instance.playerObject, new Vector3(5.3f, 5f, 0f), Quaternion.identity);
		second.GetComponent<PlayerControlCircle>().Init(1);
		PlayerManager.createdPlayers.Add(second);
		Transform target = new GameObject("Throw Target").transform;
		target.position = new Vector3(5f, 5f, 0f);
		// A throw aimed at (5, 5) brings the first player near (3, 5) within 30 frames.
		PlayerControlCircle.OnThrow(target);
		Play.Run("30");
		Assert.True(Vector3.Distance(Play.Player(), new Vector3(3f, 5f, 0f)) < 0.5f);
		// With the first slot set to null for 30 frames, Engine.exceptions must stay empty.
		PlayerManager.createdPlayers[0] = null;
		Play.Run("30");
		Assert.Empty(Engine.exceptions);
	}
}
