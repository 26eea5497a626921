using UnityEngine;

[System.Serializable]
public class LocalCameraSidescroller
{
	public GameObject cameraPrefab;
	[HideInInspector] public Transform localCameraParent;
	[HideInInspector] public Transform localCamera;
	public string localCamName;
	
	/// <summary>
	/// Makes a copy of cameraPrefab at the scene root; localCamera is its child named localCamName,
	/// or its first child when none has that name.
	/// </summary>
	public virtual void InstantiateLocalCam ()
	{
		localCameraParent = (Object.Instantiate(cameraPrefab) as GameObject).transform;
		localCamera = localCameraParent.GetChild(0);
		foreach (Transform t in localCameraParent) if (t.name == localCamName) { localCamera = t; break; }
	}
	
	public virtual void FollowPlayer ( Transform obj )
	{
		//Main localCameraParent Bind, Binds to the player Agent's Transform. Handles Position Only
		//Bind position
		localCameraParent.position = obj.position;
	}	
	
	public virtual void OrientCamToPlayer2D ( Transform agent )
	{
		//Make Camera Rotation With Player Agent
		Quaternion newRot = Quaternion.LookRotation (agent.up, -Vector3.forward) * Quaternion.AngleAxis(90,Vector3.right);
		localCameraParent.rotation = newRot;
	}
	
	public virtual void OrientCamToPlayer3D ( Transform agent , GravityControllerScript gControl )
	{
		// Turns the parent toward the gravity normal at a rate of 5 times frame time.
		gControl.control.OrientToNormal(localCameraParent ,gControl.targetNormal, 5 * Time.deltaTime);
	}
	
	public virtual void RotateCamera ( float stickXValue )
	{
		//Make camera rotate +-90 degrees in appropriate rotation directions associated with the left and right buttons
		localCamera.localEulerAngles = new Vector3(0, Mathf.Sign(stickXValue) * 90, 0);
	}
	
	public virtual void FPSRotateCameraHor ( float stickXValue )
	{
		Vector3 angles = localCamera.localEulerAngles;
		// Full deflection turns 360 degrees per second.
		angles.y = angles.y + (stickXValue * Time.deltaTime * 360);
		localCamera.localEulerAngles = angles;
	}
	
	public virtual void FPSRotateCameraVert ( float stickYValue )
	{
		Vector3 angles = localCamera.localEulerAngles;
		// Subtracted so positive input pitches up.
		angles.x = angles.x - (stickYValue * Time.deltaTime * 360);
		localCamera.localEulerAngles = angles;
	}
	
	public virtual void SetCameraRotation ( float rot )
	{
		// Replaces only yaw and keeps the current pitch and roll.
		Vector3 angles = localCamera.localEulerAngles;
		angles.y = rot;
		localCamera.localEulerAngles = angles;
	}
}
