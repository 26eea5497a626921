using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System;

using UnityEngine.Events;

[Serializable]
public class SequenceEvent : UnityEvent<SS_SequencePlayer>
{

}


[Serializable]
public class SequenceClip
{
    public string name;
    [Multiline]
    public string description;

    [Tooltip("If not automatic, the function for playing the next clip must be called manually (use this if you want to require button press to continue sequence)")]
    public bool automatic = true;
    public bool state;

    [Tooltip("Delay before event plays")]
    public float startDelay;
    [Tooltip("Delay after event plays -- after this delay we move to next event")]
    public float endDelay = 2f;

    public TypeWriterSettings typewriterSettings;

    public UnityEvent @event; //Event creater
        
    public virtual void DoubleSpeed(bool state)
    {
        typewriterSettings.doubleSpeed = state;
    }

}


[Serializable]
public class Sequence
{
    public bool sequenceComplete;

    public SequenceClip[] sequence;

    public UnityEvent onOpen; //Event run when starting sequence

    public UnityEvent onExit; //Event run when exiting sequence
}



[Serializable]
public class SS_SequencePlayer : MonoBehaviour
{
    //Main Scripts - Use these to play text clips
    [Tooltip("Is sequence currently playing or not")]
    public bool isPlaying = false;
    public int selectedClip;
    public Sequence fullSequence;
    public SequenceClip currentClip;
    public SS_Typewriter typewriter;


    public virtual void Start()
    {

    }

    // Update is called once per frame
    public virtual void Update()
    {

    }

    /// <summary>
    /// Clip numbers are 1-based and clamped to 1..Length. OpenSequence passes 0, which becomes clip
    /// 1. An empty sequence makes the clamp yield 1 and the lookup throws.
    /// </summary>
    public virtual void SelectClip(int input)
    {
        
        selectedClip = input; //select a clip to play or not
        StopCoroutine("PlayClip");

        // When the sequence is already complete, any further selection but SelectPreviousClip
        // closes it instead of playing a clip.
        if (fullSequence.sequenceComplete == true)
        {
            selectedClip = Mathf.Clamp(selectedClip, 1, fullSequence.sequence.Length);
            CloseSequence();
        }

        if (fullSequence.sequenceComplete == false)
        {
            selectedClip = Mathf.Clamp(selectedClip, 1, fullSequence.sequence.Length);
            currentClip = fullSequence.sequence[selectedClip-1];
            currentClip.state = false;
            StartCoroutine("PlayClip");
        }

        //Mark complete if done
        if (selectedClip >= fullSequence.sequence.Length)
            fullSequence.sequenceComplete = true;



    }

    public virtual void SelectNextClip()
    {
        //if current clip is done and you want to move to the next one do this
        if (currentClip.state)
        {
            var newClip = selectedClip + 1;
            SelectClip(newClip);
        }
    }

    public virtual void SelectPreviousClip()
    {
        // Going back does not check clip state, and the clamp keeps the result at 1 or above.
        var newClip = selectedClip - 1;
        fullSequence.sequenceComplete = false;
        SelectClip(newClip);
    }

    public virtual void SetSequenc(Sequence newSequence)
    {
        fullSequence = newSequence;
    }
           
    public virtual void PlaySequence()
    {
        //Start sequence if state = stopped
        if (isPlaying == false)
        {
            // Completion and all clip states are cleared before opening, so a finished sequence
            // can replay.
            ResetSequence();
            OpenSequence(fullSequence);
            
        }
    }

    void OpenSequence(Sequence sequence)
    {
        if (fullSequence.sequenceComplete == false)
        {
            OnSequenceStart();
            SelectClip(0);
            isPlaying = true;
        }
    }

    void CloseSequence()
    {
       
        //If seqeunce = complete then play exit event
        if (fullSequence.sequenceComplete == true)
        {
            OnSequenceExit();


            isPlaying = false;
        }
    }

    public virtual void ResetSequence()
    {
        fullSequence.sequenceComplete = false;
        SetTextStates(false);
    }


    void ClipPlayEvent()
    {
        if (currentClip.@event != null)
            currentClip.@event.Invoke();
    }


    //type script here to be played when opening complete sequence
    void OnSequenceStart()
    {

        if (fullSequence.onOpen != null)
            fullSequence.onOpen.Invoke();
    }


    void OnSequenceExit()
    {
        //type script here to be played when finished sequence
        if (fullSequence.onExit != null)
            fullSequence.onExit.Invoke();
    }

    void SetState(bool state)
    {
        isPlaying = state; //set state so user cant keep calling the opening function
    }

    void SetTextStates(bool state)
    {
        for (int i = 0; i < fullSequence.sequence.Length; i++)
            fullSequence.sequence[i].state = state;
    }


    IEnumerator PlayClip()
    {
        // Example: startDelay 1 and endDelay 2 means the event fires after 1 second and the clip
        // is done 3 seconds after selection.
        yield return new WaitForSeconds(currentClip.startDelay);
        ClipPlayEvent();

        yield return new WaitForSeconds(currentClip.endDelay);

        //Just finished playing the clip so turn state on
        currentClip.state = true;
        //automatically move to next clip here
        if (currentClip.automatic)
            SelectNextClip();
    }
}
