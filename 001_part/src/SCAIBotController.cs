/*
 * Drives a StandardCharacter2D with no player by writing stick and button values into a
 * VirtualController handed to character.remoteInput. SetActions binds seven AIAbilityCycle objects
 * to small state changers: jump, face target, reverse, re-roll speed, stop and resume. OnEnable
 * starts them as coroutines. Each frame Update sets their toggles from wall contact and the
 * stop/resume state. The horizontal stick output is the product regularSpeed × speedModifier ×
 * isMoving.
 */
using System;
using UnityEngine;

[Serializable]
public class SCAIBotController : MonoBehaviour
{
    public bool activeMasterControl = true;
    public float regularSpeed = 1;
    [HideInInspector]
    public float speedModifier = 1;
    [HideInInspector]
    public float isMoving = 1;
    [Tooltip("Final speed modifier is random value between 1 +/- this amount ")]
    public float randomSpeedMod = 0.5f;
    public StandardCharacter2D character;
    public AISensor sensor;
    public VirtualController controllerOutput;
    public AIAbilityCycle jumpBehavior;
    [Tooltip("Makes bot face target")]
    public AIAbilityCycle updateTargetPosition;
    [Tooltip("Makes bot face opposite direction")]
    public AIAbilityCycle randomDirectionChange;
    [Tooltip("Makes bot change speed")]
    public AIAbilityCycle randomSpeedChange;
    [Tooltip("Makes bot stop moving")]
    public AIAbilityCycle randomStop;
    [Tooltip("Makes bot resume moving after it stopped")]
    public AIAbilityCycle randomResume;
    [Tooltip("Makes bot turn around after touching a wall")]
    public AIAbilityCycle wallDirectionChange;
    [Tooltip("Objects in these layers can be attacked")]
    public LayerMask targetMask;
    public GameObject idleSoundsPrefab;
    private GameObject idleSoundsObject;
    public bool debugTargetDetectionSphere = true;

    public virtual void Awake()
    {
        // Unity calls Awake before OnEnable on the same object, so the actions are bound before
        // StartBehaviors launches the cycles.
        BehaviorEventsSetup();
        SetActions();
        TargetCheck();
        CreateIdleSounds();
    }

    public virtual void CreateIdleSounds()
    {
        if (idleSoundsPrefab != null)
        {
            idleSoundsObject = (GameObject)Instantiate(idleSoundsPrefab, transform.position, transform.rotation);
            idleSoundsObject.transform.parent = transform;
        }
    }

    public virtual void OnDisable()
    {
    }

    public virtual void OnEnable()
    {
        StartBehaviors();
    }

    public virtual void TargetCheck()
    {
        // Falls back to the object tagged "Player". If none exists, the lookup returns null and
        // the .transform access throws.
        if (sensor.target == null)
            SetTarget(GameObject.FindGameObjectWithTag("Player").transform);
    }

    public virtual void SetTarget(Transform tr)
    {
        sensor.target = tr;
    }

    public virtual void Update()
    {
        SendInputToCharacter();
        sensor.GetDistance((Transform)GetComponent(typeof(Transform)));
        sensor.GetTargetPosition(character.localCam.localCameraParent);
        SetSpeedOutput();
        DetectTargetInFront();
        // The wall cycle is enabled only while the character's wall raycast reports a hit.
        wallDirectionChange.toggle = character.movement.wallRaycast.isHit;
    }

    public virtual void StartBehaviors()
    {
        StartCoroutine(jumpBehavior.StartBehavior());
        StartCoroutine(updateTargetPosition.StartBehavior());
        StartCoroutine(randomDirectionChange.StartBehavior());
        StartCoroutine(randomSpeedChange.StartBehavior());
        StartCoroutine(randomStop.StartBehavior());
        StartCoroutine(randomResume.StartBehavior());
        StartCoroutine(wallDirectionChange.StartBehavior());
    }

    public virtual void SetActions()
    {
        jumpBehavior.action = JumpOnce;
        updateTargetPosition.action = FollowTarget;
        randomDirectionChange.action = SwapDirection;
        randomSpeedChange.action = RandomizeSpeed;
        randomStop.action = StopMoving;
        randomResume.action = ContinueMoving;
        wallDirectionChange.action = SwapDirection;
    }

    public virtual void BehaviorEventsSetup()
    {
    }

    public virtual void JumpOnce()
    {
        StartCoroutine(JumpCoroutine());
    }

    public virtual System.Collections.IEnumerator JumpCoroutine()
    {
        // Holding onButtonDown for exactly one frame mimics a single press. StandardCharacter2D
        // reads onButtonDown as the jump trigger.
        controllerOutput.A_Button.onButtonDown = true;
        yield return null;
        controllerOutput.A_Button.onButtonDown = false;
    }

    public virtual void SendInputToCharacter()
    {
        // Only a reference is assigned, so later writes to controllerOutput in this frame are seen
        // on the character's next Update.
        character.remoteInput = controllerOutput;
    }

    public virtual void FollowTarget()
    {
        // This replaces regularSpeed with ±1 toward the target, discarding any inspector
        // magnitude. A targetPosition.x of 0 yields +1.
        regularSpeed = Mathf.Sign(sensor.targetPosition.x);
    }

    public virtual void SetSpeedOutput()
    {
        // For example, regularSpeed -1, speedModifier 1.3 and isMoving 1 give a stick x of -1.3.
        // Setting isMoving to 0 gives 0.
        controllerOutput.ls.stickValues.x = regularSpeed * speedModifier * isMoving;

        if (isMoving == 0)
        {
            // While stopped only the resume cycle is enabled, and while moving only the stop cycle
            // is, so the two alternate.
            randomStop.toggle = false;
            randomResume.toggle = true;
        }
        if (isMoving == 1)
        {
            randomStop.toggle = true;
            randomResume.toggle = false;
        }
    }

    public virtual void RandomizeSpeed()
    {
        // With randomSpeedMod 0.5, the modifier falls between 0.5 and 1.5.
        speedModifier = UnityEngine.Random.Range(1 - randomSpeedMod, 1 + randomSpeedMod);
    }

    public virtual void StopMoving()
    {
        isMoving = 0;
    }

    public virtual void ContinueMoving()
    {
        isMoving = 1;
    }

    public virtual void SwapDirection()
    {
        regularSpeed *= -1;
    }

    public virtual void DetectTargetInFront()
    {
        var range = 0.75f;
        var distOffset = 0.75f;
        var trans = (Transform) GetComponent(typeof(Transform));
        // Probes a 0.75-radius sphere whose centre is 0.75 units ahead along the bot's forward
        // axis, limited to targetMask layers.
        Collider[] colliders = Physics.OverlapSphere(trans.position + trans.forward * distOffset, range, targetMask);
        var found = false;
        for (var i = 0; i < colliders.Length; i++)
            if (colliders[i] == sensor.target.GetComponent(typeof(Collider)) as Collider) found = true;
        // B is held down on every frame the target's Collider is inside the sphere, not only on
        // the first frame.
        controllerOutput.B_Button.onButtonDown = found;
    }

    public virtual void OnDrawGizmos()
    {
        if (debugTargetDetectionSphere)
        {
            var range = 0.75f;
            var distOffset = 0.75f;
            var trans = (Transform) GetComponent(typeof(Transform));

            // Uses the same radius and offset as DetectTargetInFront, so both must be changed
            // together to keep the gizmo accurate.
            Gizmos.DrawWireSphere(trans.position + trans.forward * distOffset, range);
        }
    }
}
