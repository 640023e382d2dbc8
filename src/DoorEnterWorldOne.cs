/*
 * Door that teleports like DoorEnter and, when no levels are finished yet, spawns an object named
 * "Diamond" two units above itself.
 */
using UnityEngine;

public class DoorEnterWorldOne : DoorEnter {
    public GameObject diamond;

    private void Start() {
        if (LevelManager.finishedLevels == 0) {
            Object o = Object.Instantiate(diamond, transform.position + Vector3.up * 2f, transform.rotation);
            o.name = "Diamond";
        }
    }
}
