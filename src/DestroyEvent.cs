/*
 * Removes its game object when the event happens.
 */
using UnityEngine;

public class DestroyEvent : Event {
    public override void Happen() {
        Destroy(this.gameObject);
    }
}
