/*
 * Tests the splash, the main menu cursor, language choice, the purchase entry and the loading
 * screen. Text reads a TextMesh by object name. Select presses a direction for one frame and then
 * runs 45 frames with no input, once per step. Scene names are read from
 * Application.loadedLevelName after each expected change.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	static string Text(string name) { return Play.Find(name).GetComponent<TextMesh>().text; }

	static void Select(string direction, int times) {
		for (int i = 0; i < times; i++) {
			Play.Run("1 " + direction);
			// The frames without input keep successive presses apart.
			Play.Run("45");
		}
	}

	[Fact]
	public void SplashFadesInAndOutThenLoadsTheMainMenu() {
		Play.Start("Splash");
		Material logo = Play.Find("Splash Logo").GetComponent<Renderer>().material;
		Play.Run("60");
		// The logo is fully transparent for 60 frames, partly visible at 80, fully visible by 120,
		// fading at 240, and by 280 the menu is loaded.
		Assert.Equal(0f, logo.color.a);
		Play.Run("20");
		Assert.InRange(logo.color.a, 0.1f, 0.9f);
		Play.Run("40");
		Assert.True(logo.color.a >= 1f);
		Play.Run("120");
		Assert.InRange(logo.color.a, 0.1f, 0.9f);
		Assert.Equal("Splash", Application.loadedLevelName);
		Play.Run("40");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CursorMovesBetweenEntriesAndPlayFadesIntoTheLobby() {
		Play.Start("MainMenu");
		Assert.Contains("[LogoEnglish]", Play.Run("40"));
		Assert.Equal(new Vector3(-1f, 1f, 0f), Play.Find("Cursor").transform.position);
		Select("down", 1);
		Assert.Equal(new Vector3(-1f, 0f, 0f), Play.Find("Cursor").transform.position);
		Select("down", 2);
		// One down from the middle entry at 0 plus two more ends at -1, so the cursor stops at the
		// bottom entry; two ups return it to 1.
		Assert.Equal(new Vector3(-1f, -1f, 0f), Play.Find("Cursor").transform.position);
		Select("up", 2);
		Assert.Equal(new Vector3(-1f, 1f, 0f), Play.Find("Cursor").transform.position);
		Play.Run("1 jump");
		// A full-screen black box drawn at 1920 by 1080 shows the fade is opaque after 60 frames.
		Assert.Contains("box (0, 0, 1920, 1080) [white] RGBA(0.00, 0.00, 0.00, 1.00)", Play.Run("60"));
		Assert.Equal(new Color(0f, 0f, 0f, 1f), PlayerAnimations.GetScreenOverlayColor());
		Play.Run("70");
		Assert.Equal("Lobby", Application.loadedLevelName);
	}

	[Fact]
	public void SystemLanguageChoosesFirstAndTheEntryCyclesLanguages() {
		// The second argument gives the system locale, so Dutch is chosen first.
		Play.Start("MainMenu", "nl_NL.UTF-8");
		Play.Run("40");
		Assert.Equal("Speel", Text("Play"));
		Select("down", 2);
		Play.Run("1 jump");
		// Each jump on the language entry steps Dutch, Chinese, English and back to Dutch.
		Assert.Equal("玩", Text("Play"));
		Assert.Equal("Chinese", Text("Language"));
		Play.Run("1 jump");
		Assert.Equal("Play", Text("Play"));
		Assert.Equal("Purchase", Text("Purchase"));
		Play.Run("1 jump");
		Assert.Equal("Dutch", Text("Language"));
	}

	[Fact]
	public void PurchaseAnswersUnpaidUntilTheStoreSellsAndOnlyThenTheLockGoes() {
		Play.Start("MainMenu");
		Play.Run("150");
		Assert.NotNull(Purchase.Instance.Receipts);
		Assert.Equal("Purchase", Text("Purchase"));
		Select("down", 1);
		Play.Run("1 jump");
		// With no sale, the entry shows No Connection and reverts after 70 frames, the purchase
		// flag stays false and the lobby keeps its PurchaseLock.
		Assert.Equal("No Connection", Text("Purchase"));
		Play.Run("70");
		Assert.Equal("Purchase", Text("Purchase"));
		Assert.False(MainMneu.purchasedGame);
		Engine.LoadScene("Lobby");
		Play.Run("5");
		Assert.NotNull(Play.Find("PurchaseLock"));
		Engine.LoadScene("MainMenu");
		Play.Run("150");
		Select("down", 1);
		// SellForTest(true) makes the next press succeed, which sets MainMneu.purchasedGame and
		// removes the lobby lock.
		OuyaSDK.SellForTest(true);
		Play.Run("1 jump");
		Assert.Equal("Thank You!", Text("Purchase"));
		Assert.True(MainMneu.purchasedGame);
		Engine.LoadScene("Lobby");
		Play.Run("5");
		Assert.Null(Play.Find("PurchaseLock"));
	}

	[Fact]
	public void LoadingScreenShowsUntilTheNextSceneAndHidesTheHud() {
		Play.Start("Menu");
		Play.Run("2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(LoadingScreen.loading);
		// Exactly one LoadingScreen exists after the Menu scene hands over to MainMenu.
		Assert.Single(Engine.Objects().FindAll(o => o.name == "LoadingScreen"));
		Engine.LoadScene("Lobby");
		Play.Run("30");
		LoadingScreen.Show();
		string screen = Play.Run("1");
		Assert.Contains("guitexture [Loading]", screen);
		// While shown, the loading texture is drawn and the HUD coin is not; hiding it brings the
		// coin back.
		Assert.DoesNotContain("[coin]", screen);
		LoadingScreen.Hide();
		Assert.Contains("[coin]", Play.Run("1"));
	}
}
