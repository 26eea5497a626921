/*
 * Keeps a list of objects that can be switched on and off one at a time or all together, and
 * switches all of them off when it wakes and each time it is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectToggler : MonoBehaviour
{
	public List<GameObject> stateObjects = new List<GameObject>();

	/// <summary>
	/// On the first activation both Awake and OnEnable run, so everything is switched off twice.
	/// Later re-enables run only OnEnable.
	/// </summary>
	public void Awake ()
	{
		DisableAll();
	}

	public void OnEnable ()
	{
		DisableAll();
	}

	public void EnableAll ()
	{
		foreach (GameObject a in stateObjects)
		{
			a.SetActive(true);
		}
	}

	public void DisableAll ()
	{
		foreach (GameObject a in stateObjects)
		{
			a.SetActive(false);
		}
	}

	/// <summary>
	/// Indices follow list order, and an index out of range throws.
	/// </summary>
	public void EnableObject (int a)
	{
		stateObjects[a].SetActive(true);
	}

	public void DisableObject (int a)
	{
		stateObjects[a].SetActive(false);
	}
}
