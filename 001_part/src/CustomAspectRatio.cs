/*
 * Letterboxes the camera on this GameObject to targetAspectRatio every frame while activated is
 * true, and restores the full-screen viewport while it is false.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[System.Serializable]
public class CustomAspectRatio : MonoBehaviour
{
	public float targetAspectRatio = 2.35f;
	public float currentAspectRatio;
	public bool activated = true;
	void Awake ()
	{
		if (activated == true)
		{
			SetNewRect ();
		}
	}
	void Update ()
	{
		if (activated == false)
		{
			ResetCameraRect ();
		}
		if (activated == true)
		{
			SetNewRect ();
		}
	}
	public virtual void GetCurrentAspectRatio()
	{
		currentAspectRatio = (Screen.width * 1f) / (Screen.height * 1f);
	}
	public virtual void ResetCameraRect()
	{
		Camera cam = (Camera)GetComponent(typeof(Camera));
		cam.rect = new Rect(0,0,1,1);
	}
	public virtual void SetNewRect()
	{
		Camera cam = (Camera)GetComponent(typeof(Camera));
		GetCurrentAspectRatio ();
		// Example: a 1920x1080 screen gives 1.778, and 1.778 / 2.35 is 0.7565. So x is 0.2435, and
		// the view spans y 0.122 to 0.878, with equal bars above and below.
		float x = (1 - (currentAspectRatio / targetAspectRatio));
		cam.rect = new Rect (0, x/2, 1, 1-x );
	}
}
