/*
 * Destroys its own game object on the first frame it updates.
 */
using UnityEngine;

public class WebLock : MonoBehaviour {
	private void Update () {
		Destroy(this.gameObject);
	}
}
