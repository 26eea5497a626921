using UnityEngine;
using System;
using System.Collections;
using UnityEngine.Events;

//This component can be added to gameobjects and used to randomly execute things at a given time interval.
//Use it to execute random behaviors for example or other things that need some randomized calls to methods.

[System.Serializable]
public class AIAbilityCycle
{
	public bool active = true;
	public bool toggle = true;
//TIMER==============================================
	public float time = 1.0f;
	public float randomRange = 0.5f;
	public float currentTime;
//ACTIONS========================
	public System.Action action;
	public UnityEvent onComplete;
	
public virtual IEnumerator StartBehavior ()
{
	// First interval is uniform in [time - randomRange, time + randomRange]; the defaults give 0.5
	// to 1.5 seconds.
	currentTime = UnityEngine.Random.Range(this.time - this.randomRange, this.time + this.randomRange);
	while(true)
	{
	// active pauses the countdown without resetting it, and toggle does the same.
	if(active)
	{
	if(toggle)
	{
	currentTime -= Time.deltaTime;
	
		// The interval is redrawn before the callbacks run, so each firing starts a fresh random
		// wait.
		if(currentTime <= 0)
		{
		currentTime = UnityEngine.Random.Range(this.time - this.randomRange, this.time + this.randomRange);
		
		if(action != null)
			action();
		
		if(onComplete != null)
		onComplete.Invoke();
		}
	}
	}
	
	yield return null;
	}
}

}
