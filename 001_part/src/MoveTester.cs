using System;
using UnityEngine;

[Serializable]
public class MoveTester : MonoBehaviour
{
	// Reference
	public float debugMoveSpeed = 10.0f;
	
    // Start is called before the first frame update
    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {
        TestMovement();
    }
	
	/// <summary>
	/// Debug movement that moves the transform directly and ignores physics and collisions.
	/// </summary>
	public virtual void TestMovement()
	{
		Transform actualself		= (Transform)GetComponent(typeof(Transform));
		
		// Move D-pad
		// Vertical controls
		if(Input.GetAxis("Vertical") != 0)
		{
			// Scaled by deltaTime so speed is in units per second whatever the frame rate.
			float newY				= actualself.position.y + (Input.GetAxis("Vertical") * debugMoveSpeed * Time.deltaTime); // Add velocity to current y position
			Vector3 newActualSelf	= actualself.position;
			newActualSelf.y			= newY;
			actualself.position		= newActualSelf;
		}
		
		// Horizontal controls
		if(Input.GetAxis("Horizontal") != 0)
		{
			float newX				= actualself.position.x + (Input.GetAxis("Horizontal") * debugMoveSpeed * Time.deltaTime); // Add velocity to current x position
			Vector3 newActualSelf	= actualself.position;
			newActualSelf.x			= newX;
			actualself.position		= newActualSelf;
		}
	}
}
