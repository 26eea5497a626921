using UnityEngine;

[System.Serializable]
public class GravityControllerScript : MonoBehaviour
{
    //Helper that applies gravity and orientation to this object
    public GravityController control = new GravityController();

    //Vector values for target orientation and target gravity
    public Vector3 targetNormal;
    public Vector3 targetGravity;

    //Speed of realigning with the target normal
    public float rotationSpeed = 0.5f;

    //Defines if character will be oriented to the floor
    public bool orientCharacterToFloor;

    //Check to see if gravity should be applied
    public bool applyGravity = true;

    //Check to see if object should be oriented to normal
    public bool applyRotation = true;

    //Check if changes to gravity are locked
    public bool lockGravity;

    //Set the gravity on the first enable of the script
    public virtual void Awake()
    {
        // Awake sets world up before anything else runs, so targetNormal is never left at zero on
        // the first FixedUpdate.
        SetToWorld();
    }


    public virtual void ChangeGravity(bool a)
    {
        //Player effect
        if (lockGravity == false)
        {
            applyGravity = a;
        }
    }

    //Sets gravity back to world when the script is enabled
    public virtual void OnEnable()
    {
        SetToWorld();
    }

    // Update is called once per frame
    public virtual void FixedUpdate()
    {
        ApplyOrientation();
    }

    public virtual void SetOrientation(Vector3 dir)
    {
        targetNormal = dir;
    }
    public virtual void SetGravity(Vector3 dir)
    {
        // The new direction is ignored while gravity is disabled, so the old targetGravity stays
        // in place.
        if (applyGravity == true)
        {
            targetGravity = dir;
        }
    }
    public virtual void SetSettings(bool grav, bool rot)
    {
        applyGravity = grav;
        applyRotation = rot;
    }

    public virtual void SetToWorld()
    {
        //Return orientation and gravity back to world default
        Vector3 a = Vector3.up;
        SetOrientation(a);
        SetGravity(a);
    }

    //Apply effects based on set values
    public virtual void ApplyOrientation()
    {
        if (applyGravity == true)
        {
            // The pull is always opposite the target normal, so gravity follows orientation and
            // targetGravity is never read here.
            control.ApplyGravity(transform, -targetNormal);
        }
        if (applyRotation == true)
        {
            // A speed of 0.5 becomes 0.05 per FixedUpdate step.
            control.OrientToNormal(transform, targetNormal, (rotationSpeed * 0.1f));
        }

    }
}
