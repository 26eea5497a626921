using System;
using UnityEngine;

/// <summary>
/// Faces the camera's view direction instead of its position, so billboards stay parallel to the
/// screen.
/// </summary>
[Serializable]
public class UVCameraFacingBillboard : MonoBehaviour
{
	public Transform mainCamera;

	public UVCameraFacingBillboard()
	{
	}

	public virtual void Start()
	{
		if (!mainCamera)
		{
			findCamera();
		}
	}

	public virtual void Update()
	{
		// Pointing along the camera's forward turns the -Z side toward the camera, which suits
		// quads whose visible side faces -Z.
		transform.LookAt(transform.position + mainCamera.transform.rotation * Vector3.forward, mainCamera.transform.rotation * Vector3.up);
	}

	public virtual void findCamera()
	{
		mainCamera = GameObject.FindWithTag("MainCamera").transform;
	}
}
