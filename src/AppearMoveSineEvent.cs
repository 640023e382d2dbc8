/*
 * Moves the object in a circle around the point where it stands when Move begins, with the radius
 * growing from zero up to the Inspector value. Once the radius is reached, the object keeps
 * circling at that radius. Start stores that value and zeroes the radius, so Start must run before
 * Move.
 */
using System.Collections;
using UnityEngine;

public class AppearMoveSineEvent : MoveSineEvent {
    private float maxRadius;
    
	public override void Start () {
        this.maxRadius = this.radius;
        this.radius = 0f;
    }

    public override IEnumerator Move() {
        this.center = this.transform.position;
        // Each frame closes a smoothDeltaTime share of the remaining gap. With maxRadius 2, radius
        // 0 and a frame of 0.02 s, the radius becomes 0.04. The loop ends within 0.05 of the
        // target, and the next line snaps it exactly.
        while (Mathf.Abs(this.maxRadius - this.radius) > .05f) {
            this.radius += (this.maxRadius - this.radius) * Time.smoothDeltaTime;
            this.pos.x = this.radius * Mathf.Cos(Mathf.PI * this.speed * Time.time);
            this.pos.y = this.radius * Mathf.Sin(Mathf.PI * this.speed * Time.time);
            this.transform.position = this.pos + this.center;
            yield return null;
        }
        this.radius = this.maxRadius;
        float totalSpeed = this.speed * Mathf.PI;
        while (true) {
            this.pos.x = this.radius * Mathf.Cos(totalSpeed * Time.time);
            this.pos.y = this.radius * Mathf.Sin(totalSpeed * Time.time);
            this.transform.position = this.pos + this.center;
            yield return null;
        }
    }
}
