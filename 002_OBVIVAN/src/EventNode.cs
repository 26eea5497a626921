/*
 * Defines a UnityEvent that carries a bool, and a component that stores an on/off value and passes
 * it on through that event unless it is muted.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class BoolEvent : UnityEvent<bool> { }

public class EventNode : MonoBehaviour
{
    public bool mute;

    public bool state;

    public BoolEvent objectEvent;

    public void ActivateEvent(bool onoff)
    {
        // While muted, neither the stored state nor the event changes.
        if (!mute)
        {
            state = onoff;
            if (objectEvent != null)
            {
                objectEvent.Invoke(onoff);
            }
        }
    }
}
