/*
 * Draws the in-game overlay with Unity's immediate-mode GUI and runs the pause menu. Start sizes
 * the shared GUIStyle and looks for a 1080-line resolution. Update opens or closes the menu on a
 * Menu press, and while it is open the Menu coroutine moves the selection and acts on Jump. OnGUI
 * reads static flags from PlayerManager and LoadingScreen on every GUI event to choose between the
 * menu, the end screens and the score and health display. The static toolTip string, which other
 * code can set, picks the button hint drawn in the corner.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Displays HUD (score, lives etc.)
/// </summary>
public class HUDManager : MonoBehaviour {

	public bool darkMode;
	public GUIStyle guiStyle;
	/// <summary>
	/// Highlighted pause menu row: 0 is resume, 1 the resolution row and 2 exit, kept within 0 to 2
	/// by Menu.
	/// </summary>
	private int selection = 0;
	/// <summary>
	/// Key read by Tooltip; only the strings listed there draw anything, and Update clears "Menu"
	/// once the menu is closed.
	/// </summary>
	public static string toolTip = string.Empty;
	private bool menu = false;
	/// <summary>
	/// Set after one step of the vertical axis, so a held stick moves the selection only once until
	/// it returns inside ±0.5.
	/// </summary>
	private bool selectionLocked = false;
	private Resolution resolution;
	/// <summary>
	/// True when a 1080-line resolution other than the current one exists; without it the
	/// resolution row is hidden and navigation skips it.
	/// </summary>
	private bool fullHdSupport = false;

	/// <summary>
	/// Initialize HUD
	/// </summary>
	IEnumerator Start () {
		// Each match overwrites the previous one, so the last listed 1080-line resolution that
		// differs from the current one is kept.
		foreach (Resolution res in Screen.resolutions) {
			if (!res.Equals(Screen.currentResolution) && res.height == 1080) {
				resolution = res;
				fullHdSupport = true;
			}
		}
		
		toolTip = string.Empty;
		
		guiStyle.alignment = TextAnchor.MiddleLeft;
		if (darkMode) {
			guiStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 0.75f);
		} else {
			guiStyle.normal.textColor = new Color(0.0f, 0.0f, 0.0f, 0.5f);
		}
		// Font size is 4% of the screen width, e.g. 1280 pixels wide gives 51.
		guiStyle.fontSize = Mathf.RoundToInt(Screen.width * 0.04f);
		// WaitForSeconds counts scaled time; afterwards the size is recomputed from the width at
		// that moment.
		yield return new WaitForSeconds(0.5f);
		
		guiStyle.fontSize = Mathf.RoundToInt(Screen.width * 0.04f);
	}
	
	private void Update () {
		
		// Jump in Menu closes the menu without clearing the hint, so it is cleared here.
		if (!menu && toolTip.Equals("Menu")) {
			toolTip = string.Empty;
		}
		
		// Any of players 0 to 3 can toggle the menu, though Menu reads navigation and Jump only
		// from player 0.
		if (InputManager.GetButtonDown ("Menu", 1) || InputManager.GetButtonDown ("Menu", 2) || InputManager.GetButtonDown ("Menu", 3) || InputManager.GetButtonDown ("Menu", 0) ) {
			if (!menu) {
				// Opening is refused while the overlay color is anything but clear; this class
				// sets it when opening and clears it when closing.
				if (PlayerAnimations.GetScreenOverlayColor() != Color.clear) {
					return;
				}
				
				selection = 0;
				PlayerAnimations.SetScreenOverlayColor (new Color(0f, 0f, 0.05f, 0.6f));
				// A tiny time scale rather than zero; Menu still runs every frame because yield
				// return null does not wait on scaled time.
				Time.timeScale = 0.0001f;
				menu = true;
				// Menu loops while menu is true, so clearing the flag here or in Menu ends it at
				// its next check.
				StartCoroutine(Menu());
				toolTip = "Menu";
			} else {
				// Restores the text color that DrawMenu replaced with a fixed white.
				if (darkMode) {
					guiStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 0.75f);
				} else {
					guiStyle.normal.textColor = new Color(0.0f, 0.0f, 0.0f, 0.5f);
				}
				
				PlayerAnimations.SetScreenOverlayColor (new Color(0f, 0f, 0f, 0f));
				Time.timeScale = 1f;
				menu = false;
			}
		}
	}
	
	/// <summary>
	/// Handles menu navigation
	/// </summary>
	IEnumerator Menu () {
		while (menu) {
			if (InputManager.GetAxis("Vertical", 0) < 0.5f && InputManager.GetAxis("Vertical", 0) > -0.5f) {
				selectionLocked = false;
			}
			
			if (InputManager.GetAxis("Vertical", 0) > 0.5f && !selectionLocked) {
				// Without the resolution row the step is 2, so the selection jumps between 0 and
				// 2: pushing down from 0 gives 2, pushing up from 2 gives 0.
				selection -= fullHdSupport ? 1 : 2;
				selectionLocked = true;
			}
			if (InputManager.GetAxis("Vertical", 0) < -0.5f && !selectionLocked) {
				selection += fullHdSupport ? 1 : 2;
				selectionLocked = true;
			}
			
			// Clamping instead of wrapping: pushing up at 0 stays at 0, and pushing down at 2
			// gives 3 or 4, which is brought back to 2.
			if (selection < 0) {
				selection = 0;
			}
			
			if (selection > 2) {
				selection = 2;
			}
			
			// Jump closes the menu the same way Update does.
			if (InputManager.GetButtonDown ("Jump", 0)) {
				guiStyle.normal.textColor = darkMode ? new Color(1.0f, 1.0f, 1.0f, 0.75f) : new Color(0.0f, 0.0f, 0.0f, 0.5f);
				
				PlayerAnimations.SetScreenOverlayColor (new Color(0f, 0f, 0f, 0f));
				// The time scale is restored before any fade, since PlayerManager.Fade counts
				// Time.smoothDeltaTime and would barely advance under the paused scale.
				Time.timeScale = 1f;
				menu = false;
				
				// Exit leaves the lobby for the "Menu" scene and any level for the lobby.
				if (selection == 2) {
					if (PlayerManager.inLobby) {
						StartCoroutine(PlayerManager.Fade("Menu"));
					} else {
						StartCoroutine(PlayerManager.Fade(PlayerManager.lobbyName));
					}
				}
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Draw HUD depending on game state
	/// </summary>
	private void OnGUI () {
		// A lower GUI.depth draws on top of OnGUI output from scripts with a higher depth.
		GUI.depth = -10001;
		
		if (LoadingScreen.loading) {
			return;
		}
		
		// The menu is drawn in addition to, not instead of, the HUD or end screen below.
		if (menu) {
			DrawMenu();
		}
		// Defeat takes precedence when both the allDead and victory flags are set.
		if (PlayerManager.allDead) {
			TooBad();
		} else if (PlayerManager.victory) {
			Victory();
		} else {
			HUD();
		}
	}
	
	/// <summary>
	/// Draw normal HUD
	/// </summary>
	private void HUD () {
		// The hint is right-aligned; alignment goes back to left for the rest of the HUD.
		guiStyle.alignment = TextAnchor.MiddleRight;
		if (toolTip != null) {
			Tooltip();
		}
		
		guiStyle.alignment = TextAnchor.MiddleLeft;
		
		// With no players yet, such as before PlayerManager.Start adds them, only the hint is
		// drawn.
		if (PlayerManager.playerHealth.Count < 1) {
			return;
		}
		
		// Player 0's coin is shifted left by 0.1 of the width per player: 0.4 alone, 0.3 with two
		// players, 0.2 with three. The score text sits 0.1 of the width further right.
		GUI.Box (new Rect (Screen.width * (0.5f - PlayerManager.playerHealth.Count * 0.1f), Screen.height * 0.02f, Screen.width * 0.2f, Screen.width * 0.13f), SpriteManager.coin, guiStyle);
		GUI.Box (new Rect (Screen.width * (0.6f - PlayerManager.playerHealth.Count * 0.1f), Screen.height * 0.03f, Screen.width * 0.2f, Screen.width * 0.105f), " × " + PlayerManager.playerScores[0], guiStyle);
		
		// Hearts and the lantern icon are hidden in the lobby. Health values 2, 1 and 0 pick the
		// full, half and empty heart, and any other value draws no heart.
		if (!PlayerManager.inLobby) {
			if (PlayerManager.playerHealth[0] == 2) {
				GUI.Box (new Rect (Screen.width * 0.025f, Screen.height * 0.03f, Screen.width * 0.1f, Screen.width * 0.1f), SpriteManager.heartFull, guiStyle);
			}
			
			if (PlayerManager.playerHealth[0] == 1) {
				GUI.Box (new Rect (Screen.width * 0.025f, Screen.height * 0.03f, Screen.width * 0.1f, Screen.width * 0.1f), SpriteManager.heartHalf, guiStyle);
			}
			
			if (PlayerManager.playerHealth[0] == 0) {
				GUI.Box (new Rect (Screen.width * 0.025f, Screen.height * 0.03f, Screen.width * 0.1f, Screen.width * 0.1f), SpriteManager.heartNone, guiStyle);
			}
			
			GUI.Box(new Rect (Screen.width * 0.875f, Screen.height * 0.03f, Screen.width * 0.1f, Screen.width * 0.1f), PlayerManager.lantern ? SpriteManager.lanternObtained : SpriteManager.lanternNone, guiStyle);
		}
		
		if (PlayerManager.playerHealth.Count < 2) {
			return;
		}
		
		// Player 1's coin moves right with the player count: 0.5 of the width with two players and
		// 0.6 with three.
		GUI.Box (new Rect (Screen.width * (0.3f + PlayerManager.playerHealth.Count * 0.1f), Screen.height * 0.02f, Screen.width * 0.2f, Screen.width * 0.13f), SpriteManager.coin, guiStyle);
		GUI.Box (new Rect (Screen.width * (0.4f + PlayerManager.playerHealth.Count * 0.1f), Screen.height * 0.03f, Screen.width * 0.2f, Screen.width * 0.105f), " × " + PlayerManager.playerScores[1], guiStyle);
		
		if (!PlayerManager.inLobby) {
			if (PlayerManager.playerHealth[1] == 2) {
				// The other players' hearts are smaller and stacked below player 0's.
				GUI.Box (new Rect (Screen.width * 0.025f, Screen.height * 0.2f, Screen.width * 0.08f, Screen.width * 0.08f), SpriteManager.heartFull, guiStyle);
			}
			
			if (PlayerManager.playerHealth[1] == 1) {
				GUI.Box (new Rect (Screen.width * 0.025f, Screen.height * 0.2f, Screen.width * 0.08f, Screen.width * 0.08f), SpriteManager.heartHalf, guiStyle);
			}
			
			if (PlayerManager.playerHealth[1] == 0) {
				GUI.Box (new Rect (Screen.width * 0.025f, Screen.height * 0.2f, Screen.width * 0.08f, Screen.width * 0.08f), SpriteManager.heartNone, guiStyle);
			}
		}
		
		if (PlayerManager.playerHealth.Count < 3) {
			return;
		}
		
		// With three players this gives 0.4, between player 0 at 0.2 and player 1 at 0.6.
		GUI.Box (new Rect (Screen.width * (0.1f + PlayerManager.playerHealth.Count * 0.1f), Screen.height * 0.02f, Screen.width * 0.2f, Screen.width * 0.13f), SpriteManager.coin, guiStyle);
		GUI.Box (new Rect (Screen.width * (0.2f + PlayerManager.playerHealth.Count * 0.1f), Screen.height * 0.03f, Screen.width * 0.2f, Screen.width * 0.105f), " × " + PlayerManager.playerScores[2], guiStyle);

		if (!PlayerManager.inLobby) {
			if (PlayerManager.playerHealth[2] == 2) {
				GUI.Box (new Rect (Screen.width * 0.025f, Screen.height * 0.33f, Screen.width * 0.08f, Screen.width * 0.08f), SpriteManager.heartFull, guiStyle);
			}
			
			if (PlayerManager.playerHealth[2] == 1) {
				GUI.Box (new Rect (Screen.width * 0.025f, Screen.height * 0.33f, Screen.width * 0.08f, Screen.width * 0.08f), SpriteManager.heartHalf, guiStyle);
			}
			
			if (PlayerManager.playerHealth[2] == 0) {
				GUI.Box (new Rect (Screen.width * 0.025f, Screen.height * 0.33f, Screen.width * 0.08f, Screen.width * 0.08f), SpriteManager.heartNone, guiStyle);
			}
		}
	}
	
	/// <summary>
	/// Draw menu
	/// </summary>
	private void DrawMenu () {
		guiStyle.alignment = TextAnchor.MiddleCenter;
		
		// The title is 15 points larger. Subtracting the 15 again before the rows keeps the shared
		// style's size unchanged across frames.
		guiStyle.fontSize = guiStyle.fontSize + 15;
		GUI.Box (new Rect (Screen.width * 0.4f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.width * 0.2f), Settings.Lang.pause, guiStyle);
		
		// The selected row is opaque white and the others are half transparent.
		if (selection == 0) {
			guiStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
		} else {
			guiStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		}
		guiStyle.fontSize = guiStyle.fontSize - 15;
		GUI.Box (new Rect (Screen.width * 0.4f, Screen.height * 0.4f, Screen.width * 0.2f, Screen.width * 0.2f), Settings.Lang.resume, guiStyle);
		
		if (selection == 1) {
			guiStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
		} else {
			guiStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		}
		if (fullHdSupport) {
			GUI.Box (new Rect (Screen.width * 0.4f, Screen.height * 0.5f, Screen.width * 0.2f, Screen.width * 0.2f), resolution.height == 1080 ? "Change to 720p" : "Change to 1080p", guiStyle);
		}
		
		if (selection == 2) {
			guiStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
		} else {
			guiStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		}
		// The exit row moves down by 0.1 of the height when the resolution row is shown, and its
		// label depends on whether the player is in the lobby.
		GUI.Box (new Rect (Screen.width * 0.4f, Screen.height * 0.5f + (fullHdSupport ? Screen.height * 0.1f : 0), Screen.width * 0.2f, Screen.width * 0.2f), !PlayerManager.inLobby ? Settings.Lang.lobbyexit : Settings.Lang.exit, guiStyle);
		
		// This sets translucent white rather than the darkMode color, so the HUD drawn later in
		// this pass also uses it while the menu is open.
		guiStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 0.75f);
		
		guiStyle.alignment = TextAnchor.MiddleLeft;
	}
	
	/// <summary>
	/// Draw victory screen
	/// </summary>
	private void Victory() {
		// A square sized from the screen height and centered horizontally: on 1280×720 it is 504
		// pixels wide and starts at x 388.
		GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.35f, Screen.height * 0.15f, Screen.height * 0.7f, Screen.height * 0.7f), Settings.Lang.Victory, guiStyle);
	}
	
	/// <summary>
	/// Draw too bad screen
	/// </summary>
	private void TooBad() {
		// The same box as Victory, holding the defeat text.
		GUI.Box (new Rect (Screen.width * 0.5f - Screen.height * 0.35f, Screen.height * 0.15f, Screen.height * 0.7f, Screen.height * 0.7f), Settings.Lang.TooBad, guiStyle);
	}
	
	/// <summary>
	/// Shows explanation of the button the mouse is hovering over
	/// </summary>
	private void Tooltip() {
		// Each case draws a button icon at the bottom right with its label to the left; "Menu" and
		// "Painting" show the same pair, and an unmatched string draws nothing.
		switch (toolTip) {
		case "MagicPlateBox":
			GUI.Box(new Rect (Screen.width * 0.89f, Screen.height - Screen.width * 0.0925f, Screen.width * 0.06f, Screen.width * 0.06f), SpriteManager.buttonR, guiStyle);
			GUI.Box (new Rect (Screen.width * 0.675f, Screen.height - Screen.width * 0.0925f, Screen.width * 0.2f, Screen.width * 0.06f), Settings.Lang.move, guiStyle);
			break;
		
		case "Enter":
			GUI.Box(new Rect (Screen.width * 0.89f, Screen.height - Screen.width * 0.0925f, Screen.width * 0.06f, Screen.width * 0.06f), SpriteManager.buttonLUp, guiStyle);
            GUI.Box(new Rect (Screen.width * 0.675f, Screen.height - Screen.width * 0.0925f, Screen.width * 0.2f, Screen.width * 0.06f), Settings.Lang.enter, guiStyle);
			break;
		
		case "Return":
			GUI.Box(new Rect (Screen.width * 0.89f, Screen.height - Screen.width * 0.0925f, Screen.width * 0.06f, Screen.width * 0.06f), SpriteManager.buttonLDown, guiStyle);
            GUI.Box(new Rect (Screen.width * 0.675f, Screen.height - Screen.width * 0.0925f, Screen.width * 0.2f, Screen.width * 0.06f), Settings.Lang.back, guiStyle);
			break;

        case "Menu":
			GUI.Box(new Rect (Screen.width * 0.89f, Screen.height - Screen.width * 0.0925f, Screen.width * 0.06f, Screen.width * 0.06f), SpriteManager.buttenU, guiStyle);
            GUI.Box(new Rect (Screen.width * 0.675f, Screen.height - Screen.width * 0.0925f, Screen.width * 0.2f, Screen.width * 0.06f), Settings.Lang.select, guiStyle);
			break;

        case "Painting":
			GUI.Box(new Rect (Screen.width * 0.89f, Screen.height - Screen.width * 0.0925f, Screen.width * 0.06f, Screen.width * 0.06f), SpriteManager.buttenU, guiStyle);
            GUI.Box(new Rect (Screen.width * 0.675f, Screen.height - Screen.width * 0.0925f, Screen.width * 0.2f, Screen.width * 0.06f), Settings.Lang.select, guiStyle);
			break;
		
		case "Locked":
			GUI.Box(new Rect (Screen.width * 0.89f, Screen.height - Screen.width * 0.0925f, Screen.width * 0.06f, Screen.width * 0.06f), SpriteManager.locked, guiStyle);
            GUI.Box(new Rect (Screen.width * 0.675f, Screen.height - Screen.width * 0.0925f, Screen.width * 0.2f, Screen.width * 0.06f), Settings.Lang.locked, guiStyle);
			break;
		}
	}
}
