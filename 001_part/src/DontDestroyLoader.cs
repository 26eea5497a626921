/*
 * Keeps this object alive across scene loads. It is detached from its parent first because
 * DontDestroyOnLoad only acts on root objects.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DontDestroyLoader : MonoBehaviour
{
	void Awake ()
	{
		transform.parent = null;
		DontDestroy ();
	}
	public virtual void DontDestroy ()
	{
		DontDestroyOnLoad (transform.gameObject);
	}
}
