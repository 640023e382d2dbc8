/*
 * Door that teleports players like DoorEnter but shows no tooltip and leaves the tooltip untouched
 * on exit.
 */
using UnityEngine;

public class DoorEnterSecret : DoorEnter {
    protected override void SetToolTip() { }

    protected override void OnTriggerExit() { }
}
