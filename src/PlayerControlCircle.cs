/*
 * Moves a player along a horizontal circle around circleCenter with a CharacterController. Update
 * either glides the player toward a throw target, or runs Move. Move handles input, friction,
 * jumping, gravity, motion along the circle, staying at the circle's radius, facing and being
 * carried by a platform. Collision callbacks feed Move by setting a jump-pad bounce, starting
 * falling boxes and throw pads, and recording the platform underfoot. Between frames, velocity.y
 * holds units per second, while x and z hold this frame's displacement. A player other than 0 that
 * drifts too far from player 0 is pulled back by ThrowAtPlayer.
 */
using UnityEngine;
using System.Collections;

public class PlayerControlCircle : MonoBehaviour {
	public float circleRadius = 5f;
	public Vector3 circleCenter;
	
	public float walkSpeed = 0.22f;
	public float runSpeed = 0.3f;
	public float jumpSpeed = 23.5f;
	public float gravity = 45f;
	public float afterHitForceDown = 2f;
	
	public float rotationSpeed = 7.5f;
	/// <summary>
	/// This is the signed speed along the circle. Its sign comes from the horizontal input.
	/// </summary>
	private float playerSpeed;
	private float rotation;

	public float friction = 0.03f;
	
	/// <summary>
	/// The facing is 180 after right input and 0 after left input. It keeps its last value when
	/// there is no input.
	/// </summary>
	private float baserotation;
	/// <summary>
	/// True while the player is in the air from a jump, a bounce or a fall. While it is true, a new
	/// jump cannot start.
	/// </summary>
	private bool jumpEnabled;
	private bool jumpPad;
	private bool climbEnabled;
	/// <summary>
	/// See the overview for the units of each axis.
	/// </summary>
	private Vector3 velocity;
	private bool isClimbing;
	private GameObject climbableObject;
	public bool moveLocked;
	
	private bool thrownAtPlayer;
	/// <summary>
	/// Set on every player by OnThrow, so a single throw pad pulls every player toward the same target
	/// at once.
	/// </summary>
	private Transform throwTarget;
	private Vector3 throwPlayerPosition;

	public int playerNumber;
	public int soundVolume = 1;
	public AudioClip jumpSound;
	public AudioClip killSound;

	/// <summary>
	/// These values are recorded after each Move and compared on the next Move to carry the player
	/// along with the platform's motion and yaw.
	/// </summary>
	private Transform activePlatform;
	private Vector3 activeLocalPlatformPoint;
	private Vector3 activeGlobalPlatformPoint;
	private Quaternion activeLocalPlatformRotation;
	private Quaternion activeGlobalPlatformRotation;
	
	void Awake() {
		velocity = Vector3.zero;
		
		// Starts from a black screen and fades to clear over four seconds.
		PlayerAnimations.SetScreenOverlayColor(new Color (0, 0, 0, 1));
		PlayerAnimations.StartFade (new Color (0, 0, 0, 0), 4.0f);
	}
	
	// Use this for initialization
	public void Init (int playerNum) {
		playerNumber = playerNum;
	}
	
	void StopVelocity() {
		velocity = Vector3.zero;
	}
	
	/// <summary>
	/// Null slots in the player list are skipped.
	/// </summary>
	public static void OnThrow(Transform target) {
		foreach (GameObject player in PlayerManager.createdPlayers)
			if (player != null)
				player.GetComponent<PlayerControlCircle>().throwTarget = target;
	}
	
	void OnThrowStop() {
		if (!moveLocked)
			return;
		// Ends the throw with a strong downward speed so the player drops instead of hovering at
		// the target. Only this player's target is cleared, so the others glide on to their spots.
		velocity.y = -5f*gravity*Time.smoothDeltaTime;
		throwTarget = null;
	}
	
	// Update is called once per frame
	void Update () {
		if (throwTarget == null) {
			moveLocked = false;
			// While ThrowAtPlayer is running, Move is skipped so that input does not fight the
			// pull.
			if (thrownAtPlayer)
				return;
			Move();
			if (playerNumber > 1 && !GetComponent<PlayerHit>().dead) {
				// Players after the first who drift more than 25 units from player 0 get pulled
				// back. The checks skip this while player 0 is dead (its slot is null) or its position is
				// invalid.
				if (PlayerManager.createdPlayers[0] != null && !float.IsNaN(PlayerManager.createdPlayers[0].transform.position.x) && Vector3.Distance(PlayerManager.createdPlayers[0].transform.position, transform.position) > 25f) {
					StartCoroutine(ThrowAtPlayer(PlayerManager.createdPlayers[0].GetComponent<Transform>()));
				}
			}
		} else {
			// Setting this lets OnThrowStop act, and it makes ThrowAtPlayer exit at once.
			moveLocked = true;
			if (moveLocked && throwTarget != null) {
				// Each player aims two units further along x than the previous one. Player 1 aims
				// at the target itself and player 3 aims 4 units to its right. Each frame covers
				// rotationSpeed × delta of the gap (about 12.5% at 7.5 and 60 fps).
				if (Vector3.Distance(transform.position, throwTarget.position + (playerNumber-1)*2*Vector3.right) > 0.05f) {
					transform.position = (1f-rotationSpeed*Time.smoothDeltaTime) * transform.position + rotationSpeed * Time.smoothDeltaTime * (throwTarget.position + (playerNumber-1)*2*Vector3.right);
				}
				else {
					OnThrowStop();
				}
			}
		}
	}
	
	/// <summary>
	/// Exits if a throw is already moving the player. Otherwise it glides toward the target until
	/// within 3 units, which is looser than the 0.05 used for throw pads.
	/// </summary>
	IEnumerator ThrowAtPlayer(Transform target) {
		if (moveLocked)
			yield break;
		moveLocked = true;
		thrownAtPlayer = true;
		velocity.y = -0.1f;
		GetComponent<Animation>().Play("jump");
		while (Vector3.Distance(transform.position, target.position) > 3f) {
			transform.position = (1f-rotationSpeed*Time.smoothDeltaTime) * transform.position + rotationSpeed * Time.smoothDeltaTime * (target.position);
			yield return null;
		}
		thrownAtPlayer = false;
		moveLocked = false;
		yield return null;
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit) {
		CharacterController characterController = GetComponent <CharacterController>();
		
		// Only contacts whose normal points upward are handled, meaning the player is standing on
		// or landing on the object.
		if (hit.normal.y > 0.0f) {
			// A grasshopper, matched by name in any letter case, is a bounce pad. Its collider is
			// disabled so the same bounce cannot fire twice. The player is lifted slightly and
			// given jump speed, and Move uses jumpPad to play the jump. The return skips platform
			// recording for this hit.
			if (hit.gameObject.name.ToLower().Equals("grasshopper") || hit.gameObject.name.ToLower().Equals("grasshoppernight")) {
				hit.collider.enabled = false;
				transform.Translate(Vector3.up*0.05f);
				velocity.y = jumpSpeed;
				jumpPad = true;
				jumpEnabled = true;
				hit.gameObject.GetComponent<GrasshopperTwo>().dead = true;
				return;
			}
			// Falling boxes and throw pads only react while the player is grounded.
			if (characterController.isGrounded) {
				if (hit.gameObject.tag.Equals("FallingBox")) {
					StartCoroutine(hit.gameObject.GetComponent<FallingBox>().Fall());
				}
				if (hit.gameObject.tag.Equals("ThrowPad")) {
					BookThrow bt = hit.gameObject.GetComponent<BookThrow>();
					GetComponent<Animation>().Play("jump");
					bt.Throw();
					OnThrow(bt.target);
				}
			}
            // A mostly downward hit marks that object as the platform. Because the callback fires
            // during Move's own controller move, the pose recorded at the end of Move uses it.
            if (hit.moveDirection.y < -0.8f) {
                activePlatform = hit.collider.transform;
            }
		}
	}
	
	private void Move () {
		CharacterController characterController = GetComponent <CharacterController>();

        // Carries the player by the platform's movement since the last frame. A jump of 5 units or
        // more is ignored rather than followed. Only the yaw part of the rotation change is
        // applied, because FromToRotation cancels any tilt of the player's up axis.
        if (activePlatform != null) {
            if (playerSpeed > 1 || playerSpeed < -1) {
                GetComponent<Animation>().Play("run");
            } else {
                GetComponent<Animation>().CrossFadeQueued("idle", 0.5f);
            }
            jumpEnabled = false;

            Vector3 newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
            Vector3 moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
            if (moveDistance.magnitude < 5f && moveDistance != Vector3.zero)
                characterController.Move(moveDistance);

            Quaternion newGlobalPlatformRotation = activePlatform.rotation * activeLocalPlatformRotation;
            Quaternion rotationDiff = newGlobalPlatformRotation * Quaternion.Inverse(activeGlobalPlatformRotation);

            rotationDiff = Quaternion.FromToRotation(rotationDiff * transform.up, transform.up) * rotationDiff;
            transform.rotation = rotationDiff * transform.rotation;
        }
        // Cleared each frame, so carrying continues only while a downward hit marks the platform
        // again.
        activePlatform = null;

		// The axis is rounded to -1, 0 or 1. With no input, the previous speed is kept and
		// friction decays it by friction × delta each frame.
		if (Mathf.Round(InputManager.GetAxis("Horizontal", playerNumber)) != 0) {
			if (InputManager.GetButton("Run", playerNumber)) {
				playerSpeed = runSpeed * Mathf.Round(InputManager.GetAxis("Horizontal", playerNumber));
			} else {
				playerSpeed = walkSpeed * Mathf.Round(InputManager.GetAxis("Horizontal", playerNumber));
			}
		}
		
		// Friction
		playerSpeed -= friction*playerSpeed*Time.smoothDeltaTime;
		
		if (characterController.isGrounded) {
			jumpEnabled = false;
		}
		
		// Jumpcontrols or fall down if not jumpEnabled
		if (!jumpPad) {
			// When grounded and not yet jumping, Jump sets jump speed. Otherwise a small downward
			// speed keeps the controller pressed against the ground.
			if (!jumpEnabled) {
				if (InputManager.GetButtonDown("Jump", playerNumber)) {
					transform.Translate(Vector3.up*0f/5f);
					velocity.y = jumpSpeed;
					// Play JumpSound and Animation
					AudioSource.PlayClipAtPoint(jumpSound, transform.position);
					GetComponent<Animation>().Play ("jump");
					jumpEnabled = true;
				} else {
					velocity.y = -gravity*Time.smoothDeltaTime;
				}
			}
			else {
				// Falling with Animation
				if (velocity.y < -5f) {
					// Switches to the jump animation once the fall is faster than 5 units per
					// second.
					if (GetComponent<Animation>().IsPlaying("run") || GetComponent<Animation>().IsPlaying("idle")) {
						GetComponent<Animation>().Play("jump");
					} 
				}
			}
		} else {
			jumpEnabled = true;
			jumpPad = false;
			GetComponent<Animation>().Play("jump");
		}
		
		// Gravity
		if (!characterController.isGrounded) {
			// After walking off an edge, the fall restarts from one frame of gravity, so stored
			// speed from a jump does not carry over.
			if (!jumpEnabled) {
				velocity.y = -gravity*Time.smoothDeltaTime;
				jumpEnabled = true;
			}
			velocity.y -= gravity*Time.smoothDeltaTime;
		}
		
		// Push player down after hit
		if ((characterController.collisionFlags & CollisionFlags.Above) != 0 && -afterHitForceDown < velocity.y)
			velocity.y = -afterHitForceDown;
		
		Vector3 newPosition = Vector3.zero;
		
		Vector3 oldPosition = Vector3.zero;
		
		// This finds the angle from the player toward the centre. Atan covers only half the turn,
		// so π is added when deltaX is negative.
		float deltaX = circleCenter.x - transform.position.x;
		float deltaZ = circleCenter.z - transform.position.z;
		
		float angle = 0.0f;
		if (deltaX != 0) {
			angle = Mathf.Atan(deltaZ/deltaX);
		}
		
		if (deltaX < 0.0f) {
			angle+=Mathf.PI;
		}
		
		// The angle advances by the arc length over the radius, playerSpeed / radius × delta.
		// Negating the radius turns a direction toward the centre into the player's offset from
		// it.
		newPosition.z = Mathf.Sin(angle+(playerSpeed/circleRadius)*Time.smoothDeltaTime)*-circleRadius;
		newPosition.x = Mathf.Cos(angle+(playerSpeed/circleRadius)*Time.smoothDeltaTime)*-circleRadius;
		
		oldPosition.z = Mathf.Sin(angle)*-circleRadius;
		oldPosition.x = Mathf.Cos(angle)*-circleRadius;
		
		// x and z become the chord between the old and new points, which is this frame's
		// displacement. y is converted to a displacement for Move.
		velocity.x = newPosition.x - oldPosition.x;
		velocity.z = newPosition.z - oldPosition.z;
		velocity.y *= Time.smoothDeltaTime;
		
		
		//Player attacht to circle
		float currentRadius = Mathf.Sqrt(Mathf.Pow(circleCenter.x-transform.position.x, 2)+Mathf.Pow(circleCenter.z-transform.position.z, 2));
		// (cos, sin) of the angle points toward the centre, so a player outside the radius is
		// nudged inward and a player inside is nudged outward, by 0.5 × delta each frame.
		if (circleRadius < currentRadius)
		{
			velocity.x+= Mathf.Cos(angle) *0.5f* Time.smoothDeltaTime;
			velocity.z+= Mathf.Sin(angle) *0.5f* Time.smoothDeltaTime;
		}
		if (circleRadius > currentRadius)
		{
			velocity.x-= Mathf.Cos(angle) *0.5f* Time.smoothDeltaTime;
			velocity.z-= Mathf.Sin(angle) *0.5f* Time.smoothDeltaTime;
		}
		
		// Rotation
		if (Mathf.Round(InputManager.GetAxis("Horizontal", playerNumber)) > 0) {
			baserotation = 180;
		}
		if (Mathf.Round(InputManager.GetAxis("Horizontal", playerNumber)) < 0) {
			baserotation = 0;
		}

		// Subtracting the angle keeps the player facing along the circle. The result is wrapped by
		// one turn at most, and a wrapped value sets the yaw directly.
		rotation = baserotation - angle*Mathf.Rad2Deg;
		if (rotation > 360) {
			rotation -= 360;
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, rotation, transform.eulerAngles.z);
		}
		else if (rotation < 0) {
			rotation += 360;
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, rotation, transform.eulerAngles.z);
		}
		if (transform.eulerAngles.y != rotation) {	
			// Eases the yaw toward the target rotation the short way round instead of snapping. This
			// also resets pitch and roll to zero.
			transform.eulerAngles = new Vector3(0, Mathf.LerpAngle(transform.eulerAngles.y, rotation, rotationSpeed*Time.smoothDeltaTime), 0);	
		}
		
		// BugFix
		if (float.IsNaN(velocity.y)) {
			velocity.y = 0;
		}
		// Apply the velocity to the character controller
		characterController.Move(velocity);
		// Restores y to units per second for the next frame. For example, a displacement of -0.9
		// at a delta of 0.02 becomes -45.
		velocity.y/=Time.smoothDeltaTime;
		
		// The platform pose is recorded after moving, so the next frame measures only the
		// platform's own movement.
		if (activePlatform != null)
		{
			activeGlobalPlatformPoint = transform.position;
			activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
			
			activeGlobalPlatformRotation = transform.rotation;
			activeLocalPlatformRotation = Quaternion.Inverse(activePlatform.rotation) * transform.rotation;
		}
	}
}
