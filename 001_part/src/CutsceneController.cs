using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CutsceneController : MonoBehaviour
{
    public bool state;
    public bool faceTarget = true;
    public bool moveToTarget = true;
    public float moveSpeed = 0.5f;


    public StandardCharacter2D character;
    public Transform target;

    public virtual void Update()
    {
        if (state == true)
        {

        }
    }

    public virtual void FreezeCharacter(bool a)
    {
        state = a;

        character.ToggleMasterControlState(!state);

        //Freeze the target character
        Rigidbody rigid = (Rigidbody)character.GetComponent(typeof(Rigidbody));

        // Freezing only clears the Z position lock and leaves the other constraints, so the body
        // can move in depth while master control is off.
        if (state == true)
            rigid.constraints = rigid.constraints & ~RigidbodyConstraints.FreezePositionZ;
        // Unfreezing overwrites every constraint with this fixed set, so any constraint set
        // elsewhere is lost.
        if (state == false)
            rigid.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX
              | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
    }

    //Faces AI Bot towards target
    public virtual void FaceTarget()
    {
        if (target != null)
        {
            LocalCameraSidescroller localCamera = character.localCam;
            // Feeds moveSpeed into the stick X value as though it were input, so the character
            // keeps stepping while it turns to look.
            character.localInput.ls.stickValues.x = moveSpeed;
            localCamera.localCamera.LookAt(target, localCamera.localCameraParent.up);
        }
    }

    //This function will move the AI character forward at a specified speed.
    public virtual void MoveToTarget()
    {
        character.MoveForward(moveSpeed);
    }

    //Move the character for a period of time
    public virtual void StartTimedMove(float duration)
    {
        StartCoroutine(TimedMove(duration));
    }

    /// <summary>
    /// Runs once per frame until the summed deltaTime reaches duration. A duration of zero or less
    /// never moves.
    /// </summary>
    public virtual IEnumerator TimedMove(float duration)
    {
        while (duration > 0)
        {
            this.MoveToTarget();
            duration = duration - Time.deltaTime;
            yield return null;
        }
    }

    public virtual void SetLookTarget(Transform trgt)
    {
        target = trgt;
    }

    //Forces the AI bot to face a specific location for a period of time
    public virtual void StartTimedLookat(float duration)
    {
        StartCoroutine(TimedLookat(duration));
    }

    //Sets a new look target and faces it for two seconds
    public virtual void StartQuickLookat(Transform trgt)
    {
        SetLookTarget(trgt);
        // The two-second look runs on top of any look already running, so both coroutines call
        // FaceTarget in the same frame.
        StartCoroutine(TimedLookat(2));
    }

    public virtual IEnumerator TimedLookat(float duration)
    {
        while (duration > 0)
        {
            FaceTarget();
            duration = duration - Time.deltaTime;
            yield return null;
        }
    }

    //Freezes the character in place for a period of time
    public virtual void StartTimedFreeze(float duration)
    {
        StartCoroutine(TimedFreeze(duration));
    }

    public virtual IEnumerator TimedFreeze(float duration)
    {
        // The character stays frozen for the whole wait. If the coroutine is stopped early,
        // FreezeCharacter(false) never runs.
        FreezeCharacter(true);

        while (duration > 0)
        {
            duration = duration - Time.deltaTime;
            yield return null;
        }

        FreezeCharacter(false);
    }

    public virtual void SetMoveSpeed(float speed)
    {
        moveSpeed = speed;
    }
    public virtual void Teleport(Transform trgt)
    {
        //Transfer local camera rotation, character rotation, position and rigidbody velocity
        Transform t = (Transform)character.GetComponent(typeof(Transform));
        Rigidbody rigid = (Rigidbody)character.GetComponent(typeof(Rigidbody));
        t.position = trgt.position;
        // The camera is turned along with the body, so the view starts out facing the same way as
        // the target transform.
        character.localCam.localCamera.rotation = trgt.rotation;
        t.rotation = trgt.rotation;
        if (rigid != null)
        {
            // Velocity is cleared so momentum from before the jump does not carry over to the new
            // position.
            rigid.velocity = new Vector3(0, 0, 0);
        }
    }

    public virtual IEnumerator TimedTeleport(float duration, Transform trgt)
    {
        while (duration > 0)
        {
            duration = duration - Time.deltaTime;
            yield return null;
        }
        Teleport(trgt);
    }
}
