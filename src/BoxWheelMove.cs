/*
 * Moves the object around a circle of the given radius, centred on its starting position, in the
 * x–y plane.
 */
using UnityEngine;

public class BoxWheelMove : MonoBehaviour {
    public float speed;
    public float radius;
    private Vector3 newPosition;
    private Vector3 basePosition;

    private void Start() {
        this.newPosition = Vector3.zero;
        this.basePosition = this.transform.position;
        // Turns speed into radians per second relative to the radius, so one lap takes
        // radius/speed seconds. For example, speed 1 and radius 3 give a 3-second lap.
        this.speed *= 2f * Mathf.PI / this.radius;
    }

    private void Update() {
        this.newPosition.y = this.radius * Mathf.Sin(Time.time * this.speed);
        this.newPosition.x = this.radius * Mathf.Cos(Time.time * this.speed);
        this.transform.position = this.basePosition + this.newPosition;
    }
}
