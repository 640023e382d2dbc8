using UnityEngine;
using System.Collections;

/// <summary>
/// Throws a player up with strentgh; the pad squashes and springs back.
/// </summary>
public class JumpPad : MonoBehaviour {
	public float strentgh = 35f;

	public IEnumerator Animate() {
		Vector3 scale = transform.localScale;
		transform.localScale = new Vector3(scale.x, scale.y * 0.5f, scale.z);
		for (float f = 0; f < 0.25f; f += Time.smoothDeltaTime) {
			yield return null;
		}
		transform.localScale = scale;
	}
}
