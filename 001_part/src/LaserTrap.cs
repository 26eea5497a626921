/*
 * Ties listed laser beams to a machine toggle: switching it on starts every beam firing, switching
 * it off stops them.
 */
using UnityEngine;

[System.Serializable]
public class LaserTrap: MachineToggle {
    public Weapon_LaserBeam[] lasers;

    //Setup is called via Start()
    public override void Setup()
    {
        // Start runs Setup before Toggle(activated), so the starting state already fires or stops
        // the beams.
        onActivated.AddListener(FireLasersStart);
        onDeactivated.AddListener(FireLasersStop);
    }
    public virtual void FireLasersStart()
    {
        foreach(Weapon_LaserBeam beam in lasers)
        {
            beam.FirePrimaryStart();
        }
    }
    public virtual void FireLasersStop()
    {
        foreach (Weapon_LaserBeam beam in lasers)
        {
            beam.FirePrimaryStop();
        }
    }
}
