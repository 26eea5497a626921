/*
 * Builds a per-player snapshot of gamepad input each frame from Unity's Input axes and buttons,
 * using names prefixed with the controller number, such as "1 A Button". MasterInput puts its
 * inspector array into the static controllers array in Awake, then each Update calls
 * UpdateController on every entry, which reads sticks, triggers and buttons into VirtualStick and
 * VirtualButton fields. Stick directions become virtual buttons through a coroutine per stick that
 * compares values one frame apart, so those flags lag by a frame. Scripts reading
 * MasterInput.controllers see this frame's values only if they run after MasterInput.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System;

/// <summary>
/// This script overrides Unity's input system. ONLY USE "MASTERINPUT.CONTROLLERS[Player Number]" TO ACCESS INPUT
/// 
/// To access any input use this example (Get left joystick "left" input)
/// MasterInput.controllers[*Player Number*].ls.left_Button.onButtonStay
/// 
/// If you open the MasterInput prefab in the inspector, at the root of the prefab is the array field called all controllers.
/// Change this field from 4 to the desired number of controllers, and then assign the players to whatever controllers you want.
/// Player Numbers change automatically with this field, so DO NOT HARDCODE Inputs. 
/// Access inputs from within the MasterInput.Controllers[] array.
/// 
/// </summary>

[Serializable]
public class VirtualStick
{
    public string name;

    /// <summary>
    /// Raw axis values as Input.GetAxis returns them, x horizontal and y vertical.
    /// </summary>
    public Vector2 stickValues = new Vector2();
    public bool onStick = false;
    public float stickTilt = 0;
    public Quaternion stickAngle;

    [Space(10)]

    public VirtualButton up_Button;
    public VirtualButton down_Button;
    public VirtualButton left_Button;
    public VirtualButton right_Button;

    public virtual void UpdateStick()
    {
        //Angle the Stick Taking into Account Sine and Cos
        var angle = Mathf.Atan2(stickValues.x, stickValues.y) * Mathf.Rad2Deg;
        // Atan2(x, y) measures from +y toward +x, so up gives 0°, right gives 90° and down-left
        // gives -135°; the result becomes a rotation about the vertical axis.
        stickAngle = Quaternion.Euler(0, angle, 0);
        //Distance stick has moved
        var distance = Vector2.SqrMagnitude(stickValues);
        //Clamp the stick tilt
        stickTilt = Mathf.Clamp(distance, 0, 1);
        // stickTilt above is the squared length clamped to 1, so (0.6, 0.8) gives 1 and (0.3, 0.4)
        // gives 0.25; onStick instead compares the plain length against 0.05.
        onStick =(stickValues.magnitude>0.05f);

    }

    public virtual void SetStickValues(float x, float y)
    {
        stickValues.x = x;
        stickValues.y = y;
    }

    /// <summary>
    /// Copies the value fields only; the four direction buttons are not copied, so the copy holds
    /// whatever a new VirtualStick holds for them.
    /// </summary>
    public virtual VirtualStick DeepCopy()
    {
        var newStick = new VirtualStick();
        newStick.name = name;
        newStick.stickValues = stickValues;
        newStick.onStick = onStick;
        newStick.stickTilt = stickTilt;
        newStick.stickAngle = stickAngle;
        return newStick;
    }

    /// <summary>
    /// Returns a default stick that carries none of this stick's values.
    /// </summary>
    public virtual VirtualStick CleanCopy()
    {
        return new VirtualStick();
    }

    /// <summary>
    /// VirtualStick is not a MonoBehaviour, so the coroutine runs on the caller; UpdateController
    /// calls this every frame, so a new coroutine starts each frame for each stick.
    /// </summary>
    public virtual void UpdateStickButtons(MonoBehaviour controller)
    {
        controller.StartCoroutine(StickButtonsDown());
    }

    /// <summary>
    /// Captures this frame's values, waits one frame, then compares them with the next frame's
    /// values. Crossing away from zero sets onButtonDown and onButtonStay, and crossing back sets
    /// onButtonUp and clears onButtonStay. Example: x going from 0.4 to -0.2 sets right up and left
    /// down in the same pass. onButtonDown and onButtonUp are overwritten on every pass, but
    /// onButtonStay changes only on a crossing.
    /// </summary>
    public virtual IEnumerator StickButtonsDown()
    {
        var oldX = stickValues.x;
        var oldY = stickValues.y;

        // Resumes on the next frame after Update calls, by which point UpdateController has
        // written new axis values if the controller was active.
        yield return null;

        //Handle Button Down events
        right_Button.onButtonDown = (oldX <= 0 && stickValues.x > 0);
        if (right_Button.onButtonDown) right_Button.onButtonStay = true;
        left_Button.onButtonDown = (oldX >= 0 && stickValues.x < 0);
        if (left_Button.onButtonDown) left_Button.onButtonStay = true;
        up_Button.onButtonDown = (oldY <= 0 && stickValues.y > 0);
        if (up_Button.onButtonDown) up_Button.onButtonStay = true;
        down_Button.onButtonDown = (oldY >= 0 && stickValues.y < 0);
        if (down_Button.onButtonDown) down_Button.onButtonStay = true;

        //Handle Button Up events
        right_Button.onButtonUp = (oldX > 0 && stickValues.x <= 0);
        if (right_Button.onButtonUp) right_Button.onButtonStay = false;
        left_Button.onButtonUp = (oldX < 0 && stickValues.x >= 0);
        if (left_Button.onButtonUp) left_Button.onButtonStay = false;
        up_Button.onButtonUp = (oldY > 0 && stickValues.y <= 0);
        if (up_Button.onButtonUp) up_Button.onButtonStay = false;
        down_Button.onButtonUp = (oldY < 0 && stickValues.y >= 0);
        if (down_Button.onButtonUp) down_Button.onButtonStay = false;
    }
}

[Serializable]
public class VirtualController
{
    public string name;

    /// <summary>
    /// Prefix for every axis and button name read below, so the project's Input Manager entries
    /// must use the same numbering.
    /// </summary>
    public int controllerNumber;

    /// <summary>
    /// Inactive controllers are skipped entirely and keep their last values.
    /// </summary>
    public bool active;

    //Sticks

    public VirtualStick ls;
    public VirtualStick rs;

    public VirtualStick dpad;

    /// <summary>
    /// Triggers are stored as sticks with x fixed at 0 and y set from the trigger axis, so pulling
    /// a trigger shows up as up_Button through StickButtonsDown.
    /// </summary>
    public VirtualStick leftTrigger;
    public VirtualStick rightTrigger;

    //Buttons

    public VirtualButton A_Button;
    public VirtualButton B_Button;
    public VirtualButton X_Button;
    public VirtualButton Y_Button;

    public VirtualButton lb_Button;
    public VirtualButton rb_Button;

    public VirtualButton back_Button;
    public VirtualButton start_Button;

    public VirtualButton lsClick_Button;
    public VirtualButton rsClick_Button;

    public virtual void UpdateController(MonoBehaviour controller)
    {
        // When the game is paused with timeScale 0, every field keeps last frame's values,
        // including down and up flags, and no stick coroutines start.
        if (active == true && Time.timeScale > 0)
        {
            //Get Inputs
            ls.SetStickValues(Input.GetAxis(controllerNumber + " Left Stick X"), Input.GetAxis(controllerNumber + " Left Stick Y"));
            ls.UpdateStick();
            rs.SetStickValues(Input.GetAxis(controllerNumber + " Right Stick X"), Input.GetAxis(controllerNumber + " Right Stick Y"));
            rs.UpdateStick();
            dpad.SetStickValues(Input.GetAxis(controllerNumber + " D-Pad X"), Input.GetAxis(controllerNumber + " D-Pad Y"));
            dpad.UpdateStick();
            leftTrigger.SetStickValues(0, Input.GetAxis(controllerNumber + " Left Trigger"));
            leftTrigger.UpdateStick();
            rightTrigger.SetStickValues(0, Input.GetAxis(controllerNumber + " Right Trigger"));
            rightTrigger.UpdateStick();

            A_Button.onButtonDown = Input.GetButtonDown(controllerNumber + " A Button");
            A_Button.onButtonStay = Input.GetButton(controllerNumber + " A Button");
            A_Button.onButtonUp = Input.GetButtonUp(controllerNumber + " A Button");

            B_Button.onButtonDown = Input.GetButtonDown(controllerNumber + " B Button");
            B_Button.onButtonStay = Input.GetButton(controllerNumber + " B Button");
            B_Button.onButtonUp = Input.GetButtonUp(controllerNumber + " B Button");

            X_Button.onButtonDown = Input.GetButtonDown(controllerNumber + " X Button");
            X_Button.onButtonStay = Input.GetButton(controllerNumber + " X Button");
            X_Button.onButtonUp = Input.GetButtonUp(controllerNumber + " X Button");

            Y_Button.onButtonDown = Input.GetButtonDown(controllerNumber + " Y Button");
            Y_Button.onButtonStay = Input.GetButton(controllerNumber + " Y Button");
            Y_Button.onButtonUp = Input.GetButtonUp(controllerNumber + " Y Button");

            lb_Button.onButtonDown = Input.GetButtonDown(controllerNumber + " Left Bumper");
            lb_Button.onButtonStay = Input.GetButton(controllerNumber + " Left Bumper");
            lb_Button.onButtonUp = Input.GetButtonUp(controllerNumber + " Left Bumper");

            rb_Button.onButtonDown = Input.GetButtonDown(controllerNumber + " Right Bumper");
            rb_Button.onButtonStay = Input.GetButton(controllerNumber + " Right Bumper");
            rb_Button.onButtonUp = Input.GetButtonUp(controllerNumber + " Right Bumper");

            back_Button.onButtonDown = Input.GetButtonDown(controllerNumber + " Back Button");
            back_Button.onButtonStay = Input.GetButton(controllerNumber + " Back Button");
            back_Button.onButtonUp = Input.GetButtonUp(controllerNumber + " Back Button");

            start_Button.onButtonDown = Input.GetButtonDown(controllerNumber + " Start Button");
            start_Button.onButtonStay = Input.GetButton(controllerNumber + " Start Button");
            start_Button.onButtonUp = Input.GetButtonUp(controllerNumber + " Start Button");

            lsClick_Button.onButtonDown = Input.GetButtonDown(controllerNumber + " LS Click Button");
            lsClick_Button.onButtonStay = Input.GetButton(controllerNumber + " LS Click Button");
            lsClick_Button.onButtonUp = Input.GetButtonUp(controllerNumber + " LS Click Button");

            rsClick_Button.onButtonDown = Input.GetButtonDown(controllerNumber + " RS Click Button");
            rsClick_Button.onButtonStay = Input.GetButton(controllerNumber + " RS Click Button");
            rsClick_Button.onButtonUp = Input.GetButtonUp(controllerNumber + " RS Click Button");

            // Direction buttons for sticks and triggers are resolved by coroutines that finish on
            // the next frame, not in this call.
            ls.UpdateStickButtons(controller);
            rs.UpdateStickButtons(controller);

            dpad.UpdateStickButtons(controller);

            leftTrigger.UpdateStickButtons(controller);
            rightTrigger.UpdateStickButtons(controller);

        }
    }

    /// <summary>
    /// Does not copy controllerNumber or active, so the copy keeps the defaults of a new controller
    /// for those.
    /// </summary>
    public virtual VirtualController DeepCopy()
    {
        var newController = new VirtualController();
        newController.name = name;

        //Copy Sticks
        newController.ls = ls.DeepCopy();
        newController.rs = rs.DeepCopy();
        
        newController.dpad = dpad.DeepCopy();
       
        newController.leftTrigger = leftTrigger.DeepCopy();
        newController.rightTrigger = rightTrigger.DeepCopy();

        //Copy Buttons
        newController.A_Button = A_Button.DeepCopy();
        newController.B_Button = B_Button.DeepCopy();
        newController.X_Button = X_Button.DeepCopy();
        newController.Y_Button = Y_Button.DeepCopy();

        newController.lb_Button = lb_Button.DeepCopy();
        newController.rb_Button = rb_Button.DeepCopy();

        newController.back_Button = back_Button.DeepCopy();
        newController.start_Button = start_Button.DeepCopy();

        newController.lsClick_Button = lsClick_Button.DeepCopy();
        newController.rsClick_Button = rsClick_Button.DeepCopy();

        return newController;
    }

    /// <summary>
    /// Returns a default controller that carries none of this controller's values.
    /// </summary>
    public virtual VirtualController CleanCopy()
    {
        return new VirtualController();
    }

}

[Serializable]
public class MasterController
{
    //Arrays for enabling controllers
    public static VirtualController[] allControllers;

}

[Serializable]
public class MasterInput : MonoBehaviour
{
	//This class updates all Virtual Controller sticks and buttons
    public VirtualController[] allControllers = new VirtualController[4];
    /// <summary>
    /// Static, so every script shares one array; until Awake runs it holds four null entries.
    /// </summary>
    public static VirtualController[] controllers = new VirtualController[4];

    public virtual void Awake()
    {
        // Assigns the same array reference, so later edits to allControllers are visible through
        // controllers; doing this in Awake lets other scripts read it in their Start.
        controllers = allControllers;
    }

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        UpdateAllControllers();
    }

    public virtual void UpdateAllControllers()
    {
        // Every entry must be non-null, and the array length sets how many players are read.
        foreach (var controller in controllers)
        {
            // Passes this MonoBehaviour so the stick coroutines have something to run on.
            controller.UpdateController(this);
        }
    }
}
