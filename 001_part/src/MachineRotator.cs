using UnityEngine;

/// <summary>
/// Spins target continuously while activated, at rotation degrees per second in the chosen space.
/// </summary>
[System.Serializable]
public class MachineRotator: MachineToggle {
    //Target is the object that will rotate once its activated
    [Tooltip("Object that will rotate")]
    public Transform target;
    public Vector3 rotation;
    public Space space;


    public virtual void Update()
    {
        if (activated)
        {
            target.Rotate(rotation * Time.deltaTime, space);
        }
    }
    //Setup is called via Start()
    public override void Setup()
    {

    }
}
