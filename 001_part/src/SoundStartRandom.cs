/*
 * Moves the AudioSource's playback position to a random point within its clip's length at Start.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class SoundStartRandom : MonoBehaviour
{
	private AudioSource source;

	private float clipLength;

	public SoundStartRandom()
	{
	}

	public virtual void Start()
	{
		source = GetComponent<AudioSource>();
		clipLength = source.clip.length;
		source.time = UnityEngine.Random.Range(0f, clipLength);
	}
}
