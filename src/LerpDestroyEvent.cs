/*
 * Shrinks the object when the event happens and destroys it once it is small enough.
 */
using UnityEngine;
using System.Collections;

public class LerpDestroyEvent : Event {
    public float scaleTime = 1f;

    public override void Happen() {
        StartCoroutine(this.Destroy());
    }

    public IEnumerator Destroy() {
        // Shrinks all axes by scaleTime per second until x reaches 0.1 or less. From scale 1 at
        // scaleTime 1, this takes about 0.9 seconds.
        while (this.transform.localScale.x > .1f) {
            this.transform.localScale -= Vector3.one * this.scaleTime * Time.smoothDeltaTime;
            yield return null;
        }
        Destroy(this.gameObject);
        yield return null;
    }
}
