/*
 * Circles the object around the position it had at Start once the event happens. It keeps circling
 * forever, with the Inspector radius and speed read every frame.
 */
using UnityEngine;
using System.Collections;

public class MoveSineEvent : Event {
    [Range(-10f, 10f)]
    public float radius = 1f;
    [Range(0f, 10f)]
    public float speed = 1f;
    protected Vector3 pos;
    protected Vector3 center;

    public virtual void Start() {
        this.center = this.transform.position;
    }

    public override void Happen() {
        StartCoroutine(this.Move());
    }

    public virtual IEnumerator Move() {
        while (true) {
            // Dividing by radius makes speed the travel along the circle, π×speed units per
            // second. Radius 1 and speed 1 give a 2-second lap.
            this.pos.x = this.radius * Mathf.Cos(Mathf.PI * this.speed / this.radius * Time.time);
            this.pos.y = this.radius * Mathf.Sin(Mathf.PI * this.speed / this.radius * Time.time);
            this.transform.position = this.pos + this.center;
            yield return null;
        }
    }
}
