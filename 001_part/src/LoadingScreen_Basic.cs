/*
 * Holds the loading screen for at least minDelay seconds of scaled time, then tells StateUtilities
 * to allow scene activation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[System.Serializable]
public class LoadingScreen_Basic : MonoBehaviour
{
	public float minDelay = 2;
	void Start ()
	{
		StartCoroutine (DelayScene ());
	}
	void Update ()
	{

	}
	public virtual IEnumerator DelayScene ()
	{
		yield return new WaitForSeconds (minDelay);
		StateUtilities.instance.SetSceneActivation (true);
		print ("ready");
	}
}
