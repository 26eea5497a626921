using UnityEngine;

[System.Serializable]

public class SCPlayerController : MonoBehaviour
{
	public VirtualController controller;
	public StandardCharacter2D character;
	// Use this for initialization
	public virtual void Start ()
	{
	
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
        TestConversion();
    }

    public virtual void TestInput()
    {

    }

    public virtual void TestConversion()
    {
       // Reads controller slot 0 every frame so a replaced controller is picked up without
       // re-wiring.
       controller=MasterInput.controllers[0];
       character.remoteInput = controller;
    }
}
