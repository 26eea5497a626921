/*
 * Picks a random AudioShot from a list and plays it with pitch and volume jittered around set
 * values. Play goes through the AudioSource on this object. PlayDeath instead builds a temporary
 * 3D audio object at the same spot, which is destroyed after the clip's length.
 */
using UnityEngine;

[System.Serializable]

[RequireComponent(typeof(AudioSource))]
public class DamageSoundRandomizer : MonoBehaviour{
	//class to play a random sound from a set
	AudioSource audioSource;
	public bool overlap;
	public AudioShot[] audioSources;

	public DamageSoundRandomizer(){}

	void Awake(){
		audioSource = this.GetComponent<AudioSource>();
	}

	public void Play(){
		int randSound;
		// Without overlap, a new shot starts only when the source is silent, so a hit that arrives
		// during a clip is dropped.
		if (overlap == false && !audioSource.isPlaying) {
			// The integer Random.Range excludes its maximum, giving an index from 0 to Length-1.
			// An empty array still yields 0 and throws.
			randSound = Random.Range (0, audioSources.Length);
			audioSources[randSound].PlayAudioRand(audioSource);
		}

		if (overlap == true) {
			randSound = Random.Range (0, audioSources.Length);
			audioSources[randSound].PlayAudioRand(audioSource);
		}
	}

	[ContextMenu("PlayDeath")]
	public void PlayDeath(){
		int randSound;
		randSound = Random.Range (0, audioSources.Length);
		audioSources[randSound].PlayAudioDeath(audioSource);
	}
}

[System.Serializable]
public class AudioShot {
	public AudioClip audioClip;
	public float pitch = 1.0f;
	[Tooltip ("Randomized pitch is within the range of pitch +/- pitchRange")]
	public float pitchRange = 0.1f;
	public float volume = 0.9f;
	[Tooltip ("Randomized volume is within the range of volume +/- volumeRange")]
	public float volumeRange = 0.1f;

	public virtual void PlayAudioRand(AudioSource a){
		// With pitch 1.0 and pitchRange 0.1, pitch lands between 0.9 and 1.1. Volume is picked the
		// same way.
		a.pitch = Random.Range(pitch - pitchRange , pitch + pitchRange);
		a.volume = Random.Range(volume - volumeRange , volume + volumeRange);
		
		a.PlayOneShot(audioClip);
		
	}

	//the death sound plays on its own temporary object
	public virtual void PlayAudioDeath(AudioSource a){
		//create a new gameObject and play audio(way cleaner than other methods)

		a.pitch = Random.Range(pitch - pitchRange , pitch + pitchRange);
		a.volume = Random.Range(volume - volumeRange , volume + volumeRange);

		GameObject go = new GameObject("TempAudio");
		go.transform.position = a.transform.position;
		AudioSource source = go.AddComponent<AudioSource>();
		source.outputAudioMixerGroup = a.outputAudioMixerGroup;
		source.clip = audioClip;
		// The temporary source copies the jittered values that were just written onto the shared
		// source.
		source.pitch = a.pitch;
		source.volume = a.volume;
		// A spatialBlend of 1 makes the sound fully 3D, so it fades between 10 and 500 units.
		source.spatialBlend = 1.0f;
		source.minDistance = 10.0f;
		source.maxDistance = 500.0f;
		source.Play();
		// Passing the clip length as the delay removes the object once playback would end.
		Object.Destroy(go, audioClip.length);

		Debug.Log ("Played Death Sound");
	}
}
