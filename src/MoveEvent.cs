/*
 * Moves the object endlessly in a fixed direction once the event happens.
 */
using UnityEngine;
using System.Collections;

public class MoveEvent : Event {
    public Vector3 direction = Vector3.up;

    public override void Happen() {
        StartCoroutine(Move());
    }

    public IEnumerator Move() {
        while (true) {
            // Translate without a Space argument moves in the object's local axes, at direction
            // units per second.
            transform.Translate(direction * Time.smoothDeltaTime);
            yield return null;
        }
    }
}
