/*
 * Swaps the renderer to inMaterial while a Player-tagged collider stays inside the trigger. It
 * restores the material it started with once a collider leaves.
 */
using UnityEngine;

public class BoxSecret : MonoBehaviour {
    public Material inMaterial;
    private Material outMaterial;
    private bool entered;

    private void Start() {
        this.outMaterial = this.GetComponent<Renderer>().material;
    }

    private void Update() {
        this.GetComponent<Renderer>().material = this.entered ? this.inMaterial : this.outMaterial;
    }

    private void OnTriggerStay(Collider other) {
        if (other.gameObject.tag.Equals("Player")) {
            this.entered = true;
        }
    }

    /// <summary>
    /// Any collider leaving clears the flag. If the player is still inside, the next OnTriggerStay
    /// sets it again.
    /// </summary>
    private void OnTriggerExit(Collider other) {
        this.entered = false;
    }
}
