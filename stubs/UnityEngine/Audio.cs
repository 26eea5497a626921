// Stand-in for Unity's audio classes (no sound; clips only have a length): not Unity's code.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }
	public class AudioMixer : Object
	{
		Dictionary<string, float> values = new Dictionary<string, float>();
		public bool SetFloat(string name, float value) { values[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
	}
}

namespace UnityEngine
{
	public class AudioClip : Object { public float length { get; set; } }

	public class AudioListener : Behaviour { public static bool pause; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public Audio.AudioMixerGroup outputAudioMixerGroup;
		public float volume = 1f, pitch = 1f, time, spatialBlend, minDistance = 1f, maxDistance = 500f;
		float left;
		public bool isPlaying { get { return left > 0f; } }
		public void Play() { left = clip != null ? clip.length : 0f; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { if (clip != null) left = Mathf.Max(left, clip.length); }
		/// <summary>
		/// Counts down scaled game time and ignores pitch; Unity's playback speed follows pitch,
		/// not Time.timeScale.
		/// </summary>
		void Update() { left -= Time.deltaTime; }
	}
}
