/*
 * Drives a random camera shake on a MainCameraRig2D. Start launches timer coroutines that, while
 * state is true, pick new random targets at jittered intervals. A third coroutine eases the
 * position offset toward its target every frame and writes it to rig.shake.pos. Rotation jitter is
 * written straight to rig.shake.rot with no easing. A parallel timer picks vignette targets around
 * vignetteValue.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class CameraShaker : MonoBehaviour
{
	public bool state = true;
	public MainCameraRig2D rig;

	public GameObject vignette;
	public float frequency = 1;
	public float frequencyRange = 0.25f;
	public float shakeSpeed = 1;
	public CameraShake shakeRange;

	[Space(10)]
	public float vignetteValue = 4.9f;

	public float vignetteRange;

	[HideInInspector]
	public float vignetteTarget;

	[HideInInspector]
	public float vignetteFinal;
	public float vignetteLerpSpeed = 1;

	public float vFrequency = 1;
	public float vFrequencyRange = 0.25f;

	[HideInInspector]
	public Vector3 targetShake;

	[HideInInspector]
	public Vector3 finalShake;

	public virtual void Start()
	{
		// Each coroutine runs synchronously up to its first yield, so no shake or vignette target
		// is picked during Start itself. That is why vignetteTarget can be initialised after the
		// coroutines are launched.
		StartCoroutine(ShakeRate());
		StartCoroutine(ShakeLerp());

		StartCoroutine(VignetteRate());
		VignetteLerp();

		vignetteTarget = vignetteValue;
		vignetteFinal = vignetteValue;
	}

	public virtual IEnumerator ShakeRate()
	{
		while (true) {
			if (state == true) {
				// With frequency 1 and frequencyRange 0.25, a new shake target is chosen every
				// 0.75 to 1.25 seconds. While state is false the loop only polls once per frame.
				float freq = Random.Range(frequency - frequencyRange, frequency + frequencyRange);
				yield return new WaitForSeconds(freq);

				CameraShake();
			}
			yield return null;
		}
	}

	public virtual IEnumerator VignetteRate()
	{
		while (true) {
			if (state == true) {
				float freq = Random.Range(vFrequency - vFrequencyRange, vFrequency + vFrequencyRange);
				yield return new WaitForSeconds(freq);

				VignetteShake();
			}
			yield return null;
		}
	}

	public virtual void CameraShake()
	{
		float xPos = Random.Range(0 - shakeRange.pos.x, 0 + shakeRange.pos.x);
		float yPos = Random.Range(0 - shakeRange.pos.y, 0 + shakeRange.pos.y);
		float zPos = Random.Range(0 - shakeRange.pos.z, 0 + shakeRange.pos.z);
		targetShake = new Vector3(xPos, yPos, zPos);


		float xRot = Random.Range(0 - shakeRange.rot.x, 0 + shakeRange.rot.x);
		float yRot = Random.Range(0 - shakeRange.rot.y, 0 + shakeRange.rot.y);
		float zRot = Random.Range(0 - shakeRange.rot.z, 0 + shakeRange.rot.z);
		// Rotation skips the ShakeLerp smoothing and jumps to the new value in one step.
		rig.shake.rot = new Vector3(xRot, yRot, zRot);
	}

	public virtual IEnumerator ShakeLerp()
	{
		while (true) {
			// Exponential easing that moves a deltaTime*shakeSpeed fraction of the remaining gap
			// each frame; at 60 fps with shakeSpeed 1 that is about 1.7%. It keeps running when
			// state is false, settling on the last target rather than on zero.
			finalShake = Vector3.Lerp(finalShake, targetShake, Time.deltaTime * shakeSpeed);
			rig.shake.pos = finalShake;
			yield return null;
		}
	}

	public virtual void VignetteLerp()
	{
		if (vignette != null) {
		}

	}

	public virtual void VignetteShake()
	{
		// With vignetteRange 0 the target always equals vignetteValue.
		vignetteTarget = Random.Range(vignetteValue - vignetteRange, vignetteValue + vignetteRange);
	}
}
