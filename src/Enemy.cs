/*
 * Base for walking enemies. Each frame a living enemy walks along x at speed and raycasts ahead
 * and behind, either to hurt the player or to turn at walls and other monsters. A dead one plays
 * its death animation and is destroyed after 0.3 seconds. Move only sets velocity; ApplyMovement
 * then applies it, and subclasses can override that along with the ray, hurt, turn and trigger
 * hooks.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
	
	public float defaultSpeed = 2;		//each enemy speed
	public float rotationSpeed = 0.1f; //turning speed

	public float gravity = 45; // how fast does it fall
	
	public bool dead = false; // is it dead?
	
	public float touchDistance = 1.5f;
	public float seeDistance = 12.5f;
	
	public string walkAnimation;
	public string dieAnimation;
	
	protected float speed;		//each enemy actual speed
	
	protected bool rotating;	//are we turning?
		
	protected Vector3 velocity;
	
	protected CharacterController controller;
	protected RaycastHit hit; // our raycast
	protected float deadTimer; //how long are we dead
	
	public virtual void Awake(){
		speed = defaultSpeed;
		controller = GetComponent<CharacterController>();
	}
	
	void Update (){
		if(!dead)
			Move ();
		else
			Die ();
		ApplyMovement();
	}
	
	void Move () {
		// Snaps z to the nearest whole number so the enemy stays on an integer depth lane.
		transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Round(transform.position.z));
		
		if(!walkAnimation.Equals(string.Empty))
			GetComponent<Animation>().Play(walkAnimation);
		
		if(CastRay()){
			if(hit.collider.gameObject.tag.Equals("Player")){
				if(hit.distance < touchDistance){
					SendHurt( hit.collider.gameObject);
				}
			}
			else if(!hit.collider.isTrigger || hit.collider.gameObject.tag.Equals("Monster")){
				if(hit.distance < touchDistance){
					Turn();
				}
			}
		}
		if(CastRayBackWards()){
			if(hit.collider.gameObject.tag.Equals("Player")){
				Turn();
				hit.collider.gameObject.BroadcastMessage("OnHurt", transform.position);
			}

		}
		velocity.x = -speed;
	}
	
	public virtual void SendHurt(GameObject gameObject){
		
		gameObject.BroadcastMessage("OnHurt", transform.position);
		
	}
	
	public virtual bool CastRay(){
		// The ray direction follows the sign of speed, matching velocity.x = -speed, so positive
		// speed looks and walks toward -x.
		return Physics.Raycast(transform.position + controller.center, Vector3.left * speed, out hit, seeDistance);
		
	}
	public virtual bool CastRayBackWards(){
		return Physics.Raycast(transform.position + controller.center, Vector3.left * -speed, out hit, touchDistance);
		
	}
	public virtual void ApplyMovement(){
		controller.Move(velocity * Time.smoothDeltaTime);
	}
	public virtual void Turn() {
		// The rotating flag ignores further turns until Rotate finishes, so speed can't be flipped
		// again mid-rotation.
		if(!rotating){
			speed = - speed;
			rotating = true;
			if(speed > 0)
				StartCoroutine(Rotate(270));
			else
				StartCoroutine(Rotate(90));
		}
	}
	
	IEnumerator Rotate (float dir) {
		// Each frame moves yaw by rotationSpeed (10%) of the remaining gap; from 90 to 270 that
		// takes about 56 frames to get within 0.5 degrees.
		while(Mathf.Abs(dir - transform.eulerAngles.y) > 0.5f){
			transform.eulerAngles = new Vector3(0, (1-rotationSpeed)*transform.eulerAngles.y + rotationSpeed*dir, 0);
			yield return null;
		}
		rotating = false;
		yield return null;
	}
	
	public virtual void OnTriggerEnter(Collider col) {
		
		if(col.gameObject.name.ToLower().Equals("turn"))
			Turn();
		
	}
	
	public virtual void Die () {
		if(!dieAnimation.Equals(string.Empty))
			GetComponent<Animation>().Play(dieAnimation);
		deadTimer += Time.smoothDeltaTime;
		if(deadTimer >= 0.3f){
			Destroy (gameObject);
		}
	}
}
