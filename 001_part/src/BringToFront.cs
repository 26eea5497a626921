using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

[System.Serializable]
public class BringToFront : MonoBehaviour
{
	// SET THE PARENT OF THIS GAMEOBJECT TO THE MAIN UI CANVAS
	// ALL SIBLINGS THAT EXIST ON CANVAS AND UI CAMERA
	// BY DEFAULT THE CAMERA RENDERS BACKGROUND UI FIRST
	// THEN THIS ONE IS MOVED TO LAST (SIMULATED Z AXIS)
	void OnEnable ()
	{
		Activate ();
	}
	public Button buttonToSelect;
	public virtual void Activate ()
	{
		// Last sibling draws on top within its parent canvas.
		transform.SetAsLastSibling ();
		// Throws if buttonToSelect is unassigned.
		buttonToSelect.Select ();
		Debug.Log ("Selected");
	}
	public virtual void Run ()
	{
		StartCoroutine (Delayed ());
	}
	public virtual IEnumerator Delayed ()
	{
		Debug.Log ("Selected");
		float elapsed = 0;
		// Waits about 0.05 s of unscaled time, so it also works while paused.
		while (elapsed < 0.05f)
		{
			Debug.Log ("delayed");
			elapsed += Time.unscaledDeltaTime;
			yield return null;
		}
		transform.SetAsLastSibling ();
		buttonToSelect.Select ();
	}
}
