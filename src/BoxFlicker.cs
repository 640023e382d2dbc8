/*
 * Toggles a box between a lit state and a dark state forever. Each change swaps its material,
 * enables or disables its collider, and switches an optional Light. An optional start delay holds
 * the box dark and solid-less first. Change reschedules itself after each phase, so one coroutine
 * chain drives the whole cycle.
 */
using UnityEngine;
using System.Collections;

public class BoxFlicker : MonoBehaviour {
    public float delayTime = 0f;
    public float lightTime = 200f;
    public float darkTime = 200f;
    public bool lightOn = true;
    public Material onMaterial;
    public Material offMaterial;
    private Light lighting;

    private IEnumerator Start() {
        lighting = this.GetComponent<Light>();
        if (delayTime > 0f) {
            this.GetComponent<Renderer>().material = offMaterial;
            this.GetComponent<Collider>().enabled = false;
            if (lighting != null) {
                lighting.enabled = false;
            }
            yield return new WaitForSeconds(delayTime);
        }
        StartCoroutine(Change());
    }

    private IEnumerator Change() {
        // The flag flips before it is applied, so a box starting with lightOn true begins in its
        // dark phase.
        lightOn = !lightOn;
        this.GetComponent<Renderer>().material = lightOn ? onMaterial : offMaterial;
        this.GetComponent<Collider>().enabled = lightOn;
        if (lighting != null) {
            lighting.enabled = lightOn;
        }
        // Times are in hundredths of a second: the default 200 gives a 2-second phase.
        yield return new WaitForSeconds((lightOn ? lightTime : darkTime) / 100f);
        StartCoroutine(Change());
    }

    /// <summary>
    /// Runs in the editor as well, so the scene view previews the material and light for the
    /// current lightOn value.
    /// </summary>
    private void OnDrawGizmos() {
        this.GetComponent<Renderer>().material = lightOn ? onMaterial : offMaterial;
        lighting = this.GetComponent<Light>();
        if (lighting != null) {
            lighting.enabled = lightOn;
        }
    }
}
