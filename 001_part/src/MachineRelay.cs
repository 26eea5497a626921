using UnityEngine;

/// <summary>
/// Forwards its own on and off events to every listed machine.
/// </summary>
[System.Serializable]
public class MachineRelay: MachineToggle {
    //Array of Machines to send relay signals to
    public MachineToggle[] machines;

    //Setup is called via Start()
    public override void Setup()
    {
        onActivated.AddListener(ActivateAll);
        onDeactivated.AddListener(DeactivateAll);

        //Make sure all machines have same beginning state
        foreach(MachineToggle machine in machines)
        {
            // Copies only the field; each machine's own Start then applies its state, and running
            // order between Start calls is not fixed.
            machine.activated = activated;
        }
    }
    public virtual void ActivateAll()
    {
        //Invokes Activate on all machines
        foreach (MachineToggle machine in machines)
        {
            machine.Toggle(true);
        }
    }
    public virtual void DeactivateAll()
    {
        foreach (MachineToggle machine in machines)
        {
            machine.Toggle(false);
        }
    }
}
