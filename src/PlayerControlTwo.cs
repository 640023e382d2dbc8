/*
 * Moves one player's CharacterController each frame, with Update choosing between a glide toward a
 * shared throw target, a glide back to the first player, free flight when gravity is zero, and
 * normal platforming. Velocity persists across frames. Move adds input, friction, gravity and
 * jumps, carries the player with its platform, then calls controller.Move, during which
 * OnControllerColliderHit records the new platform and slope and reacts to pads, grasshoppers,
 * monsters and magic plates. The moveLocked, throwTarget and thrownAtPlayer flags keep the glides
 * and normal movement from running together.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PlayerControlTwo : MonoBehaviour {

    public int playerNumber;

    public float playerSpeed = 9.0f;
    public float runSpeed = 12.0f;
    public float jumpSpeed = 23.5f;
    public float gravity = 45.0f;
    public float afterHitForceDown = 5.0f;
    public float rotationSpeed = 7.5f;
    public float friction = 5.0f;

    public AudioClip jumpSound;
    public AudioClip killSound;
    public AudioClip jumpPadSound;

    public int soundVolume = 1;

    private float rotation;

    /// <summary>
    /// Cleared while the player stands on ground or a platform and set once it leaves the ground or
    /// jumps; Move accepts the Jump button only while it is false, so there is no jumping in
    /// mid-air.
    /// </summary>
    private bool jumpEnabled = true;
    /// <summary>
    /// Set when a pad, grasshopper or stomp launches the player; the next Move leaves that launch
    /// velocity.y alone for one frame, then clears the flag.
    /// </summary>
    private bool jumpPad = false;

    private bool climbEnabled = true;
    private Vector3 velocity;

    private bool isClimbing = false;

    private GameObject climbableObject;

    private CharacterController controller;

    /// <summary>
    /// Rise per unit of x of the last floor hit, -normal.x / normal.y: a normal of (0.5, 0.866)
    /// gives about -0.577, so walking right makes Move push velocity.y down and the player follows
    /// the slope.
    /// </summary>
    private float platformTan;

    /// <summary>
    /// Platform touched during the last controller.Move; the fields below save the player's pose in
    /// world and platform space after each Move, and the next frame's difference shows how far the
    /// platform moved and turned.
    /// </summary>
    private Transform activePlatform;
    private Vector3 activeLocalPlatformPoint;
    private Vector3 activeGlobalPlatformPoint;
    private Quaternion activeLocalPlatformRotation;
    private Quaternion activeGlobalPlatformRotation;

    private bool moveLocked = false;
    private Vector3 objectVelocity= Vector3.zero;


    /// <summary>
    /// True while ThrowAtPlayer runs; Update then returns before the catch-up check, so no second
    /// glide coroutine starts.
    /// </summary>
    private bool thrownAtPlayer;

    /// <summary>
    /// Set on every player by OnThrow, so one call pulls every player toward the same target until
    /// each reaches its slot.
    /// </summary>
    private Transform throwTarget;
    private Vector3 throwPlayerPosition;
    

    void Awake() {
        velocity = Vector3.zero;
        rotation =  90.0f;

        controller = GetComponent<CharacterController>();

        PlayerAnimations.SetScreenOverlayColor(new Color(0f, 0f, 0f, 1f));
        PlayerAnimations.StartFade(new Color(0f, 0f, 0f, 0f), 4.0f);


    }
    

    public void Init(int playerNum) {
        playerNumber = playerNum;
    }

    void StopVelocity() {
        velocity = Vector3.zero;
    }

    /// <summary>
    /// Null slots, held by dead players, are skipped; each target stays set until that player's
    /// OnThrowStop clears it.
    /// </summary>
    public static void OnThrow(Transform target) {
        foreach (GameObject player in PlayerManager.createdPlayers)
            if (player != null)
                player.GetComponent<PlayerControlTwo>().throwTarget = target;
    }

    void OnThrowStop() {
        if(!moveLocked)
            return;

        // Sends the player downward once it arrives, so it drops from the target instead of
        // hanging there; only this player's target is cleared, so the others glide on to their slots.
        velocity.y = (-5 * gravity) * Time.smoothDeltaTime;
        throwTarget = null;
    }


    void Update() {

        if (throwTarget == null) {
            moveLocked = false;

            if (thrownAtPlayer == true)
                return;

            if (gravity == 0) 
                MoveZeroGravity();
            else 
                Move();

            // Any player after the first who falls more than 50 units behind the first created
            // player is pulled back to it. The checks skip a dead first player, whose slot is null,
            // and a position that is not a number.
            if (PlayerManager.createdPlayers.Count > 0 && playerNumber > 1 && !GetComponent<PlayerHit>().dead) {
                if (PlayerManager.createdPlayers[0] != null && !float.IsNaN(PlayerManager.createdPlayers[0].transform.position.x) && Vector3.Distance(PlayerManager.createdPlayers[0].transform.position, transform.position) > 50) {
                    StartCoroutine(ThrowAtPlayer(PlayerManager.createdPlayers[0].GetComponent<Transform>()));
                }
            }
        }

        else {
            moveLocked = true;
            if (moveLocked && throwTarget != null) {
                // Each frame closes a fraction k = rotationSpeed × smoothDeltaTime of the gap to
                // this player's slot: at 7.5 and a 0.02 s frame k is 0.15, and player 2's slot
                // lies 4 units right of the target.
                if (Vector3.Distance(transform.position, throwTarget.position + (playerNumber* 2) * Vector3.right) > 0.1f)
                    transform.position = ((1 - rotationSpeed * Time.smoothDeltaTime) * transform.position) + (rotationSpeed * Time.smoothDeltaTime * (throwTarget.position + ((playerNumber * 2) * Vector3.right)));
                else
                    OnThrowStop();

            }
        }


    }

    /// <summary>
    /// Follows the target's current position each frame with the same blend as the throw glide and
    /// lets go within 3 units. It exits at once if a throw glide has set moveLocked.
    /// </summary>
    IEnumerator ThrowAtPlayer(Transform target) {
        if (moveLocked)
            yield break;

        moveLocked = true;
        thrownAtPlayer = true;
        velocity.y = -0.1f;
        GetComponent<Animation>().Play("jump");
        while (Vector3.Distance(transform.position, target.position) > 3) {
            transform.position = (1 - rotationSpeed * Time.smoothDeltaTime) * transform.position + rotationSpeed * Time.smoothDeltaTime * target.position;
            yield return null;
        }

        thrownAtPlayer = false;
        moveLocked = false;
        yield return null;
    }


    /// <summary>
    /// Unity calls this for each contact during controller.Move. A positive normal.y means a
    /// surface beneath the player, and a moveDirection.y below -0.8 means a mostly downward move,
    /// so together they mark a landing.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit){

        if (hit.normal.y > 0) {
            if (hit.moveDirection.y < -0.8) {
                if(hit.gameObject.tag.Equals("MagicPlate")) {
                    MagicBoxController mbc = hit.gameObject.GetComponent<MagicBoxController>();
                    // Each right-stick axis, rounded to -1, 0 or 1, replaces the box velocity only
                    // when non-zero; otherwise the plate's friction slows it. The moved box is
                    // clamped into the zone rectangle in x and y. Move clears the tooltip each
                    // frame, so it shows only while the plate keeps reporting contact.
                    HUDManager.toolTip = "MagicPlateBox";
                    if(InputManager.GetAxis("RHorizontal", playerNumber) != 0f) objectVelocity.x = Mathf.Round(InputManager.GetAxis("RHorizontal", playerNumber));
                    if(InputManager.GetAxis("RVertical", playerNumber) != 0f) objectVelocity.y = Mathf.Round(InputManager.GetAxis("RVertical", playerNumber));
                    objectVelocity.x -= mbc.friction * objectVelocity.x * Time.smoothDeltaTime;
                    objectVelocity.y -= mbc.friction * objectVelocity.y * Time.smoothDeltaTime;

                    mbc.box.transform.position += objectVelocity * mbc.speed * Time.smoothDeltaTime;
                    if(mbc.box.transform.position.x < mbc.zone.xMin) mbc.box.transform.position = new Vector3(mbc.zone.xMin, mbc.box.transform.position.y, mbc.box.transform.position.z);
                    if(mbc.box.transform.position.x > mbc.zone.xMax) mbc.box.transform.position = new Vector3(mbc.zone.xMax, mbc.box.transform.position.y, mbc.box.transform.position.z);
                    if(mbc.box.transform.position.y > mbc.zone.yMax) mbc.box.transform.position = new Vector3(mbc.box.transform.position.x, mbc.zone.yMax, mbc.box.transform.position.z);
                    if(mbc.box.transform.position.y < mbc.zone.yMin) mbc.box.transform.position = new Vector3(mbc.box.transform.position.x, mbc.zone.yMin, mbc.box.transform.position.z);
                }

                // The next Move carries the player with this collider; jumpEnabled false marks the
                // player as grounded.
                activePlatform = hit.collider.transform;
                platformTan = -hit.normal.x / hit.normal.y;

                jumpEnabled = false;

            }

            // Disabling the collider stops repeat bounces, and the return skips the pad and
            // monster checks for this contact.
            if (hit.gameObject.name.ToLower().Equals("grasshopper") || hit.gameObject.name.ToLower().Equals("grasshoppernight")) {
                hit.collider.enabled = false;
                velocity.y = jumpSpeed;
                jumpPad = true;
                jumpEnabled = true;
                hit.gameObject.GetComponent<GrasshopperTwo>().dead = true;
                return;
            } 
            else {

                if (controller.isGrounded) {
                    if (hit.gameObject.tag.Equals("FallingBox")) {
                        StartCoroutine(hit.gameObject.GetComponent<FallingBox>().Fall());
                    }
                    
                    // Hurts the player yet still launches it at 1.15 × jumpSpeed, about 27.0 with
                    // the default 23.5.
                    if (hit.gameObject.tag.Equals("Propellor")) {
                        GetComponent<PlayerHit>().OnHurt(hit.transform.position);
                        velocity.y = jumpSpeed * 1.15f;
                        jumpPad = true;
                        jumpEnabled = true;
                    }
                    if (hit.gameObject.tag.Equals("ThrowPad")) {
                        BookThrow throwObj = hit.gameObject.GetComponent<BookThrow>();
                        GetComponent<Animation>().Play("jump");
                        throwObj.Throw();
                        OnThrow(throwObj.target);
                    }

                    if(hit.gameObject.tag.Equals("JumpPad")){
                        JumpPad jump = hit.gameObject.GetComponent<JumpPad>();
                        velocity.y = jump.strentgh;
                        // jumpPad is cleared only at the next Move, so this stops a second sound
                        // when several pad contacts report within one controller.Move.
                        if(!jumpPad)
                            AudioSource.PlayClipAtPoint(jumpPadSound, 
                                    this.transform.position);
                        jumpPad = true;
                        jumpEnabled = true;
                        StartCoroutine(jump.Animate());
                    } 
                    
                }
                
            }
        }

        if (hit.gameObject.tag.Equals("Monster")) {

            if (hit.normal.y > 0) { 
                // A stomp needs the player above position.y plus localScale.y: a monster at y 2
                // with scale 1 is stomped only from above y 3. Only a Jabber is killed, and the
                // player bounces as if off a pad.
                if (transform.position.y > hit.transform.position.y + hit.transform.localScale.y) {
                    if (hit.gameObject.GetComponent<Jabber>() != null) {
                        hit.collider.enabled =false;
                        velocity.y =jumpSpeed;
                        jumpPad = true;
                        jumpEnabled = true;
                        hit.gameObject.GetComponent<Jabber>().dead =true;
                    }
                }
                else {
                    platformTan = 0;
                    GetComponent<PlayerHit>().OnHurt(hit.point);
                    hit.gameObject.GetComponent<Jabber>().Turn();
                }
            }
            else {
                platformTan = 0;
                GetComponent<PlayerHit>().OnHurt(hit.point);
                hit.gameObject.GetComponent<Jabber>().Turn();
            }
        }

        // Spiked monsters hurt on every contact; from above, the player still bounces but also
        // takes the hit.
        if (hit.gameObject.tag.Equals("MonsterSpike"))
         {

                if (hit.normal.y > 0) { 
                    if (transform.position.y > hit.transform.position.y + hit.transform.localScale.y) {
                        velocity.y = jumpSpeed;
                        jumpPad = true;
                        jumpEnabled = true;
                        }
                    else {
                       platformTan = 0;
                       hit.gameObject.GetComponent<Jabber>().Turn();
                        }
                    GetComponent<PlayerHit>().OnHurt(hit.point);
                    }
                else {
                    platformTan = 0;
                    hit.gameObject.GetComponent<Jabber>().Turn();
                    GetComponent<PlayerHit>().OnHurt(hit.point);
                }
         }

        }

    /// <summary>
    /// The platform carry uses points saved at the end of the previous Move; activePlatform is then
    /// cleared, so only this frame's controller.Move can set it again before the new points are
    /// saved.
    /// </summary>
    void Move() {
        transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Round(transform.position.z));
        
        if (activePlatform != null) {

            if (velocity.x > 2 || velocity.x < -2) 
                GetComponent<Animation>().Play("run");
            else 
                GetComponent<Animation>().CrossFadeQueued("idle", 0.5f);
    

            jumpEnabled = false;

            Vector3 newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
            Vector3 moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);

            // A platform jump of 10 units or more in one frame is not passed on to the player.
            if (moveDistance != Vector3.zero) 
                if(moveDistance.magnitude < 10)
                    controller.Move (moveDistance);
                

            Quaternion newGlobalPlatformRotation = activePlatform.rotation * activeLocalPlatformRotation;
            Quaternion rotationDiff = newGlobalPlatformRotation * Quaternion.Inverse(activeGlobalPlatformRotation);
            // Strips the part of the turn that would tilt the player's up axis, keeping only the
            // spin about it.
            rotationDiff = Quaternion.FromToRotation(rotationDiff * transform.up, transform.up) * rotationDiff;
            
            
            transform.rotation = rotationDiff * transform.rotation;
        }

        activePlatform = null;

        if(HUDManager.toolTip == "MagicPlateBox")
            HUDManager.toolTip = string.Empty;

        // Input is rounded before scaling, so 0.6 gives 9, or 12 with Run. Without input,
        // velocity.x is kept and friction alone shrinks it: a friction of 5 at a 0.02 s frame
        // takes 10% off per frame.
        if (InputManager.GetAxis("Horizontal", playerNumber) != 0f) {
            if (InputManager.GetButton("Run", playerNumber))
                velocity.x = Mathf.Round(InputManager.GetAxis("Horizontal", playerNumber)) * runSpeed;
            else
                velocity.x = Mathf.Round(InputManager.GetAxis("Horizontal", playerNumber)) * playerSpeed;
        }

        velocity.x -= friction * velocity.x * Time.smoothDeltaTime;


        if(Mathf.Round(InputManager.GetAxis("Horizontal", playerNumber)) > 0) 
            rotation = 90f;

        if(Mathf.Round(InputManager.GetAxis("Horizontal", playerNumber)) < 0) 
            rotation = 270f;

            
        // A straight blend of Euler values, so turning from 90 to 270 passes through 180 rather
        // than wrapping through 0.
        if (transform.eulerAngles.y != rotation) 
            transform.eulerAngles = new Vector3(transform.eulerAngles.x,
                    ((1 - rotationSpeed * Time.smoothDeltaTime) * transform.eulerAngles.y + (rotationSpeed * Time.smoothDeltaTime * rotation)),
                        transform.eulerAngles.z);

        

        
        if (controller.isGrounded) {
            if (gravity < 0) {
                if (-afterHitForceDown < (-velocity.y)) 
                    velocity.y = afterHitForceDown;
            }
            else
                jumpEnabled = false;
        }

        // Under normal gravity, a head bump caps velocity.y at -afterHitForceDown, so a player
        // rising at 20 is falling at 5 at once.
        if ((controller.collisionFlags & CollisionFlags.Above) != 0) {
            if (gravity > 0) {
                if (-afterHitForceDown < velocity.y) 
                    velocity.y = -afterHitForceDown;
            }
            else
                jumpEnabled = false;
        }


        if (!jumpPad) {
            // On the floor, Jump sets y to jumpSpeed with the sign of gravity; otherwise y follows
            // the slope minus one frame of gravity, for example 45 × 0.02 = 0.9, keeping the
            // controller pressed to the floor.
            if (!jumpEnabled) {
                if (InputManager.GetButtonDown("Jump", playerNumber)) {

                    if (gravity > 0) 
                        velocity.y = jumpSpeed;
                    else
                        velocity.y = -jumpSpeed;

                    AudioSource.PlayClipAtPoint(jumpSound, 
                                this.transform.position);
                    this.GetComponent<Animation>().Play("jump");
                    jumpEnabled = true;
                }
                else
                    velocity.y = platformTan * velocity.x * 1.5f - (gravity * Time.smoothDeltaTime);
            }
            else if (velocity.y < platformTan * velocity.x * 2 - (5 * gravity * Time.smoothDeltaTime))
                if(this.GetComponent<Animation>().IsPlaying("run") || this.GetComponent<Animation>().IsPlaying("idle"))
                    this.GetComponent<Animation>().Play("jump");
        }
        else {
            jumpEnabled = true;
            jumpPad = false;
            this.GetComponent<Animation>().Play("jump");
        }

        // On the first frame off the ground without a jump, y restarts from one gravity step,
        // dropping the slope term; gravity then builds each airborne frame.
        if (!controller.isGrounded) {
            if (!jumpEnabled) {
                velocity.y = (-gravity * Time.smoothDeltaTime);
                jumpEnabled = true;
            }
            velocity.y -= gravity * Time.smoothDeltaTime;
        }

        controller.Move(velocity * Time.smoothDeltaTime);

        if (activePlatform != null) {
            activeGlobalPlatformPoint = transform.position;
            activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
            activeGlobalPlatformRotation = transform.rotation;
            activeLocalPlatformRotation = Quaternion.Inverse(activePlatform.rotation) * transform.rotation;
        }
    }

    /// <summary>
    /// Free flight: both axes come from input and are damped by the same friction. The pitch follows
    /// the flight direction, in degrees, and stays level while the player is still.
    /// </summary>
    void MoveZeroGravity() {
        GetComponent<Animation>().Play("jumpCapeFly");
        activePlatform = null;

        if (InputManager.GetAxis("Horizontal", playerNumber) != 0) {
            if (InputManager.GetButton("Run", playerNumber))
                velocity.x = Mathf.Round(InputManager.GetAxis("Horizontal", playerNumber)) * runSpeed;
            else
                velocity.x = Mathf.Round(InputManager.GetAxis("Horizontal", playerNumber)) * playerSpeed;
        }


        if (InputManager.GetAxis("Vertical", playerNumber) != 0) {
            if (InputManager.GetButton("Run", playerNumber))
                velocity.y = Mathf.Round(InputManager.GetAxis("Vertical", playerNumber)) * runSpeed;
            else
                velocity.y = Mathf.Round(InputManager.GetAxis("Vertical", playerNumber)) * playerSpeed;
        }

        velocity.x -= friction * velocity.x * Time.smoothDeltaTime;
        velocity.y -= friction * velocity.y * Time.smoothDeltaTime;

        // Pitch is atan(vy / vx): 9 and 9 give 45 degrees, and a vx of 0 gives ±90 from the
        // infinite ratio; atan cannot tell left from right.
        transform.eulerAngles = new Vector3(velocity == Vector3.zero ? 0f : Mathf.Atan(velocity.y / velocity.x) * Mathf.Rad2Deg,
                    90f,
                        transform.eulerAngles.z);


        controller.Move(velocity * Time.smoothDeltaTime);
    }
}
