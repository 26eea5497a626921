/*
 * Plays numbered sound entries through one assigned AudioSource. Each AudioSlot pairs a clip with
 * ClipSettings. PlayClip uses the fixed pitch and volume, while PlayClipVariant picks them at
 * random within the set variation. Null or muted slots are skipped. Pitch is written onto the
 * shared source, so it also changes any other sound that source plays.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioSlot
{
	public string name;

	public bool mute;

	public AudioClip clip;

	public ClipSettings settings;

	public AudioSlot()
	{
		name = "AudioClip";
	}
}

[Serializable]
public class ClipSettings
{
	public float volume;

	public float pitch;

	[Space(10)]
	public float volumeVariation;

	public float pitchVariation;

	public ClipSettings()
	{
		volume = 0.5f;
		pitch = 1f;
		volumeVariation = 0.1f;
		pitchVariation = 0.1f;
	}

	public virtual float GetRandomPitch()
	{
		// With the defaults 1 ± 0.1 the pitch falls between 0.9 and 1.1, and the clamp keeps
		// extreme settings between 0 and 3.
		float randomPitch = UnityEngine.Random.Range(pitch - pitchVariation, pitch + pitchVariation);
		randomPitch = Mathf.Clamp(randomPitch, 0f, 3f);
		return randomPitch;
	}

	public virtual float GetRandomVolume()
	{
		// With volume 0.5 and variation 0.1 the result falls between 0.4 and 0.6, and the clamp
		// keeps it a valid gain from 0 to 1.
		float randomVolume = UnityEngine.Random.Range(volume - volumeVariation, volume + volumeVariation);
		randomVolume = Mathf.Clamp(randomVolume, 0f, 1f);
		return randomVolume;
	}
}

[Serializable]
public class AudioCatalog : MonoBehaviour
{
	public AudioSource source;

	public AudioSlot[] allClips;

	public AudioCatalog()
	{
	}

	public virtual void SetSource(AudioSource s)
	{
		source = s;
	}

	public virtual void PlayClip(int i)
	{
		if (allClips[i] != null && !allClips[i].mute)
		{
			// Pitch is set on the source because PlayOneShot takes only a volume.
			source.pitch = allClips[i].settings.pitch;
			source.PlayOneShot(allClips[i].clip, allClips[i].settings.volume);
		}
	}

	public virtual void PlayClipVariant(int i)
	{
		if (allClips[i] != null && !allClips[i].mute)
		{
			float rPitch = allClips[i].settings.GetRandomPitch();
			float rVol = allClips[i].settings.GetRandomVolume();
			source.pitch = rPitch;
			source.PlayOneShot(allClips[i].clip, rVol);
		}
	}
}
