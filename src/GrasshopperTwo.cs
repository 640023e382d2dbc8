/*
 * Walking enemy that falls under gravity and turns at walls and at objects named turn. It hurts
 * the player on contact in front or behind, and fires bulletObject toward a player seen within
 * 12.5 units. Unlike Enemy, it fetches its CharacterController and applies movement inside Move.
 * Dead ones are destroyed after 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class GrasshopperTwo : MonoBehaviour {

	private float speed;		//each enemy actual speed
	public float moveSpeed = 2;
	public float runSpeed = 8;
	public float rotationSpeed = 0.1f;
	
	public float gravity = 20;
	
	private bool rotating;
	private Vector3 velocity;
	public bool dead = false;
	private float deadTimer;

	public Object  bulletObject;
	private float bulletTimer;
	
	void Awake () {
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
		
		CharacterController c = GetComponent<CharacterController>();
		
		velocity.y -= Time.smoothDeltaTime * gravity;
		// When grounded, vertical speed is set to a small downward value instead of accumulating,
		// so the controller keeps being pushed onto the ground.
		if(c.isGrounded)
		{
			// fall on ground
			velocity.y = -Time.smoothDeltaTime * gravity;
		}
		GetComponent<Animation>().Play("grasshopper_walk");
		RaycastHit hit;
		if(Physics.Raycast(transform.position, Vector3.left * speed, out hit, 12.5f)){
			if(hit.collider.gameObject.tag.Equals("Player")){
				
				// Shots come at most every 0.5 seconds. Because bulletTimer resets to 0.2 whenever
				// the player isn't seen, the first shot comes about 0.3 seconds after the player
				// enters the ray.
				if(bulletTimer > .5f)
				{
					Quaternion q = new Quaternion(-speed,0,0,0);
					Instantiate(bulletObject, transform.position + Vector3.left*speed*0.5f, q);
					bulletTimer = 0;
				}
				else
				{
					bulletTimer += Time.smoothDeltaTime;
					
				}
				
				if(hit.distance < 1){
					hit.collider.gameObject.BroadcastMessage("OnHurt", transform.position);
				}
			}
			else if(!hit.collider.isTrigger){
				if(hit.distance < 1.5f){
					Turn();
				}
			}
			else
			{
				bulletTimer = .2f;
			}
		}
		else
		{
			bulletTimer = .2f;
		}
		
		// The backward ray is only one unit long, so only a player right behind turns the
		// grasshopper and is hurt.
		if(Physics.Raycast(transform.position, Vector3.left * -speed, out hit, 1)){
			if(hit.collider.gameObject.tag.Equals("Player")){
				Turn();
				hit.collider.gameObject.BroadcastMessage("OnHurt", transform.position);
			}
			
			
		}
		velocity.x = -speed;
		c.Move(velocity * Time.smoothDeltaTime);
	}
	
	void Turn() {
		if(!rotating){
			speed = - speed;
			rotating = true;
			if(speed > 0)
				StartCoroutine(Rotation(270));
			else
				StartCoroutine(Rotation(90));
		}
		
	}
	
	IEnumerator Rotation (float dir) {
		while(Mathf.Abs(dir - transform.eulerAngles.y) > .5f){
			transform.eulerAngles = new Vector3(0, (1-rotationSpeed)*transform.eulerAngles.y + rotationSpeed*dir, 0);
			yield return null;
		}
		rotating = false;
		yield return null;
	}
	
	void OnTriggerEnter(Collider col) {
		
		if(col.gameObject.name.ToLower().Equals("turn"))
			Turn();
		
	}
	
	void Die () {
		GetComponent<Animation>().Play("grasshopper_die");
		deadTimer += Time.smoothDeltaTime;
		if(deadTimer >= 0.3f){
			Destroy (gameObject);
		}
	}
}
