using UnityEngine;

[System.Serializable]
public partial class StandardCharacterFPS : MonoBehaviour
{
    //Camera control
    public GameObject cameraPrefab;
    Transform localCameraParent;
    Transform localCamera;

    //Player movement component of script.
    //The moveStats variable holds a reference to a script that we'll use in our control functions.

    public StandardMoverStats moveStats;
    public StandardMover mover;

    //Raycasts specific to this script
    public BasicSensor wallRaycast;
    public BasicSensor floorRaycast;

    //Gravity control
    public GravityControllerScript gControl;

    public virtual void Awake()
    {
        InstantiateLocalCam();
    }
    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {
        //Call the primary player input function that will poll inputs and dispatch commands to control the character
        TestControls();
    }

    //Player input function -- calls other functions to move and control the character
    public virtual void TestControls()
    {
        float tilt;
        tilt = Input.GetAxis("Vertical");
        Transform t = (Transform)base.GetComponent(typeof(Transform));
        Rigidbody rigid = (Rigidbody)base.GetComponent(typeof(Rigidbody));

        // Sensors are refreshed before movement, so the wall and floor flags used below belong to
        // this frame.
        UpdateDetection();

        FollowPlayer();

        OrientCamToPlayer3D();

        // Mouse X drives the yaw and Mouse Y drives the pitch.
        FPSRotateCameraHor(Input.GetAxis("Mouse X"));
        FPSRotateCameraVert(Input.GetAxis("Mouse Y"));

        // The tilt must be above the 0.1 dead zone before the body turns toward the camera's
        // forward direction.
        if (Mathf.Abs(tilt) > 0.1f)
            FaceDirection(localCamera.forward);

        MoveForward(tilt);

        // Jumping needs a floor hit, so pressing jump in mid-air does nothing.
        if (Input.GetButtonDown("Jump") && floorRaycast.isHit == true)
            mover.Jump(rigid, t.up * moveStats.jumpSpeed);
    }

    public virtual void UpdateDetection()
    {
        //Create directional vector based on the sensor normal
        Vector3 sensorResultCross = Vector3.Cross(floorRaycast.hitInfo.normal, -base.transform.forward);
        // The double cross product gives the character's forward direction flattened onto the
        // floor surface. The wall cast is sent along it.
        Vector3 traceDirection = Vector3.Cross(floorRaycast.hitInfo.normal, sensorResultCross);

        wallRaycast.SendCapsuleCast(base.transform, traceDirection, wallRaycast.isHitDistance);
        floorRaycast.SendSphereCast(base.transform, -base.transform.up, floorRaycast.isHitDistance);
    }
    //This function will move the character forward at a specified speed. We then use the mover.reference to specify which script has the
    //movement functions to control the rigidbody, which in this example means using the StandardMover example

    public virtual void MoveForward(float stickTilt)
    {
        Vector3 moveVector = new Vector3();

        Rigidbody rigidbody = (Rigidbody)(base.transform.GetComponent(typeof(Rigidbody)));

        //We look up the rigidbody component in our gameobject. If the rigidbody exists (!=null) we call the script and apply the force on it.
        Vector3 vectorForward = base.transform.forward * stickTilt;

        if (rigidbody != null)
        {
            // Tilt up to 0.1 counts as no input. The same 0.1 threshold is used for facing in
            // TestControls.
            if (Mathf.Abs(stickTilt) > 0.1f)
            {
                if (wallRaycast.isHit == false || stickTilt < 0)
                {
                    moveVector = vectorForward;

                    //If you move using MovePlanar instead of simple adding forces, you'll be more grounded
                    mover.MovePlanar(rigidbody, moveVector, moveStats.moveSpeed, moveStats.moveAcceleration);
                }
                else
                {
                    //If the character is facing a wall, we apply a slide force using the wallRaycast prefab
                    moveVector = wallRaycast.slideVector;

                    mover.MovePlanar(rigidbody, moveVector, moveStats.moveSpeed, moveStats.moveAcceleration);
                }
            }

            // With moveVector left at zero, this calls MovePlanar toward no movement at 20% of the
            // acceleration, which slows the character gradually. It only happens while grounded,
            // so airborne momentum is kept.
            if (Mathf.Abs(stickTilt) <= 0.1f && floorRaycast.isHit == true)
            {
                //Decelerate planar movement while grounded so the player comes to a slow stop
                mover.MovePlanar(rigidbody, moveVector, moveStats.moveSpeed, moveStats.moveAcceleration * 0.2f);
            }
        }
    }

    public virtual void FaceDirection(Vector3 dir)
    {
        //Get the transform to use as a local base for rotation of our local child camera
        Transform t = (Transform)base.GetComponent(typeof(Transform));

        //Keeps character forward direction planar to local horizontal plane
        //This also keeps the character forward direction in sync with the camera focus
        mover.AutoRotate(t, localCamera, floorRaycast.hitInfo.normal, moveStats.rotateSpeed, Quaternion.identity);
    }

    public virtual void Jump(Vector3 dir)
    {
        //We look up the rigidbody component in our gameobject. If the rigidbody exists (!=null) we call the script and apply the force on it.
        Rigidbody rigidbody = (Rigidbody)base.transform.GetComponent(typeof(Rigidbody));

        if (rigidbody != null)
            mover.Jump(rigidbody, dir * moveStats.jumpSpeed);
    }

    //Assists in transferring position of a chasing camera : OPTION 1
    public virtual void FollowPlayer()
    {
        Transform t = (Transform)base.GetComponent(typeof(Transform));
        localCameraParent.position = t.position;
    }

    public virtual void OrientCamToPlayer2D()
    {
        Transform playerTransform = (Transform)base.GetComponent(typeof(Transform));

        //Orient player camera to match dimension
        Quaternion orientation = Quaternion.LookRotation(playerTransform.up, -Vector3.forward) * Quaternion.AngleAxis(90f, Vector3.right);

        localCameraParent.rotation = orientation;
    }

    public virtual void OrientCamToPlayer3D()
    {
        //Rotate to the angle of the normal we've received
        gControl.control.OrientToNormal(localCameraParent, gControl.targetNormal, 5f * Time.deltaTime);
    }

    //This function will rotate the player's local child camera to face the direction that the player is facing
    public virtual void RotateCamera(float stickXValue)
    {
        // The result is always either +90 or -90 yaw. An input of zero gives +90, because
        // Mathf.Sign(0) is 1.
        localCamera.localEulerAngles = new Vector3(0, Mathf.Sign(stickXValue) * 90, 0);
    }

    //Rotate camera horizontally (around character up)
    //Rotation is affected by framerate, so we make the rotation speed consistent by multiplying the input by deltaTime
    public virtual void FPSRotateCameraHor(float stickXValue)
    {
        // Input is scaled by 360 degrees per second. For example, an input of 0.5 at 60 fps adds 3
        // degrees.
        float camRotation = localCamera.localEulerAngles.y + stickXValue * Time.deltaTime * 360;

        //Rotate the child camera by modifying local euler angles
        Vector3 localEulerAngles = localCamera.localEulerAngles;
        localEulerAngles.y = camRotation;
        localCamera.localEulerAngles = localEulerAngles;
    }

    public virtual void FPSRotateCameraVert(float stickYValue)
    {
        // This subtracts so that moving the mouse up lowers pitch on X. Pitch has no clamp, so the
        // camera can flip past vertical.
        float camRotation = localCamera.localEulerAngles.x - stickYValue * Time.deltaTime * 360;

        //Rotate the child camera by modifying local euler angles
        Vector3 localEulerAngles = localCamera.localEulerAngles;
        localEulerAngles.x = camRotation;
        localCamera.localEulerAngles = localEulerAngles;
    }
}
