/*
 * Cycles a UI Text's color between its starting color and secondColor, using alphaCurve's value as
 * the blend amount. Update drives ColorBlend, which restarts the curve every second of scaled
 * time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TextAlphaPulsate : MonoBehaviour
{
	private Color originalColor;

	public Color secondColor;

	private Color currentColor;

	public AnimationCurve alphaCurve;

	private float curveTime;

	public Text uiText;

	public float speedMultiplier;

	public TextAlphaPulsate()
	{
		speedMultiplier = 1f;
	}

	public virtual void Start()
	{
		originalColor = uiText.color;
		currentColor = originalColor;
	}

	public virtual void Update()
	{
		ColorBlend();
	}

	public virtual void AlphaBlend()
	{
		curveTime += Time.deltaTime * speedMultiplier;
		float curveValue = alphaCurve.Evaluate(curveTime);
		// AlphaBlend loops at the time of the curve's last key instead of a fixed 1.
		float loopLength = alphaCurve.keys[alphaCurve.length - 1].time;
		currentColor.a = originalColor.a * curveValue;
		if (curveTime >= loopLength)
		{
			curveTime = 0;
		}
	}

	public virtual void ColorBlend()
	{
		curveTime += Time.deltaTime * speedMultiplier;
		float curveValue = alphaCurve.Evaluate(curveTime);
		float loopLength = 1f;
		// A curve value of 0 gives the original color and 1 gives secondColor. Lerp clamps values
		// outside that range.
		currentColor = Color.Lerp(originalColor, secondColor, curveValue / loopLength);
		uiText.color = currentColor;
		// With speedMultiplier 2 the cycle restarts every 0.5 s, and the reset drops any time that
		// ran past the end.
		if (curveTime >= loopLength)
		{
			curveTime = 0;
		}
	}
}
