/*
 * Drives the TroublingTrees scene through Play and checks how its scripted blocks move, switch and
 * vanish. Objects are looked up by name between runs, and At reads their positions. Each test
 * starts the scene again, so no state carries from one test to the next.
 */
using UnityEngine;
using Xunit;

public class BlockTests {
	static Vector3 At(string name) { return Play.Find(name).transform.position; }

	[Fact]
	public void BlocksFallFlickerAndMoveAroundTheirStart() {
		Play.Start("TroublingTrees");
		Play.Run("60");
		// After 60 frames the stone is expected 4 units below 8, compared to one decimal.
		Assert.Equal(8f - 4f, At("Falling Stone").y, 1);
		GameObject flicker = Play.Find("Flicker Block");
		Assert.Equal("dark", flicker.GetComponent<Renderer>().material.name);
		Assert.False(flicker.GetComponent<Collider>().enabled);
		Assert.False(flicker.GetComponent<Light>().enabled);
		Play.Run("90");
		Assert.Equal("lit", flicker.GetComponent<Renderer>().material.name);
		Assert.True(flicker.GetComponent<Collider>().enabled);
		// Only y follows the sine, with Time.time read when the assertion runs; x must stay
		// exactly 22.
		Assert.Equal(3f + Mathf.Sin(Time.time * Mathf.PI), At("Sine Block").y, 3);
		Assert.Equal(22f, At("Sine Block").x);
		// Offset from (30, 4, 0); its length stays 2 wherever the block is on its path.
		Vector3 wheel = At("Wheel Block") - new Vector3(30f, 4f, 0f);
		Assert.Equal(2f, wheel.magnitude, 3);
		Play.Run("60");
		Assert.Null(Play.Find("Falling Stone"));
	}

	[Fact]
	public void SecretBlockShowsItsInsideWhileAPlayerIsIn() {
		Play.Start("TroublingTrees");
		Play.Run("2");
		Material outside = Play.Find("Secret Block").GetComponent<Renderer>().material;
		Play.Put(38f, 0f);
		Play.Run("2");
		Assert.Equal("inside", Play.Find("Secret Block").GetComponent<Renderer>().material.name);
		Play.Put(30f, 0f);
		Play.Run("2");
		// Same compares references, so the very material instance read before entering must come
		// back, not just one with an equal name.
		Assert.Same(outside, Play.Find("Secret Block").GetComponent<Renderer>().material);
	}

	[Fact]
	public void FallingBoxReddensFallsStopsAtTheDieTriggerAndComesBack() {
		Play.Start("TroublingTrees");
		Play.Run("2");
		GameObject box = Play.Find("Falling Box");
		// The player stands on the box at 45.5 and is then moved off; 30 frames later the box has
		// not dropped yet, but its green channel has fallen.
		Play.Put(45.5f, 0f);
		Play.Run("2");
		Play.Put(50f, 0f);
		Play.Run("30");
		Assert.Equal(-0.5f, box.transform.position.y);
		Assert.True(box.GetComponent<Renderer>().material.color.g < 0.9f);
		Play.Run("60");
		Assert.True(box.transform.position.y < -1f);
		Play.Run("60");
		Assert.Equal(new Vector3(45.5f, -0.5f, 0f), box.transform.position);
		Assert.Equal(Color.white, box.GetComponent<Renderer>().material.color);
		Play.Run("60");
		Assert.True(box.GetComponent<Renderer>().enabled);
	}
}
