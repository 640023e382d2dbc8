/*
 * Enemy variant that moves its transform directly instead of through the CharacterController, and
 * turns and hurts the player on touching its trigger.
 */
using UnityEngine;

public class Spoofy : Enemy {
	
	public override void ApplyMovement(){
		transform.position += velocity * Time.smoothDeltaTime;
	}
	
	public override void OnTriggerEnter(Collider col) {
		
		base.OnTriggerEnter(col);
		
		if( col.tag.Equals("Player") )
		{
			Turn();
			SendHurt(col.gameObject);
			return;
		}
		
	}
}
