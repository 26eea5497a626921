using UnityEngine;
using System.Collections;
using UnityEngine.Events;

/// <summary>
/// Raises its action when the "1 Y Button" is pressed while an object on layerMask is inside the
/// sphere at offset, and can also fire itself on a timer.
/// </summary>
[System.Serializable]
public class ButtonActivator: MonoBehaviour {
    [Tooltip("Can object be activated by player?")]
    public bool muteTrigger = false;
    public Vector3 offset;
    public float radius = 1.0f;
    public LayerMask layerMask;
    public UnityEvent action;
    public UnityEvent actionFailed;
    bool canUse = true;
    [Tooltip("Cooldown time before player can activate it again")]
    public float delay = 1.0f;
    public Color color = Color.yellow;
    [Tooltip("Does the Activator activate itself automatically every X seconds?")]
    bool automatic = true;
    [Tooltip("Delay between automatic activations")]
    public float autoCycle = 5.0f;
    [Tooltip("If the automatic cycle is active, use this to enable/disable the actual Activation. This way you can toggle automatic activation on/off while game is running.")]
    public bool autoActivate;

	// Use this for initialization
	public virtual void Start () {
        //Debug, not vital
        action.AddListener(DebugTest);
        //if automatic, then start the automatic activation cycle
        if (automatic)
            StartCoroutine(AutoCycle());
	}
	
	// Update is called once per frame
	public virtual void Update () {
        TriggerArea();
	}
    public virtual void SetMute(bool a)
    {
        muteTrigger = a;

    }
    public virtual void TriggerArea()
    {
        if (!muteTrigger)
        {
            Collider[] activatedObjects = Physics.OverlapSphere(transform.TransformPoint(offset), radius, layerMask);
            if (activatedObjects.Length > 0)
            {
                // The cooldown restarts on every press, even one rejected because canUse was
                // already false.
                if (Input.GetButtonDown("1 Y Button"))
                {
                    //One of the defined layers of objects is within the trigger area and can interact with the ButtonActivator
                    //If ButtonActivator can interact, invoke Action, otherwise invoke ActionFailed
                    Activate();
                    //Start cooldown
                    StopCoroutine("Timer");
                    StartCoroutine("Timer");
                }
            }
        }
    }
    //Determines whether or not to trigger the ActivatorEvent
    public virtual void Activate()
    {
        // During cooldown a press invokes actionFailed instead.
        if (canUse)
        {
            //Player Button press invokes UnityEvents
            if (action != null)
                action.Invoke();
        }
        else
        {
            if (actionFailed != null)
                actionFailed.Invoke();
        }
    }
    public virtual IEnumerator Timer()
    {
        float currentTime = 0;
        canUse = false;
        // The cooldown advances by scaled deltaTime, so it pauses while Time.timeScale is 0.
        while (currentTime < delay)
        {
            currentTime += Time.deltaTime;
            yield return null;
        }
        canUse = true;
    }
    public virtual void OnDrawGizmosSelected()
    {
        if (!muteTrigger)
        {
            Gizmos.color = color;
            Gizmos.DrawWireSphere(transform.TransformPoint(offset), radius);
        }
    }
    public virtual void DebugTest()
    {

    }
    public virtual IEnumerator AutoCycle()
    {
        float currentTime = 0;
        while (true)
        {
            currentTime += Time.deltaTime;

            // A cycle ends on the first frame past autoCycle; the leftover time is discarded, so
            // with autoCycle = 5 each period runs a little over 5 s.
            if (currentTime > autoCycle)
            {
                //Cycle has ended, start over
                if (autoActivate)
                    Activate();
                // The timer resets even when autoActivate is false, keeping the cycle running so
                // activation can be switched on mid-game.
                currentTime = 0;
            }
            yield return null;
        }
    }
    public virtual void Main()
    {

    }
}
