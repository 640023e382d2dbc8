/*
 * Platform that, once Fall is started, tints red over about a second and then drops. After
 * dropping it snaps back and blinks as it reappears. The falling flag is shared by Fall, Flicker
 * and the trigger handler. Fall checks it to ignore repeat calls and to stop early. Flicker clears
 * it, and a collider named "die" clears it to end a drop.
 */
using UnityEngine;
using System.Collections;

public class FallingBox : MonoBehaviour {
    protected Vector3 basePosition;
    protected bool falling = false;

    private void Start() {
        this.basePosition = this.transform.position;
    }

    public virtual IEnumerator Fall() {
        // Calls made while the box is already falling return at once.
        if (this.falling) {
            yield break;
        }
        this.falling = true;
        float i = 0f;
        // Runs about one second, moving the colour 10% of the way toward pink each frame.
        while (i < 1f) {
            this.GetComponent<Renderer>().material.color = Color.Lerp(this.GetComponent<Renderer>().material.color, new Color(1f, .5f, .5f), .1f);
            yield return null;
            i += Time.smoothDeltaTime;
        }
        this.GetComponent<Renderer>().material.color = new Color(1f, .5f, .5f);
        // Drops 9 units per second until 45 units below the base, about 5 seconds, or until
        // falling is cleared.
        while (this.basePosition.y - this.transform.position.y < 45f && this.falling) {
            this.transform.position += Vector3.down * 9f * Time.smoothDeltaTime;
            yield return null;
        }
        StartCoroutine(this.Flicker());
        yield return null;
    }

    protected virtual IEnumerator Flicker() {
        this.transform.position = this.basePosition;
        this.falling = false;
        this.GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f));
        yield return null;
        // Four toggles at 0.25-second steps leave a visible renderer visible again after 1 second.
        for (int i = 0; i < 4; i++) {
            yield return new WaitForSeconds(.25f);
            if (this.GetComponent<Renderer>().enabled) {
                this.GetComponent<Renderer>().enabled = false;
            } else {
                this.GetComponent<Renderer>().enabled = true;
            }
            // If Fall restarts mid-blink, the renderer is forced visible and blinking stops.
            if (this.falling) {
                this.GetComponent<Renderer>().enabled = true;
                yield break;
            }
        }
        yield return null;
    }

    private void OnTriggerEnter(Collider col) {
        // Matches the collider's name, ignoring case, not its tag.
        if (col.gameObject.name.ToLower().Equals("die")) {
            this.falling = false;
        }
    }
}
