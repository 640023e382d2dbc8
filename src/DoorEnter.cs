/*
 * Teleports every created player to a target transform when one player pushes up inside the door
 * trigger. While the player is inside, the component shows an "Enter" tooltip. Entering starts the
 * walk animation and a fade to black, then disables all player controls. A coroutine then places
 * players side by side at the target, restores control and fades back in. The entering flag stops
 * a second entry from starting while one is in progress. Subclasses can replace the tooltip and
 * exit handling.
 */
using UnityEngine;
using System.Collections;

public class DoorEnter : MonoBehaviour {
    public Transform target;
    private Vector3 targetPosition;
    private bool entering = false;
    private Collider player;

    /// <summary>
    /// Called every physics step while a collider is inside, so the tooltip is refreshed
    /// continuously.
    /// </summary>
    private void OnTriggerStay(Collider other) {
        if (other.gameObject.tag.Equals("Player")) {
            PlayerControlTwo ctrl = other.GetComponent<PlayerControlTwo>();
            this.SetToolTip();
            if (InputManager.GetAxis("Vertical", ctrl.playerNumber) > .5f) {
                this.player = other;
                PlayerAnimations anim = this.player.GetComponent<PlayerAnimations>();
                if (!this.entering) {
                    anim.StartWalking();
                    PlayerAnimations.StartFade(new Color(0f, 0f, 0f, 1f), 2f);
                    foreach (GameObject target in PlayerManager.CreatedPlayers) {
                        target.gameObject.GetComponent<PlayerControlTwo>().enabled = false;
                    }
                    this.entering = true;
                    StartCoroutine(this.WhileDoorEntering());
                }
            }
        }
    }

    protected virtual void SetToolTip() {
        HUDManager.toolTip = "Enter";
    }

    /// <summary>
    /// In this coroutine, this.target is the destination field, while the loop variables named
    /// target are player objects.
    /// </summary>
    private IEnumerator WhileDoorEntering() {
        yield return new WaitForSeconds(1f);
        this.targetPosition = this.target.position;
        foreach (GameObject target in PlayerManager.CreatedPlayers) {
            target.transform.position = this.targetPosition;
            // Players are spaced one unit apart along x: the first at the target, the second one
            // unit right, and so on.
            this.targetPosition += Vector3.right;
            PlayerAnimations anim = target.GetComponent<PlayerAnimations>();
            anim.StopWalking();
        }
        yield return new WaitForSeconds(1.5f);
        foreach (GameObject target in PlayerManager.CreatedPlayers) {
            PlayerControlTwo ctrl = target.gameObject.GetComponent<PlayerControlTwo>();
            ctrl.enabled = true;
        }
        this.entering = false;
        PlayerAnimations.StartFade(new Color(0f, 0f, 0f, 0f), .5f);
    }

    /// <summary>
    /// Any collider leaving clears the tooltip, not only a player.
    /// </summary>
    protected virtual void OnTriggerExit() {
        HUDManager.toolTip = string.Empty;
    }
}
