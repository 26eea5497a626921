using System.Collections;
using UnityEngine;

[System.Serializable]
public class TestCurveLensFlare : MonoBehaviour
{
	public AnimationCurve curve;
	float currentTime = 0;
	internal float lightIntensity = 8.0f;
	internal float flareIntensity = 7.0f;

	public LensFlare flare;
	public Light mainLight;
	
	void Awake()
	{
		GetReferences();
	}
	
	/// <summary>
	/// Restarting by name means re-enabling the object replays the flash from the start instead of
	/// running two loops at once.
	/// </summary>
	void OnEnable()
	{
		// Play flash on enable. stop any other active coroutines to prevent overlap.
		StopCoroutine("UpdateFlare");
		StartCoroutine("UpdateFlare");
	}
	
	void Update ()
	{
	}
	
	public void resetPos(){
	}

	/* LIGHT EFFECTS */
	public void GetReferences()
	{
	}

	/* LIGHT EFFECTS (CONT'D) */
	public IEnumerator UpdateFlare()
	{
		currentTime = 0; //refresh timer back to 0
		
		//flare on
		flare.enabled = true;
		mainLight.enabled = true;
		
		// Repeat while our effect hasn't finished
		while (currentTime < curve.keys[curve.length-1].time)
		{
			currentTime += Time.deltaTime;
			
			// Animate the absolute brightness of our glow based on the flare curve
			float value = curve.Evaluate(currentTime);
			
			// set brightness
			mainLight.intensity = value * lightIntensity;
			flare.brightness = value * flareIntensity;
			
			// Wait for a frame so we animate every frame
			yield return null;
		}
	}
} //end of class
