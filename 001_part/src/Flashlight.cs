/*
 * Drives a set of direct and indirect lights as one flashlight, switched by the "1 Back Button"
 * input or by calls from other code. Both toggle paths check the shared pause flag and the local
 * safety lock, then go through EnableFlashlight or DisableFlashlight, which apply the settings,
 * switch the light objects on or off and play the toggle sound. SetLightSettings pushes the same
 * range, intensity and colour values to the lights without changing whether they are on.
 */
using UnityEngine; 

[System.Serializable]
public class Flashlight : MonoBehaviour 
{
	/// <summary>
	/// While true, both ToggleFlashlight overloads do nothing, so the flashlight stays in its
	/// current state.
	/// </summary>
	public bool safety;
	public Color lightColor = Color.yellow;

	public float directLightRange = 7f;
	public float directLightIntensity = 1;

	public float indirectLightIntensity = 0.25f;
	public float indirectLightRange = 10f;

	public Light[] directLights;
	public Light[] indirectLights;

	public AudioClip toggleSound;
	public AudioSource toggleSoundSource;
	public bool flashlightState = false;

	public bool editingMode = false;

	public virtual void Start () 
	{

	}

	public virtual void Update () 
	{
		// GetButtonDown is true only on the frame the button goes down, so holding the button
		// toggles once.
		if (Input.GetButtonDown("1 Back Button")) {ToggleFlashlight();}
	}

	public virtual void ToggleFlashlight () 
	{
		// Nothing happens while the game is paused, including the toggle sound.
		if (!StateUtilities.pauseState && !safety)
		{
			// Flips the stored state first, then applies it; for example, false becomes true and
			// EnableFlashlight runs.
			flashlightState = !flashlightState;

			if (flashlightState == true) EnableFlashlight ();
			else if (flashlightState == false) DisableFlashlight ();
		}
	}

	/// <summary>
	/// Forces a given state rather than flipping it. Asking for the current state still runs Enable
	/// or Disable again and replays the sound.
	/// </summary>
	public virtual void ToggleFlashlight (bool b) 
	{
		if (!StateUtilities.pauseState && !safety)
		{
			if (b == true) 
			{
				EnableFlashlight ();
				flashlightState = b;
			}
			else if (b == false) 
			{
				DisableFlashlight ();
				flashlightState = b;
			}
		}
	}

	/// <summary>
	/// Each Light is configured before its GameObject is activated, so it never shows with old
	/// values. Direct and indirect lights get separate range and intensity but share lightColor.
	/// </summary>
	public virtual void EnableFlashlight () 
	{
		for (int i = 0; i < directLights.Length; i++) 
		{
			var l = directLights[i].GetComponent (typeof(Light)) as Light;
			l.intensity = directLightIntensity;
			l.range = directLightRange;
			l.color = lightColor;
			directLights[i].gameObject.SetActive (true);
		}

		for (int i = 0; i < indirectLights.Length; i++)
		{
			var l = indirectLights[i].GetComponent (typeof(Light)) as Light;
			l.intensity = indirectLightIntensity;
			l.range = indirectLightRange;
			l.color = lightColor;
			indirectLights[i].gameObject.SetActive (true);
		}

		// The same clip plays for both on and off.
		toggleSoundSource.PlayOneShot (toggleSound, 1);
	}

	public virtual void DisableFlashlight () 
	{
		for (int i = 0; i < directLights.Length; i++) 
		{
			directLights[i].gameObject.SetActive (false);
		}

		for (int i = 0; i < indirectLights.Length; i++)
		{
			indirectLights[i].gameObject.SetActive (false);
		}

		toggleSoundSource.PlayOneShot (toggleSound, 1);
	}

	/// <summary>
	/// Reapplies the inspector values to lights that may already be on, without activating them or
	/// playing a sound.
	/// </summary>
	public virtual void SetLightSettings () 
	{
		for (int i = 0; i < directLights.Length; i++) 
		{
			var l = directLights[i].GetComponent (typeof(Light)) as Light;
			l.intensity = directLightIntensity;
			l.range = directLightRange;
			l.color = lightColor;
		}

		for (int i = 0; i < indirectLights.Length; i++)
		{
			var l = indirectLights[i].GetComponent (typeof(Light)) as Light;
			l.intensity = indirectLightIntensity;
			l.range = indirectLightRange;
			l.color = lightColor;
		}
	}
}
