/*
 * Drops the object 4 units per second, frame-rate scaled, and destroys it once its y falls below
 * -5.
 */
using UnityEngine;

public class BoxFall : MonoBehaviour {
    private void Update() {
        this.transform.position += 4f * Vector3.down * Time.smoothDeltaTime;
        if (this.transform.position.y < -5f) {
            Destroy(this.gameObject);
        }
    }
}
