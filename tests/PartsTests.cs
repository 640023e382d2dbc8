/*
 * Tests smaller parts: scene events, the two-player camera, input reading, the framerate counter
 * and objects that last only a frame. Events are fired directly through Happen. The camera's
 * static values are set, or eased through coroutines started on its component. Input is held
 * through the pad and keyboard stubs before InputManager is read, with Engine.Frame advancing one
 * frame between reads of press state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PartsTests {
	static Vector3 At(string name) { return Play.Find(name).transform.position; }

	[Fact]
	public void EventsHappenEachInTheirOwnWay() {
		Play.Start("TroublingTrees");
		Play.Run("2");
		// Every Event component in the scene is fired at once, and each is then checked through
		// its own object.
		foreach (Event e in new List<Event>(Engine.Objects().ConvertAll(o => o.GetComponent<Event>())).FindAll(e => e != null))
			e.Happen();
		Assert.Equal(new Color(0f, 0f, 1f, 1f), Play.Find("Event Block").GetComponent<Renderer>().material.color);
		Play.Run("1");
		Assert.Null(Play.Find("Destroy Event"));
		Play.Run("59");
		// After 60 frames Move Event is at y 5, LerpDestroy Event is gone, and LerpPosition Event
		// is past y 7 on its way to (68, 8, 2).
		Assert.Equal(5f, At("Move Event").y, 1);
		Assert.Null(Play.Find("LerpDestroy Event"));
		Assert.True(At("LerpPosition Event").y > 7f);
		// MoveSine Event keeps a radius of 1 from (70, 4, 2), while AppearMoveSine's radius grows
		// from under 1 to 1 by the end.
		Assert.Equal(1f, (At("MoveSine Event") - new Vector3(70f, 4f, 2f)).magnitude, 3);
		float growing = (At("AppearMoveSine Event") - new Vector3(72f, 4f, 2f)).magnitude;
		Assert.InRange(growing, 0.2f, 0.95f);
		Play.Run("300");
		Assert.Equal(new Vector3(68f, 8f, 2f), At("LerpPosition Event"));
		Assert.Equal(1f, (At("AppearMoveSine Event") - new Vector3(72f, 4f, 2f)).magnitude, 3);
	}

	[Fact]
	public void CameraFollowsBacksOffAsPlayersPartAndZonesDriveIt() {
		Play.Start("LostLake");
		Play.Run("60");
		Play.Run("120 right");
		Play.Run("90");
		Transform cam = Camera.main.transform;
		// With one player the camera is level with its x, 4 above it and 15 back.
		Assert.Equal(Play.Player().x, cam.position.x, 0);
		Assert.Equal(-15f, cam.position.z, 3);
		Assert.Equal(Play.Player().y + 4f, cam.position.y, 0);
		GameObject other = new GameObject("Second Player");
		other.transform.position = Play.Player() + new Vector3(20f, 0f, 0f);
		PlayerManager.createdPlayers.Add(other);
		Play.Run("120");
		// A second player 20 to the right moves the camera to the midpoint, 10 over, and backs it
		// off to 25.
		Assert.Equal(Play.Player().x + 10f, cam.position.x, 0);
		Assert.Equal(-25f, cam.position.z, 0);
		PlayerManager.createdPlayers.Remove(other);
		// The third argument of 2 shifts the camera 2 to the right of the player.
		TwoPlayerCamera.SetValues(15f, 4f, 2f, Vector3.zero);
		Play.Run("120");
		Assert.Equal(Play.Player().x + 2f, cam.position.x, 0);

		TwoPlayerCamera.SetValues(10f, 2f, 0f, Vector3.zero);
		Assert.Equal(10f, TwoPlayerCamera.distance);
		// LerpValues moves distance from 10 toward 20; it is partway after 20 frames and done by
		// 220, and inCameraView is then false.
		cam.GetComponent<TwoPlayerCamera>().StartCoroutine(TwoPlayerCamera.LerpValues(20f, 6f, 1f, new Vector3(10f, 0f, 0f)));
		Play.Run("20");
		Assert.InRange(TwoPlayerCamera.distance, 12f, 19f);
		Play.Run("200");
		Assert.Equal(20f, TwoPlayerCamera.distance, 0);
		Assert.False(TwoPlayerCamera.inCameraView);
		// Passing the current distance keeps it while only the height eases to 3.
		cam.GetComponent<TwoPlayerCamera>().StartCoroutine(TwoPlayerCamera.LerpValues(TwoPlayerCamera.distance, 3f, 0f, Vector3.zero));
		Play.Run("200");
		Assert.Equal(3f, TwoPlayerCamera.height, 1);

		TwoPlayerCamera.inCameraZone = true;
		Vector3 spot = cam.position + new Vector3(0f, 10f, 0f);
		// With inCameraZone set, Move carries the camera to the spot despite player input, ending
		// within 0.5.
		cam.GetComponent<TwoPlayerCamera>().StartCoroutine(TwoPlayerCamera.Move(spot));
		Play.Run("10 right");
		Assert.True(cam.position.y > spot.y - 9f);
		Play.Run("120");
		Assert.True(Vector3.Distance(cam.position, spot) <= 0.5f);
	}

	[Fact]
	public void InputReadsThePadOnceTheStoreIsReadyElseTheKeyboard() {
		Play.Start("Splash");
		OuyaSDK.OuyaInput.Hold(1, new Dictionary<int, float> { { 0, 0.5f }, { 1, -1f }, { 11, 1f }, { 14, 1f } }, new[] { 96, 100 });
		// The pad values come back through the axis names; Vertical and RVertical read with the
		// opposite sign of the held value, and pad 0 reads nothing.
		Assert.Equal(0.5f, InputManager.GetAxis("Horizontal", 1));
		Assert.Equal(1f, InputManager.GetAxis("Vertical", 1));
		Assert.Equal(1f, InputManager.GetAxis("RHorizontal", 1));
		Assert.Equal(-1f, InputManager.GetAxis("RVertical", 1));
		Assert.Equal(0f, InputManager.GetAxis("Horizontal", 0));
		Assert.Equal(0f, InputManager.GetAxis("Fire", 1));
		Assert.True(InputManager.GetButton("Jump", 1));
		Assert.False(InputManager.GetButton("Run", 1));
		Assert.False(InputManager.GetButton("Fire", 1));
		Assert.True(InputManager.GetButtonDown("Menu", 1));
		// After one frame the held Menu button is still down but no longer a new press.
		Engine.Frame();
		Assert.False(InputManager.GetButtonDown("Menu", 1));
		Assert.True(InputManager.GetButton("Menu", 1));

		// Once the store is not ready, the keyboard values are read for every player index and the
		// pad values are ignored.
		OuyaSDK.SetIAPInitComplete(false);
		Input.Hold(new Dictionary<string, float> { { "Vertical", -1f } }, new[] { "Jump" });
		Assert.Equal(-1f, InputManager.GetAxis("Vertical", 3));
		Assert.Equal(0f, InputManager.GetAxis("Horizontal", 1));
		Assert.True(InputManager.GetButtonDown("Jump", 2));
		Assert.False(InputManager.GetButton("Menu", 1));
		Engine.Frame();
		Assert.True(InputManager.GetButton("Jump", 0));
		Assert.False(InputManager.GetButtonDown("Jump", 0));
	}

	[Fact]
	public void FramerateCounterCountsFramesPerSecondWhenReadOnceAFrame() {
		Play.Start("Splash");
		float fps = 0f;
		for (int i = 0; i < 130; i++) {
			Engine.Frame();
			// Fps is read once every frame; after 130 frames it reads 60 within 0.1.
			fps = FramerateCounter.Fps;
		}
		Assert.InRange(fps, 59.9f, 60.1f);
	}

	[Fact]
	public void WebLockGoesOnItsFirstFrameAndThePlainComponentsAttach() {
		Play.Start("Lobby");
		// WebLock exists right after the load and is gone after one frame.
		Assert.NotNull(Play.Find("WebLock"));
		Play.Run("1");
		Assert.Null(Play.Find("WebLock"));
		GameObject plain = new GameObject("Plain");
		plain.AddComponent<ShaderBatching>();
		plain.AddComponent<AudioManager>();
		plain.AddComponent<Player>();
		Play.Run("2");
		Assert.NotNull(plain.GetComponent<Player>());
		// Components added to a bare object must run two frames without exceptions.
		Assert.Empty(Engine.exceptions);
	}
}
