/*
 * Positions a side-scrolling camera each frame. While activated, it asks the CameraRigSidescroller
 * to follow and orient toward target. It eases rig.offsetPos toward targetOffset plus the shake
 * position that CameraShaker writes into shake. Keyboard, right-stick and mouse input then adjust
 * targetOffset and rig.offsetRot within fixed clamps. Right-stick edge tracking runs even when
 * deactivated.
 */
using UnityEngine;

[System.Serializable]

public class MainCameraRig2D : MonoBehaviour {
    public bool activated = true;
    public Transform target;
    public float offsetLerpSpeed = 1;
    public Vector3 targetOffset = new Vector3(0, 1.8f, -10);
    public CameraRigSidescroller rig;
    public CameraShake shake;
    private float lastStickX;
    private float currentStickX;
    private bool stickXPressed;
    private float lastStickY;
    private float currentStickY;
    private bool stickYPressed;

    // Use this for initialization
    public virtual void Start()
    {
        ResetCam();
    }

    // Update is called once per frame
    public virtual void Update()
    {
        AnalyzeAxis();
        if (activated==true) {
            FollowAndOrient();
            LerpToOffset();
            Controls();
        }
    }

    public virtual void AnalyzeAxis()
    {
        // stickXPressed is true only on the frame the absolute axis leaves zero. For example, 0
        // then 0.3 sets it for one frame, and a later 0.3 to 0.5 change clears it.
        currentStickX = Mathf.Abs(Input.GetAxis("1 Right Stick X"));
        
        if (currentStickX > 0 && lastStickX == 0)
        {
            stickXPressed = true;
        }
        else 
        {
            stickXPressed = false;
        }

        lastStickX = currentStickX;

        currentStickY = Mathf.Abs(Input.GetAxis("1 Right Stick Y"));
        
        if (currentStickY > 0 && lastStickY == 0)
        {
            stickYPressed = true;
        }
        else 
        {
            stickYPressed = false;
        }

        lastStickY = currentStickY;
    }

    public virtual void ToggleActivated(bool a)
    {
        activated = a;
    }

    public virtual void SetTarget(Transform a)
    {
        target = a;
    }

    public virtual void FollowAndOrient()
    {
        Transform trans = GetComponent(typeof(Transform)) as Transform;
        // shake.rot is passed through here, so rotation jitter reaches the camera directly.
        rig.OrientCamToPlayer2D(trans, target, shake.rot);
        rig.FollowTarget(trans, target);
    }

    void LerpToOffset()
    {
        // shake.pos is already eased by CameraShaker and is eased again here before it reaches
        // rig.offsetPos.
        rig.offsetPos = Vector3.Lerp(rig.offsetPos, targetOffset + shake.pos, Time.deltaTime * offsetLerpSpeed);
    }

    public virtual void SetOffsetPos(Vector3 a)
    {
        targetOffset = a;
    }


    public virtual void SetOffsetRot(Vector3 a)
    {
        rig.offsetRot = a;
    }

    public virtual void Controls()
    {
        if (Input.GetKeyDown("="))
        {
            targetOffset.z = targetOffset.z + .5f;
        }
        if (Input.GetKeyDown("-"))
        {
            targetOffset.z = targetOffset.z - .5f;
        }
        // Each zoom press steps 0.5 units. From the default -10, eleven presses of "-" reach the
        // -15.5 limit.
        targetOffset.z = Mathf.Clamp(targetOffset.z, -15.5f, 0.5f);


        if (Input.GetKeyDown("]"))
        {
            targetOffset.y = targetOffset.y + .5f;
        }
        if (Input.GetKeyDown("["))
        {
            targetOffset.y = targetOffset.y - .5f;
        }
        targetOffset.y = Mathf.Clamp(targetOffset.y, -1f, 10f);


        // Yaw rate is 45 degrees per second per unit axis, scaled 1.5 for the stick (67.5 °/s at
        // full tilt) and 0.1 for the mouse. Axis values at or below 0.1 in magnitude are ignored
        // as dead zone.
        float yawSpeed = 45;

            if(Mathf.Abs(Input.GetAxis("1 Right Stick X")) > 0.1f) rig.offsetRot.y = rig.offsetRot.y + yawSpeed * Input.GetAxis("1 Right Stick X") * 1.5f * Time.deltaTime;
            if(Mathf.Abs(Input.GetAxis("MouseX")) > 0.1f) rig.offsetRot.y = rig.offsetRot.y + yawSpeed * Input.GetAxis("MouseX") * 0.1f * Time.deltaTime;

            if (Input.GetKeyDown("'"))
            {
                rig.offsetRot.y = rig.offsetRot.y - 7.5f;
            }
            if (Input.GetKeyDown(";"))
            {
                rig.offsetRot.y = rig.offsetRot.y + 7.5f;
            }

        // Key steps of 7.5 degrees and analog input share this clamp, so yaw never leaves ±25
        // degrees.
        rig.offsetRot.y = Mathf.Clamp(rig.offsetRot.y, -25, 25);



        // Pitch uses 30 degrees per second with the axis sign inverted, so full stick tilt gives
        // 45 °/s. It is clamped below to -15..20 degrees.
        float pitchSpeed = 30;
            if(Mathf.Abs(Input.GetAxis("1 Right Stick Y")) > 0.1f) rig.offsetRot.x = rig.offsetRot.x + pitchSpeed * Input.GetAxis("1 Right Stick Y") * -1 * 1.5f * Time.deltaTime;
            if(Mathf.Abs(Input.GetAxis("MouseY")) > 0.1f) rig.offsetRot.x = rig.offsetRot.x + pitchSpeed * Input.GetAxis("MouseY") * -1 * 0.1f * Time.deltaTime;

            if (Input.GetKeyDown("/"))
            {
                rig.offsetRot.x = rig.offsetRot.x + 7.5f;
            }
            if (Input.GetKeyDown("."))
            {
                rig.offsetRot.x = rig.offsetRot.x - 7.5f;
            }
        rig.offsetRot.x = Mathf.Clamp(rig.offsetRot.x, -15, 20);

        // Clicking the right stick or pressing "l" zeroes both rotation offsets. Zoom and height
        // in targetOffset are left as they are.
        if(Input.GetButtonDown("1 RS Click Button") || Input.GetKeyDown("l"))
        {
            ResetCam();
        }
    }

    public virtual void ResetCam()
    {
        rig.offsetRot.y = 0;
        rig.offsetRot.x = 0;
    }

}
