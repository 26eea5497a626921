using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class TeleporterDoor : MonoBehaviour
{
    public bool activated;
    public GameObject player;
    public Transform walkToLocation;
    public Transform teleportDestination;
    public float preDelay = 1;
    public float postDelay = 1;

    public UnityEvent teleportStart;
    public UnityEvent teleportEnd;

    public FadeControl fadeControl;                 // Ref to fade control script
    public bool callFadeOut = true;
    public bool callFadeIn = true;

    // Teleporter door behaviour
    public bool stayFrozen;                         // Stay frozen after teleport
    public bool dontTeleport;                       // Use as walk-through door only (for cutscene maybe)

    // Used to trigger the teleport effect
    public void StartTeleport()
    {
        // activated blocks re-entry from the start of BeginTeleport until EndTeleport clears it,
        // so calls made during a teleport are ignored.
        if (!activated)
        {
            // Activate player freeze and animation
            StartCoroutine(BeginTeleport());
        }
    }

    // Activate animation
    public IEnumerator BeginTeleport()
    {
        CutsceneController charControl = (CutsceneController)player.GetComponent(typeof(CutsceneController));

        // Set before the first yield, so a second call in the same frame is already rejected.
        activated = true;
        CallEvent(teleportStart);

        charControl.SetLookTarget(walkToLocation);
        charControl.FreezeCharacter(true);
        // The turn takes half the pre-delay and the walk takes all of it. With preDelay 1, the
        // turn ends at 0.5 s and the walk at 1 s, just as the teleport fires.
        charControl.StartTimedLookat(preDelay * 0.5f);
        charControl.StartTimedMove(preDelay);

        // Call fade if using one
        if (fadeControl != null)
        {
            if (callFadeOut)
            {
                fadeControl.PlayFadeOut();
            }
        }

        yield return new WaitForSeconds(preDelay);

        // Do teleport
        if (teleportDestination != null && !dontTeleport)
        {
            charControl.Teleport(teleportDestination);
        }

        // Fire teleport coroutine
        StartCoroutine(EndTeleport());
    }


    /// <summary>
    /// Runs as its own coroutine after the move. A full teleport lasts preDelay + postDelay.
    /// </summary>
    IEnumerator EndTeleport()
    {
        CutsceneController charControl = (CutsceneController)player.GetComponent(typeof(CutsceneController));

        yield return new WaitForSeconds(postDelay);

        // teleportEnd fires before the fade in and before the freeze changes.
        CallEvent(teleportEnd);

        // Call fade if using one
        if (fadeControl != null)
        {
            if (callFadeIn)
            {
                fadeControl.PlayFadeIn();
            }
        }

        // Remove player freeze
        if (stayFrozen)
            charControl.FreezeCharacter(true);
        else
            charControl.FreezeCharacter(false);

        activated = false;
    }

    void CallEvent(UnityEvent events)
    {
        if (events != null)
            events.Invoke();
    }

}
