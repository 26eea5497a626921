/*
 * Watches a sphere around this object for one target transform and, while the trigger's state is
 * on, fires enter and exit events as the target arrives and leaves, and an activate event when the
 * configured key or button is pressed with the target inside. GameStateEvent holds the on/off flag
 * along with events for each value. ObjectDetection polls the sphere and updates playerPresent
 * through SetPlayer, and Update reads that flag to decide whether input counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System;

using UnityEngine.Events;

//Events in class
[Serializable]
public class GameStateEvent
{
    public bool state = true;

    public UnityEvent onTrue;
    public UnityEvent onFalse;

    /// <summary>
    /// Changes the flag without firing onTrue or onFalse, unlike SetState.
    /// </summary>
    public virtual void ChangeState(bool cState)
    {
        state = cState;
    }

    /// <summary>
    /// Fires onTrue or onFalse on every call, even when the value is unchanged, and stores the
    /// value only after the event runs, so listeners still read the old state.
    /// </summary>
    public virtual void SetState(bool cState)
    {
        if(cState == true)
        CallEvent(onTrue);
        if(cState == false)
        CallEvent(onFalse);

        state = cState;
    }

    public virtual void CallEvent(UnityEvent functionEvent)
    {
        if (functionEvent != null)
            functionEvent.Invoke();
    }
}



[Serializable]
public class ActivationTrigger : MonoBehaviour
{
    [Tooltip("Can the object be activated or not")]
    public GameStateEvent state;
    public float radius = 1f;
    public bool playerPresent = false;
    public LayerMask mask;
    [Tooltip("The player object or object capable of activating")]
    public Transform targetObject;
    public string key;
    public string button;

    public UnityEvent onActivate;
    public UnityEvent onEnter;
    public UnityEvent onExit;

    public virtual void Start()
    {
        StartCoroutine(ObjectDetection());
        GetTarget();
    }

    public virtual void GetTarget()
    {
        if (targetObject == null)
            targetObject = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public virtual void Update()
    {
        // While state is off, no input is checked at all.
        if (state.state)
        {
            CallActivate();
        }
    }

    void CallActivate()
    {
        // Each input is checked only when its name is non-empty; if both key and button are set
        // and pressed in the same frame, Activate runs twice.
        if (button != String.Empty)
            if (Input.GetButtonDown(button) && playerPresent)
                Activate();
            
        if (key != String.Empty)
            if (Input.GetKeyDown(key) && playerPresent)
                Activate();

    }

    public virtual void Activate()
    {
        CallEvent(onActivate);
    }

    //Repeat detection of object around the ActivationZone
    public virtual IEnumerator ObjectDetection()
    {
        Transform tr = (Transform)this.GetComponent(typeof(Transform));


        while (true)
        {
            // While the state is off, the loop only yields one frame at a time and playerPresent
            // keeps its last value, so no exit event fires while disabled.
            if (state.state)
            {

                // The sweep length is zero, so the direction has no effect and the hits come from
                // the sphere at this object's position, filtered by mask.
                RaycastHit[] hits = Physics.SphereCastAll(tr.position, radius, tr.right, 0, mask);

                bool hitPlayer = false;
                foreach (RaycastHit cHit in hits)
                    if (cHit.transform == targetObject)
                        hitPlayer = true;

                // Events fire only when presence changes, so a target that stays inside does not
                // repeat onEnter.
                if (hitPlayer == false && playerPresent == true)
                    SetPlayer(false);
                if (hitPlayer == true && playerPresent == false)
                    SetPlayer(true);

                // After each sweep it waits 0.2 seconds and then one more frame, so detection runs
                // a little under five times a second.
                yield return new WaitForSeconds(0.2f);
            }
            yield return null;
        }
    }

    /// <summary>
    /// The event fires before playerPresent is updated, so listeners see the previous value.
    /// </summary>
    public virtual void SetPlayer(bool cState)
    {
        //Is player player or not
        if (cState == true)
            CallEvent(onEnter);
        if (cState == false)
            CallEvent(onExit);

        playerPresent = cState;
    }

    /// <summary>
    /// Compares playerPresent across one frame and fires onEnter on a false-to-true change; it runs
    /// only if started as a coroutine.
    /// </summary>
    public virtual IEnumerator OnChangeEnter()
    {
        while (true)
        {
            var playerPresentOld = playerPresent;
            yield return null;
            if (playerPresentOld == false && playerPresent == true)
            {
                print("Player Entered!");
                CallEvent(onEnter);
                playerPresentOld = playerPresent;
            }
                
            yield return null;
        }
    }

    public virtual IEnumerator OnChangeExit()
    {
        while (true)
        {
            var playerPresentOld = playerPresent;
            yield return null;
            if (playerPresentOld == true && playerPresent == false)
            {
                print("Player Exited!");
                CallEvent(onExit);
                playerPresentOld = playerPresent;
            }

            yield return null;


        }
    }

    public virtual void CallEvent(UnityEvent functionEvent)
    {
        if (functionEvent != null)
            functionEvent.Invoke();
    }

    public virtual void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(GetComponent<Transform>().position, radius);
    }

    /// <summary>
    /// Routes through GameStateEvent.SetState, so onTrue or onFalse fires as well.
    /// </summary>
    public virtual void SetState(bool cState)
    {
        state.SetState(cState);
    }
}
