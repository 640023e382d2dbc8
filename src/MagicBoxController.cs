using UnityEngine;

/// <summary>
/// A magic plate: while a player stands on it, the right stick moves box inside zone.
/// </summary>
public class MagicBoxController : MonoBehaviour {
	public float friction = 5f;
	public float speed = 5f;
	public GameObject box;
	public Rect zone;
}
