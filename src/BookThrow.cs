/*
 * Plays the "book_jump_player" animation clip when Throw is called, but only while the Animation
 * component is enabled.
 */
using UnityEngine;

public class BookThrow : MonoBehaviour {
    public Transform target;

    public void Throw() {
        if (GetComponent<Animation>().enabled) {
            GetComponent<Animation>().Play("book_jump_player");
        }
    }
}
