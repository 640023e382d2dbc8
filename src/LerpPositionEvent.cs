/*
 * Glides the object toward a target transform when the event happens, then snaps onto it.
 */
using UnityEngine;
using System.Collections;

public class LerpPositionEvent : Event {
    public Transform target;
    public float speed = 2.5f;

    public override void Happen() {
        StartCoroutine(this.LerpPosition());
    }

    private IEnumerator LerpPosition() {
        while (Vector3.Distance(this.transform.position, this.target.position) > 0.05f) {
            // Each frame covers a speed×smoothDeltaTime share of the remaining distance. At speed
            // 2.5 and 0.02-second frames, that is 5% per frame. The loop ends within 0.05 units of
            // the target.
            this.transform.position = (1 - this.speed * Time.smoothDeltaTime) * this.transform.position + this.speed * Time.smoothDeltaTime * this.target.position;
            yield return null;
        }
        this.transform.position = this.target.position;
    }
}
