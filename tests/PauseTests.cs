/*
 * Opens the pause menu in ForestEntrance with the menu input and checks the drawn labels, the
 * alpha of the selected entry, the overlay colour and Time.timeScale. It then resumes, pauses
 * again and exits to the lobby, and from the lobby exits to the main menu.
 */
using UnityEngine;
using Xunit;

public class PauseTests {
	[Fact]
	public void MenuPausesMovesResumesAndExitsToTheLobbyThenToTheMenu() {
		Play.Start("ForestEntrance");
		Play.Find("HUDManager").GetComponent<HUDManager>().darkMode = true;
		Play.Run("250");
		string paused = Play.Run("1 menu");
		Assert.Contains("\"Paused\"", paused);
		Assert.Contains("\"Resume\" RGBA(1.00, 1.00, 1.00, 1.00)", paused);
		// The selected entry is drawn at alpha 1 and the other at 0.5.
		Assert.Contains("\"Exit to Lobby\" RGBA(1.00, 1.00, 1.00, 0.50)", paused);
		// With darkMode set above, the overlay is dark blue at 0.6 alpha and time is nearly
		// stopped.
		Assert.Equal(new Color(0f, 0f, 0.05f, 0.6f), PlayerAnimations.GetScreenOverlayColor());
		Assert.True(Time.timeScale < 0.001f);
		Assert.Contains("\"Exit to Lobby\" RGBA(1.00, 1.00, 1.00, 1.00)", Play.Run("1 down"));
		Play.Run("1");
		Assert.Contains("\"Resume\" RGBA(1.00, 1.00, 1.00, 1.00)", Play.Run("1 up"));
		string resumed = Play.Run("1 jump");
		Assert.DoesNotContain("\"Paused\"", resumed);
		// After resuming, the score label is back at alpha 0.75 and time runs at 1.
		Assert.Contains("\" × 0\" RGBA(1.00, 1.00, 1.00, 0.75)", resumed);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Color.clear, PlayerAnimations.GetScreenOverlayColor());

		Play.Run("60");
		Play.Run("1 menu");
		Play.Run("1 down");
		Play.Run("1 jump");
		Play.Run("125");
		Assert.Equal("Lobby", Application.loadedLevelName);
		Play.Run("250");
		// In the lobby the second entry reads Exit and leads to MainMenu.
		Assert.Contains("\"Exit\"", Play.Run("1 menu"));
		Play.Run("1 down");
		Play.Run("1 jump");
		Play.Run("125");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuDoesNotOpenOverAFade() {
		Play.Start("ForestEntrance");
		Play.Run("30");
		// Thirty frames in, a fade is still running, so the menu press opens nothing and time is
		// not stopped.
		Assert.DoesNotContain("\"Paused\"", Play.Run("1 menu"));
		Assert.Equal(1f, Time.timeScale);
	}
}
