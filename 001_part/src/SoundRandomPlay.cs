/*
 * Plays the DamageSoundRandomizer on the same object again and again at random intervals. Each
 * interval is picked between minTime and maxTime, which default to 1 and 3 seconds. Update adds up
 * frame time, and once the total reaches the interval it plays the sound and picks a new interval.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
[RequireComponent(typeof(DamageSoundRandomizer))]
public class SoundRandomPlay : MonoBehaviour
{
	public float minTime;

	public float maxTime;

	public float currentDuration;

	public float currentTime;

	private DamageSoundRandomizer audioRandomizer;

	public SoundRandomPlay()
	{
		minTime = 1f;
		maxTime = 3f;
	}

	public virtual void Start()
	{
		audioRandomizer = (DamageSoundRandomizer)GetComponent(typeof(DamageSoundRandomizer));
		RandomizeDuration();
	}

	public virtual void Update()
	{
		currentTime += Time.deltaTime;
		if (currentTime >= currentDuration)
		{
			audioRandomizer.Play();
			RandomizeDuration();
		}
	}

	public virtual void RandomizeDuration()
	{
		// Resetting to 0 drops any time that ran past the previous interval.
		currentTime = 0;
		currentDuration = UnityEngine.Random.Range(minTime, maxTime);
	}
}
