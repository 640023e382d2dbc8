/*
 * Base event whose Happen recolours the renderer blue; subclasses override Happen with their own
 * reactions.
 */
using UnityEngine;

public class Event : MonoBehaviour {
	public virtual void Happen () {
		GetComponent<Renderer>().material.color = new Color(0f, 0f, 1f, 1f);
	}
}
