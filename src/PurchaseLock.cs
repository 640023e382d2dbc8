/*
 * Removes its object once the game is marked purchased, or at once on platforms other than
 * Android.
 */
using UnityEngine;

public class PurchaseLock : MonoBehaviour {
	private void Update () {
		if (MainMneu.purchasedGame || Application.platform != RuntimePlatform.Android) {
			Destroy(this.gameObject);
		}
	}
}
