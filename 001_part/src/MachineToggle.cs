using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Base for switchable machines: Start runs the subclass Setup, then pushes the initial activated
/// value through the events once.
/// </summary>
[System.Serializable]
public class MachineToggle: MonoBehaviour {
    public bool activated;
    public UnityEvent onActivated;
    public UnityEvent onDeactivated;


    public virtual void Start()
    {
        // Setup must run before Toggle so listeners added there receive the initial Activate or
        // Deactivate.
        Setup();
        Toggle(activated);
    }
    //Setup is called via Start()
    public virtual void Setup()
    {

    }
    //Receive Signal to Turn On or Off
    //Receives UnityEvent invocation from ButtonActivator to Toggle
    public virtual void Toggle(bool a)
    {
        activated = a;
        // Two separate tests rather than if/else; a listener that changes activated inside
        // Activate would also trigger Deactivate.
        if (activated)
            Activate();
        if (!activated)
            Deactivate();
    }
    public virtual void Toggle()
    {
        activated = !activated;
        if (activated)
            Activate();
        if (!activated)
            Deactivate();
    }
    //Enable the Target Object
    public virtual void Activate()
    {
        if (onActivated != null)
            onActivated.Invoke();
    }
    //Disable the Target Object
    public virtual void Deactivate()
    {
        if (onDeactivated != null)
            onDeactivated.Invoke();
    }
    public virtual void Main()
    {

    }
}
