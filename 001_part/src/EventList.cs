using UnityEngine;

using System;

using UnityEngine.Events;

//Make events here:
[Serializable]
public class EventClip
{
    public string name;
    [Multiline]
    public string description;

    public UnityEvent @event;

    public EventClip()
    {
        name = "Event Name";
        description = "Event Description";
    }
}

[Serializable]
public class SS_EventList : MonoBehaviour
{
    public EventClip[] eventList;

    //Play by number
    //Make a new starter for every event you wanna play
    //Put this into the event
    public virtual void PlayEvent(int eventNumber)
    {
        // The index is 0-based and unchecked. An index out of range throws.
        if (eventList[eventNumber].@event != null)
            eventList[eventNumber].@event.Invoke();
    }

    //Play by name
    //Make a new starter for every event you wanna play
    //Put this into the event
    public virtual void PlayEvent(string eventName)
    {
        // Every clip with a matching name is invoked, so duplicate names all fire.
        foreach (EventClip currentEvent in eventList)
            if (currentEvent.name == eventName)
            {
                if (currentEvent.@event != null)
                    currentEvent.@event.Invoke();
            }
    }
}
