/*
 * Plain serializable data for a virtual gamepad. Sticks hold raw 2D input plus a derived tilt,
 * heading and on/off flag; buttons hold down, stay and up flags. DeepCopy builds an independent
 * snapshot field by field, while CleanCopy returns a fresh default instance that carries none of
 * the current state.
 */
using UnityEngine;

[System.Serializable]
public class CM_VirtualController
{
    public string name;
    public CM_VirtualStick ls;
    public CM_VirtualStick rs;
    public CM_VirtualStick dpad;
    public CM_VirtualStick triggers;
    public CM_VirtualButton aButton;
    public CM_VirtualButton bButton;
    public CM_VirtualButton xButton;
    public CM_VirtualButton yButton;
    public CM_VirtualButton lbButton;
    public CM_VirtualButton rbButton;
    public CM_VirtualButton backButton;
    public CM_VirtualButton startButton;
    public CM_VirtualButton lsClickButton;
    public CM_VirtualButton rsClickButton;

    /// <summary>
    /// Each stick and button field is copied through its own DeepCopy, so all of them must be set
    /// before this is called.
    /// </summary>
    public virtual  CM_VirtualController DeepCopy ()
    {
        var copy = new CM_VirtualController() ;
        copy.name = name;
        copy.ls = ls.DeepCopy ();
        copy.rs = rs.DeepCopy ();
        copy.dpad = dpad.DeepCopy ();
        copy.triggers = triggers.DeepCopy ();
        copy.aButton = aButton.DeepCopy ();
        copy.bButton = bButton.DeepCopy ();
        copy.xButton = xButton.DeepCopy ();
        copy.yButton = yButton.DeepCopy ();
        copy.lbButton = lbButton.DeepCopy ();
        copy.rbButton = rbButton.DeepCopy ();
        copy.backButton = backButton.DeepCopy ();
        copy.startButton = startButton.DeepCopy ();
        copy.lsClickButton = lsClickButton.DeepCopy ();
        copy.rsClickButton = rsClickButton.DeepCopy ();
        return copy;
    }
        
    public virtual CM_VirtualController CleanCopy ()
    {
        // The new controller's stick and button fields start as null, not as empty objects.
        return new CM_VirtualController() ;
    }
}

[System.Serializable]
public class CM_VirtualButton
{
    public string name;
    public bool onButtonDown;
    public bool onButtonStay;
    public bool onButtonUp;

    public virtual  CM_VirtualButton DeepCopy ()
    {
            var copy = new CM_VirtualButton() ;
                copy.name = name;
                copy.onButtonDown = onButtonDown;
                copy.onButtonStay = onButtonStay;
                copy.onButtonUp = onButtonUp;
                return copy;
    }
    public virtual CM_VirtualButton CleanCopy ()
    {
        return new CM_VirtualButton() ;
    }
}

[System.Serializable]
public class CM_VirtualStick
{
    public string name;
    public Vector2 stickValues;
    public bool onStick;
	public float stickTilt;
    public Quaternion stickAngle;

    /// <summary>
    /// onStick, stickTilt and stickAngle are refreshed only here, so call this after stickValues
    /// changes.
    /// </summary>
    public virtual  void UpdateStick ()
    {
        // Atan2(x, y) measures from +y, so pushing up gives 0 degrees and right gives 90.
        var y = Mathf.Atan2(stickValues.x, stickValues.y) * Mathf.Rad2Deg;
        stickAngle = Quaternion.Euler(0, y, 0);
        // This is the squared length, so tilt grows quadratically: (0.5, 0) gives 0.25, and (1, 1)
        // gives 2, which is clamped to 1.
        var distance = Vector2.SqrMagnitude(stickValues);
        stickTilt = Mathf.Clamp(distance, 0, 1);
        // A tilt threshold of 0.05 corresponds to a raw stick magnitude of about 0.22.
        onStick = stickTilt > 0.05f;
    }

    public virtual  CM_VirtualStick DeepCopy ()
    {
        var copy = new CM_VirtualStick() ;
        copy.name = name;
        copy.stickValues = stickValues;
        copy.onStick = onStick;
        copy.stickTilt = stickTilt;
        copy.stickAngle = stickAngle;
        return copy;
    }
        
    public virtual CM_VirtualStick CleanCopy ()
    {
        return new CM_VirtualStick() ;
    }
}
