using UnityEngine;

/// <summary>
/// One screen overlay colour for the whole game, faded over time, and the player's walk into a
/// door.
/// </summary>
public class PlayerAnimations : MonoBehaviour {
	private static Color fadeFrom = Color.clear;
	private static Color fadeTo = Color.clear;
	private static float fadeStart;
	private static float fadeTime;

	/// <summary>
	/// Fades from the current colour to the given one over the seconds of game time.
	/// </summary>
	public static void StartFade(Color color, float seconds) {
		fadeFrom = GetScreenOverlayColor();
		fadeTo = color;
		fadeStart = Time.time;
		fadeTime = seconds;
	}

	public static void SetScreenOverlayColor(Color color) {
		fadeFrom = color;
		fadeTo = color;
		fadeTime = 0f;
	}

	/// <summary>
	/// A finished fade gives its target exactly, so HUDManager can test for clear.
	/// </summary>
	public static Color GetScreenOverlayColor() {
		float t = fadeTime > 0f ? (Time.time - fadeStart) / fadeTime : 1f;
		if (t >= 1f) {
			return fadeTo;
		}
		return Color.Lerp(fadeFrom, fadeTo, t);
	}

	private void OnGUI() {
		GUI.depth = -10000;
		GUI.color = GetScreenOverlayColor();
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), Texture2D.whiteTexture);
		GUI.color = Color.white;
	}

	/// <summary>
	/// Runs into the door, facing away from the camera.
	/// </summary>
	public void StartWalking() {
		GetComponent<Animation>().Play("run");
		transform.eulerAngles = new Vector3(0f, 0f, 0f);
	}

	public void StopWalking() {
		GetComponent<Animation>().Play("idle");
	}
}
