/*
 * Makes a set of lights flicker. Each light gets random targets for range and intensity at random
 * intervals and eases toward them on every frame. The component only runs the loop. Each
 * LightFlickerData entry keeps its own timer, targets and current values.
 */
using System.Collections.Generic;
using UnityEngine;

public class FireLightFlicker : MonoBehaviour
{
	public List<LightFlickerData> lightList = new List<LightFlickerData>();

	private void Start ()
	{
	}

	private void Update ()
	{
		foreach (LightFlickerData data in lightList)
		{
			data.UpdateTimer();
		}
	}
}

/// <summary>
/// Settings and running state for one light. Each value is read and written only by UpdateTimer and
/// the two target pickers.
/// </summary>
[System.Serializable]
public class LightFlickerData
{
	public Light light;

	public float minRange;
	public float maxRange = 5f;
	[HideInInspector] public float targetRange;
	[HideInInspector] public float currentRange;
	public float rangeSpeed = 1f;

	public float minIntensity;
	public float maxIntensity = 2f;
	[HideInInspector] public float targetIntensity;
	[HideInInspector] public float currentIntensity;
	public float intensitySpeed = 1f;

	public float delayMin = 0.25f;
	public float delayMax = 1f;
	/// <summary>
	/// Seconds until new targets are picked, drawn again between delayMin and delayMax each time it
	/// runs out.
	/// </summary>
	[HideInInspector] public float delayAmount;
	[HideInInspector] public float currentDelay;
	
	/// <summary>
	/// On the first call delayAmount is 0, so targets are picked at once. After that the timer is
	/// reset to 0 each time it passes the current delay.
	/// </summary>
	public void UpdateTimer ()
	{
		currentDelay += Time.deltaTime;

		if (currentDelay > delayAmount)
		{
			delayAmount = Random.Range(delayMin, delayMax);
			UpdateRange();
			UpdateIntensity();
			currentDelay = 0f;
		}

		// Lerp moves part of the remaining gap on each frame. At speed 1 and 0.02 s per frame it
		// covers 2%, so it slows near the target. Lerp clamps its factor to 1, so a large speed
		// snaps straight to the target.
		currentRange = Mathf.Lerp(currentRange, targetRange, Time.deltaTime * rangeSpeed);
		currentIntensity = Mathf.Lerp(currentIntensity, targetIntensity, Time.deltaTime * intensitySpeed);

		// The eased values are written to the light every frame, even when no new target was
		// picked.
		light.range = currentRange;
		light.intensity = currentIntensity;
	}

	public void UpdateRange()
	{
		targetRange = Random.Range(minRange, maxRange);
	}

	public void UpdateIntensity()
	{
		targetIntensity = Random.Range(minIntensity, maxIntensity);
	}
}
