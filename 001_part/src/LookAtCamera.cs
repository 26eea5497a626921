/*
 * Turns this object each frame so its forward axis points at the camera, finding the
 * MainCamera-tagged object at Start if none is assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class LookAtCamera : MonoBehaviour
{
	public Transform mainCamera;

	public LookAtCamera()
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
		transform.LookAt(mainCamera, mainCamera.up);
	}

	public virtual void findCamera()
	{
		mainCamera = GameObject.FindWithTag("MainCamera").transform;
	}
}
