/*
 * Pushes character state into an Animator's parameters; other code sets that state in this class's
 * public fields. UpdateAnimator writes every parameter on each call. While active is false it
 * sends neutral values instead, keeping only isGrounded. BasicCharacterInput is a separate
 * two-field input holder.
 */
using System;
using UnityEngine;

[Serializable]
public class BasicCharacterInput
{
	public bool jump;
	public float horizontalAxis;
}

[Serializable]
public class SCAnimator
{	
	public Animator animator;
    [Tooltip("Use this to enable/disable player movement animations. Mainly for scripted events like cutscenes.")]
    public bool active;
    //animated vars
    public Rigidbody rb;
    public bool isGrounded;
    public float floorAngle;
    public bool isTouchingWall;
	public bool stickMoving;
	public float moveSpeed;
	public float leftStickTilt;
	
	//Trigger vars(immediate)
	public bool  jumpButtonDown;
	public bool jumpButtonHold;
	public bool jumpButtonUp;
	
	public bool meleeButtonDown;
	public bool meleeButtonHold;
	public bool meleeButtonUp;	


	public virtual void UpdateAnimator ()
    {
        if (animator != null)
        {
            float velocRatio = 0;
            if (rb != null)
            {
                // Speed as a fraction of moveSpeed, clamped to 0.001–1. With moveSpeed 20, a body
                // moving at 10 gives 0.5, and any speed of 20 or more gives 1.
                var rbspeed = rb.velocity.magnitude / moveSpeed;
                velocRatio = Mathf.Clamp(rbspeed, 0.001f, 1.0f);
                // This is written regardless of active; one of the branches below then writes the
                // value again, and the inactive branch writes 0.
                animator.SetFloat("velocityRatio", velocRatio);
            }
            if (active)
            {
                animator.SetFloat("velocityRatio", velocRatio);
                animator.SetBool("isGrounded", isGrounded);
                animator.SetBool("isTouchingWall", isTouchingWall);
                animator.SetBool("stickMoving", stickMoving);
                // Parameter names must match the Animator Controller exactly, including the
                // capitalised JumpButton and FloorAngle names.
                animator.SetBool("JumpButtonDown", jumpButtonDown);
                animator.SetBool("JumpButtonHold", jumpButtonHold);
                animator.SetBool("JumpButtonUp", jumpButtonUp);
                animator.SetBool("meleeButtonDown", meleeButtonDown);
                animator.SetBool("meleeButtonHold", meleeButtonHold);
                animator.SetBool("meleeButtonUp", meleeButtonUp);

                animator.SetFloat("FloorAngle", floorAngle);
                animator.SetFloat("moveSpeed", moveSpeed);
                // Taking the absolute value makes leftward tilt drive the parameter the same way
                // rightward tilt does.
                animator.SetFloat("leftStickTilt", Mathf.Abs(leftStickTilt));
            }
            if (!this.active)
            {
                // Every parameter is zeroed or set false except isGrounded, which still reports
                // the real ground contact.
                animator.SetFloat("velocityRatio", 0);
                animator.SetBool("isGrounded", isGrounded);
                animator.SetBool("isTouchingWall", false);
                animator.SetBool("stickMoving", false);
                animator.SetBool("JumpButtonDown", false);
                animator.SetBool("JumpButtonHold", false);
                animator.SetBool("JumpButtonUp", false);
                animator.SetBool("meleeButtonDown", false);
                animator.SetBool("meleeButtonHold", false);
                animator.SetBool("meleeButtonUp", false);
                animator.SetFloat("FloorAngle", 0);
                animator.SetFloat("moveSpeed", 0);
                animator.SetFloat("leftStickTilt", 0);
            }
        }
    }
}
