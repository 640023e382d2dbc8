/*
 * Holds movement tuning values as inspector fields; its Start and Update are empty.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public float playerSpeed = 9f;
	public float runSpeed = 12f;
	public float jumpSpeed = 23.5f;
	public float gravity = 45f;
	public float afterHitForceDown = 5.0f;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
