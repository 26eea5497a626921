using UnityEngine;
using System;
using System.Collections;
using UnityEngine.Events;

[System.Serializable]
public class TimerEvents
{
public UnityEvent onStart;
public UnityEvent onCancel;
public UnityEvent onComplete;
}

[System.Serializable]
public class GeneralTimer
{
	public bool state;
	bool timerCancel;
	public float duration = 1.0f;
	public Boo.Lang.ICallable onStart;
	public Boo.Lang.ICallable onCancel;
	public Boo.Lang.ICallable onComplete;
	
	public TimerEvents timerEvents;

	public virtual void StartTimer ( MonoBehaviour obj )
	{
		// Restarting first cancels any previous run, which fires the cancel events before the
		// start events.
		CancelTimer();
		
		// Must follow CancelTimer, which sets the flag; otherwise the new coroutine would exit at
		// once.
		timerCancel = false;
		
		obj.StartCoroutine(Timer(duration));
		
		if(timerEvents.onStart != null)
		timerEvents.onStart.Invoke();
		
		if(onStart != null)
		onStart.Call(new object[0]);
	}
	
	public virtual void StartTimer ( MonoBehaviour obj , float dur )
	{
		CancelTimer();
		
		timerCancel = false;
		
		obj.StartCoroutine(Timer(dur));
		
		if(timerEvents.onStart != null)
		timerEvents.onStart.Invoke();
		
		if(onStart != null)
		onStart.Call(new object[0]);
	}
	
	public virtual void CancelTimer (){
	
		Cancel();
	}
	
	public virtual void Cancel (){
	
		timerCancel = true;
		
		if(timerEvents.onCancel != null)
		timerEvents.onCancel.Invoke();
		
		if(onCancel != null)
		onCancel.Call(new object[0]);
		
		state = false;
	}
	
/// <summary>
/// Completion events fire only when the countdown ends without a cancel. A cancelled coroutine
/// stops at its next frame check.
/// </summary>
public virtual IEnumerator Timer ( float dur  )
{
	float currentTime = dur;
	
	state = false;
	while(currentTime > 0 && timerCancel == false)
	{
	// state is true only while counting down, and is cleared on completion or cancel.
	state = true;
	currentTime -= Time.deltaTime;
	
	yield return null;
	}
	
	state = false;
	
	if(timerCancel == false)
	{
	if(timerEvents.onComplete != null)
	timerEvents.onComplete.Invoke();
	
	if(onComplete != null)
	onComplete.Call(new object[0]);
	}
}
	
}
