/*
 * Maps named axes and buttons to OuyaSDK gamepad input once the SDK reports its IAP initialisation
 * complete. Before that it falls back to Unity's Input for the same name and ignores the player
 * index.
 */
using UnityEngine;

/// <summary>
/// Input manager to handle gamepads
/// </summary>
public static class InputManager {
	//	Get gamepad or keyboard axis
	public static float GetAxis (string inputName, int player)	{
		// The check runs on every call, so input changes source as soon as the SDK finishes
		// initialising.
		if (OuyaSDK.isIAPInitComplete ())	{
			switch (inputName)	{
				case "Horizontal": return OuyaSDK.OuyaInput.GetAxis (player, 0);
				// Vertical axes have their sign flipped, and unknown names read 0.
				case "Vertical": return -OuyaSDK.OuyaInput.GetAxis (player, 1);
				case "RHorizontal": return OuyaSDK.OuyaInput.GetAxis (player, 11);
				case "RVertical": return -OuyaSDK.OuyaInput.GetAxis (player, 14);
				default: return 0;
			}
		} else {
			return Input.GetAxisRaw (inputName);
		}
	}
	
	//	Get gamepad or keyboard button
	public static bool GetButton (string inputName, int player) {
		if (OuyaSDK.isIAPInitComplete ()) {
			switch (inputName) {
				case "Jump": return OuyaSDK.OuyaInput.GetButton (player, 96);
				case "Run": return OuyaSDK.OuyaInput.GetButton (player, 99);
				case "Menu": return OuyaSDK.OuyaInput.GetButton (player, 100);
				default: return false;
			}
		} else {
			return Input.GetButton (inputName);
		}
	}
	
	//	Get gamepad or keyboard button down
	public static bool GetButtonDown (string inputName, int player) {
		if (OuyaSDK.isIAPInitComplete ()) {
			switch (inputName) {
				case "Jump": return OuyaSDK.OuyaInput.GetButtonDown (player, 96);
				case "Run": return OuyaSDK.OuyaInput.GetButtonDown (player, 99);
				case "Menu": return OuyaSDK.OuyaInput.GetButtonDown (player, 100);
				default: return false;
			}
		} else {
			return Input.GetButtonDown (inputName);
		}
	}
}
