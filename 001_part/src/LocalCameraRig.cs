using UnityEngine;

[System.Serializable]
public class LocalCameraRig
{
	public string name;
	public GameObject cameraPrefab;
	Transform localCameraParent;
	Transform localCamera;
	public GravityControllerScript gControl;
	
	public virtual void FollowTarget ( Transform target )
	{
		//Bind position
		localCameraParent.position = target.position;
	}
	
	public virtual void OrientCamToPlayer2D ( Transform agent, Transform target )
	{
		//Make a new target rotation using current character direction and make character face that target direction. 
		Quaternion newRot = Quaternion.LookRotation(agent.up,-Vector3.forward) * Quaternion.AngleAxis(90,Vector3.right);
		target.rotation = newRot;
	}
	
	public virtual void OrientCamToPlayer3D ( Transform agent, Transform target )
	{
		// Turns the camera toward the gravity normal at a rate of 5 times frame time.
		gControl.control.OrientToNormal(target ,gControl.targetNormal, 5 * Time.deltaTime);
	}
	
	public virtual void RotateCamera ( float stickXValue )
	{
		//Make camera rotate +-90 degrees in appropriate rotation directions associated with the left and right buttons
		localCamera.localEulerAngles = new Vector3(0, Mathf.Sign(stickXValue) * 90, 0);
	}
	
	public virtual void FPSRotateCameraHor ( float stickXValue )
	{
		Vector3 angles = localCamera.localEulerAngles;
		// Full stick deflection turns 360 degrees per second.
		angles.y = angles.y + (stickXValue * Time.deltaTime * 360);
		localCamera.localEulerAngles = angles;
	}
	
	public virtual void FPSRotateCameraVert ( float stickYValue )
	{
		Vector3 angles = localCamera.localEulerAngles;
		// Subtracted so positive input pitches the camera up.
		angles.x = angles.x - (stickYValue * Time.deltaTime * 360);
		localCamera.localEulerAngles = angles;
	}
}
