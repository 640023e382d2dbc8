using UnityEngine;
using System.Collections;

/// <summary>
/// Walker that jumps over obstacles when grounded and turns if it hits one while falling; it only
/// hurts players from behind.
/// </summary>
public class Jabber : MonoBehaviour {
	
	private float speed;	//each enemy actual speed
	public float moveSpeed = 2;// how fast we walk
	public float runSpeed = 8; //how fast we run
	public float rotationSpeed = 7.5f; //turning speed
	public float rayLength = 1.5f; // our ray for detection

	public float gravity = 45; // how fast does it fall
	
	private bool rotating;	//are we turning?
	private Vector3 velocity;
	
	private RaycastHit hit; // our raycast
	public bool dead = false; // is it dead?
	private float deadTimer; //how long are we dead
	
	private CharacterController controller;
	
	void Awake () {
		controller = GetComponent<CharacterController>();
		// The walk animation plays faster when the enemy moves faster.
		GetComponent<Animation>()["JabberWalk"].speed = moveSpeed; // value whose we multiply animation speed by
		speed = moveSpeed;
	}
	
	void Update (){
		if(!dead)
			Move ();
		else
			Die ();
		
	}
	
	
	void Move () {
		transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Round(transform.position.z));
		
		velocity.y -= Time.smoothDeltaTime * gravity;
		if(controller.isGrounded)
		{
			// fall on ground
			velocity.y = -Time.smoothDeltaTime * gravity;
			GetComponent<Animation>().Play("JabberWalk");
		}

		// Only solid colliders count as obstacles here.
		if(Physics.Raycast(transform.position + controller.center, Vector3.left * speed, out hit, rayLength) && !hit.collider.isTrigger){
			// if I detect an obstacles, jump if its on ground, turn when I am in the air
			if(controller.isGrounded){
				// JUMP
				if(!rotating)
					velocity.y = 20;
			}
			else
			{
				if(velocity.y < 0) // if I'm falling, turn around
				{
					Turn();
				}
			}
		}
		
		if(Physics.Raycast(transform.position + controller.center, Vector3.left * -speed, out hit, rayLength)){ //raycast backwards
			if(hit.collider.gameObject.tag.Equals("Player")){ //if I detect a player, hurt it
				
				hit.collider.gameObject.BroadcastMessage("OnHurt", transform.position);
			}
			
			
		}
		velocity.x = -speed;
		controller.Move(velocity * Time.smoothDeltaTime); // move using character controller -- implement gravity, handle wall collision
	}
	
	public void Turn() {
		if(!rotating){
			speed = - speed;
			rotating = true;
			if(speed > 0){
				StartCoroutine(Rotation(270));
			}
			else{
				StartCoroutine(Rotation(90));
			}
		}
	}
	
	IEnumerator Rotation (float dir) {
		
		// A 2 degree tolerance, after which the angle snaps to the target exactly, so the loop
		// always ends with a clean heading.
		while(Mathf.Abs (dir - transform.eulerAngles.y) > 2f){
			// Time-scaled easing; with rate 7.5 and a 0.02 s frame, each step covers 15% of the
			// remaining angle.
			transform.eulerAngles = transform.eulerAngles +  (Vector3.up * dir - transform.eulerAngles) * rotationSpeed * Time.smoothDeltaTime;
			
			yield return null;
		}
		transform.eulerAngles = new Vector3(0, dir, 0);
		rotating = false;
		yield return null;
	}
	
	void OnTriggerEnter(Collider col) {
		
		if(col.gameObject.name.ToLower().Equals("turn")){ //if I enter turn collider
			Turn();
		}
		
	}
	
	void Die () {
		GetComponent<Animation>().Play("JabberDie");
		deadTimer += Time.smoothDeltaTime;
		if(deadTimer >= 0.3f){
			Destroy (gameObject);
		}
	}
}
