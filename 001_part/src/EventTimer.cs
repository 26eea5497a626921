/*
 * Plain serializable helper, not a MonoBehaviour, so a caller must run PlaySequence through
 * StartCoroutine. It fires onStart, then onStay once per frame until the duration runs out, then
 * onExit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

[System.Serializable]

public class EventTimer
{
	public UnityEvent onStart;
	public UnityEvent onStay;
	public UnityEvent onExit;

	public float defaultDuration = 1;
	
	public virtual IEnumerator PlaySequence(float dur)
	{
		float duration=dur;

		if(onStart!=null) onStart.Invoke();
		// A duration of zero or less skips onStay and fires onExit in the same frame as onStart.
		while(duration>0)
		{
			if(onStay!=null) onStay.Invoke();
			duration-=Time.deltaTime;
			yield return null;
		}
		if(onExit!=null) onExit.Invoke();
	}

	public virtual IEnumerator PlaySequence()
	{
		float duration=defaultDuration;

		if(onStart!=null) onStart.Invoke();
		while(duration>0)
		{
			if(onStay!=null) onStay.Invoke();
			duration-=Time.deltaTime;
			yield return null;
		}
		if(onExit!=null) onExit.Invoke();
	}
}
