/*
 * Oscillates the object around its starting position on each axis independently, as a sine of time
 * scaled by per-axis speed and distance.
 */
using UnityEngine;

public class BoxMoveSine : MonoBehaviour {
    public Vector3 speed;
    public Vector3 distance;
    private Vector3 newPosition;
    private Vector3 basePosition;

    private void Start() {
        this.newPosition = Vector3.zero;
        this.basePosition = this.transform.position;
        // Converts speed from cycles per second to radians per second: speed.x 0.5 gives a
        // 2-second period.
        this.speed *= 2f * Mathf.PI;
    }

    private void Update() {
        // Axes with zero or negative speed keep offset 0, because newPosition starts at zero.
        if (this.speed.x > 0f) {
            this.newPosition.x = this.distance.x * Mathf.Sin(Time.time * this.speed.x);
        }
        if (this.speed.y > 0f) {
            this.newPosition.y = this.distance.y * Mathf.Sin(Time.time * this.speed.y);
        }
        if (this.speed.z > 0f) {
            this.newPosition.z = this.distance.z * Mathf.Sin(Time.time * this.speed.z);
        }
        this.transform.position = this.basePosition + this.newPosition;
    }
}
