/*
 * Runs a character from a VirtualController each frame. Update rebuilds localInput, turns and
 * moves via localCam and movement, and triggers jumps. It then refreshes floor and wall detection
 * and pushes the results into the SCAnimator. Camera orientation and facing happen in FixedUpdate.
 * Awake creates the local camera before any of these steps uses it.
 */
using UnityEngine;

[System.Serializable]

public class StandardCharacter2D : MonoBehaviour {
	[Tooltip("Master control for enabling/disabling player movement and corresponding animations. Mainly for scripted events like cutscenes.")]
	public bool activeMasterControl = true;

	public bool enableControl = true;
	public bool superJump;

	public SCAnimator anim;
	public VirtualController remoteInput;

	public VirtualController localInput;
	public LocalCameraSidescroller localCam;

	public CharacterMovementSidescroller movement;
	[HideInInspector]
	public VirtualController defaultControlState;
	public bool meleeEnabled = true;
	[Tooltip("Change this to change the speed of the walk animation relative to character movement (without having to change the actual animator). Good for when we need to rescale characters")]
	public float walkAnimMultiplier = 1;

	// Use this for initialization
	public virtual void Awake ()
	{
		localCam.InstantiateLocalCam();
		ToggleMovementState();
	}

	public virtual void Start ()
	{
    }

    // Update is called once per frame
    public virtual void Update ()
    {
 		TestControls3();

        movement.UpdateDetection((Transform) GetComponent(typeof(Transform)));
 		UpdateAnimator();
    }

    public virtual void FixedUpdate()
    {
        FaceCamera();
    }

    public virtual void TestControls3()
    {
        // At a timeScale of 0 input, movement and jumps are skipped. Detection and the animator
        // update still run.
        if (Time.timeScale > 0)
        {
        // localInput is rebuilt every frame from defaultControlState. It is replaced by
        // remoteInput only while both activeMasterControl and enableControl are true, so clearing
        // either flag makes the character see default input.
        localInput = defaultControlState.DeepCopy();
        if (activeMasterControl && enableControl) localInput = remoteInput.DeepCopy();
        // Move reads the stick value before UpdateStick runs on it.
        Move(localInput.ls.stickValues.x); // LEFT STICK LEFT & RIGHT

        localInput.ls.UpdateStick();


        // superJump allows a jump on any press without checking the floor.
        if(localInput.A_Button.onButtonDown && superJump) Jump();

        if (localInput.A_Button.onButtonDown && movement.floorRaycast.isHit)
        {
            if (movement.floorRaycast.hitAngle<movement.moveStats.maxIncline) GroundedJump();
        }
        }
    }

    public virtual void GroundedJump()
    {
        if (movement.floorRaycast.isHit)
        {
            if (movement.floorRaycast.hitAngle<movement.moveStats.maxIncline)
            {
                Jump();
            }
        }
    }

    public virtual void Jump()
    {
        Transform trans = (Transform)GetComponent(typeof(Transform));
        Rigidbody rb = (Rigidbody)GetComponent(typeof(Rigidbody));
        // Jump impulse is the transform's up vector scaled by moveStats.jumpSpeed. The overload
        // below takes the force directly.
        movement.mover.Jump(rb, trans.up * movement.moveStats.jumpSpeed);
    }

    public virtual void Jump(float jumpForce)
    {
        Transform trans = (Transform)GetComponent(typeof(Transform));
        Rigidbody rb = (Rigidbody)GetComponent(typeof(Rigidbody));
        movement.mover.Jump(rb, trans.up * jumpForce);
    }

    public virtual void Move(float stickAxis)
    {
        float tilt = Mathf.Abs(stickAxis);

        // The sign of the stick steers the camera and the magnitude drives speed. For example,
        // -0.6 rotates with -0.6 and moves forward at tilt 0.6.
        RotateCam(stickAxis);

        // Move Forward
            MoveForward(tilt);
        
    }

    public virtual void MoveForward(float tilt)
    {

        Transform trans = (Transform)GetComponent(typeof(Transform));

        localCam.FollowPlayer(trans);
        movement.MoveForward(tilt, trans);

    }

    public virtual void RotateCam(float stickAxis)
    {
        float tilt = Mathf.Abs(stickAxis);

        // The 0.1 dead zone applies to rotation only. MoveForward still receives tilts below it.
        if(tilt > 0.1f) localCam.RotateCamera(stickAxis);

    }

    public virtual void FaceCamera()
    {
        Transform trans = (Transform)GetComponent(typeof(Transform));
        localCam.OrientCamToPlayer2D(trans);
        movement.FaceDirection(trans, localCam.localCamera);
    }

    public virtual void UpdateAnimator()
    {
        SCAnimator a = anim;
        // isGrounded is updated even when the animator is inactive, and UpdateAnimator is called
        // in both cases.
        a.isGrounded = movement.floorRaycast.isHit;
        if(anim.active)
        {
            a.isGrounded = movement.floorRaycast.isHit;
            a.floorAngle = movement.floorRaycast.hitAngle;
            a.isTouchingWall = movement.wallRaycast.isHit;
            a.stickMoving = localInput.ls.onStick;
            a.moveSpeed = movement.moveStats.moveSpeed * walkAnimMultiplier;
            a.leftStickTilt = localInput.ls.stickValues.x;
            a.jumpButtonDown = localInput.A_Button.onButtonDown;
            a.jumpButtonHold = localInput.A_Button.onButtonStay;
            a.jumpButtonUp = localInput.A_Button.onButtonUp;
            // When melee is disabled, the melee fields keep whatever values they last had.
            if(meleeEnabled)
            {
                a.meleeButtonDown = localInput.B_Button.onButtonDown;
                a.meleeButtonHold = localInput.B_Button.onButtonStay;
                a.meleeButtonUp = localInput.B_Button.onButtonUp;
            }
        }
        a.UpdateAnimator();
    }

    // Toggle for All Control Input
    public virtual void ToggleMasterControlState(bool a)
    {
        activeMasterControl = a;
    }

    // Toggle Movement Only
    public virtual void ToggleControlState(bool a)
    {
        enableControl = a;
    }

    public virtual void ToggleMovementState()
    {
    }

    public virtual void NewLookat(float rot)
    {
        localCam.SetCameraRotation(rot);
    }

}
