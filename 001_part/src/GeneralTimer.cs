/*
 * Runs a countdown as a coroutine on a caller's MonoBehaviour and reports start, cancel and
 * completion through both UnityEvents and Action delegates. The run counter ties each coroutine to
 * one start. StartTimer cancels first, which bumps run, so an older coroutine sees a stale id and
 * exits silently. Because of this, onCancel fires on every start, even when nothing was running.
 */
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
	int run;
	public float duration = 1.0f;
	public System.Action onStart;
	public System.Action onCancel;
	public System.Action onComplete;
	
	public TimerEvents timerEvents;

	public virtual void StartTimer ( MonoBehaviour obj )
	{
		CancelTimer();
		
		obj.StartCoroutine(Timer(duration));
		
		if(timerEvents.onStart != null)
		timerEvents.onStart.Invoke();
		
		if(onStart != null)
		onStart();
	}
	
	public virtual void StartTimer ( MonoBehaviour obj , float dur )
	{
		CancelTimer();
		
		obj.StartCoroutine(Timer(dur));
		
		if(timerEvents.onStart != null)
		timerEvents.onStart.Invoke();
		
		if(onStart != null)
		onStart();
	}
	
	public virtual void CancelTimer (){
	
		Cancel();
	}
	
	public virtual void Cancel (){
	
		run++;
		
		if(timerEvents.onCancel != null)
		timerEvents.onCancel.Invoke();
		
		if(onCancel != null)
		onCancel();
		
		state = false;
	}
	
/// <summary>
/// Completion events fire only when the countdown ends without a cancel. A cancelled or restarted
/// run stops at its next frame check and leaves state alone.
/// </summary>
public virtual IEnumerator Timer ( float dur  )
{
	float currentTime = dur;
	int id = run;
	
	state = false;
	// If dur is zero or less, the loop never runs. Completion then fires inside StartCoroutine,
	// before StartTimer invokes its onStart events.
	while(currentTime > 0 && run == id)
	{
	state = true;
	currentTime -= Time.deltaTime;
	
	yield return null;
	}
	
	if(run == id)
	{
	state = false;
	if(timerEvents.onComplete != null)
	timerEvents.onComplete.Invoke();
	
	if(onComplete != null)
	onComplete();
	}
}
	
}
