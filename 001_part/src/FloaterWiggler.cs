/*
 * Two coroutines started in OnEnable make the object drift. ShakeUpdate picks a new random local
 * position and rotation target every rateMin to rateMax seconds, and ShakeLerp eases the transform
 * toward that target each frame. Each target axis lies within ±posVar or ±rotVar around the
 * parent's origin. enabledState pauses both loops without ending them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

[System.Serializable]
public class FloaterWiggler : MonoBehaviour 
{
	public bool enabledState = true;
	public float rateMin = 0.5f;
	public float rateMax = 1.0f;
	public Vector3 posVar;
	public Vector3 rotVar;
	public float posSpeed = 1.0f;
	public float rotSpeed = 1.0f;
	/// <summary>
	/// Both targets start at zero, so the object eases toward its parent's origin until the first
	/// target is picked.
	/// </summary>
	[HideInInspector] public Vector3 targetPos = new Vector3(0,0,0);
	[HideInInspector] public Vector3 targetRot = new Vector3(0,0,0);
	
	public UnityEvent onUpdate;
	
	public virtual void Start ()
	{
	}

	public virtual void OnEnable ()
	{
		//Randomly change target position and rotation
		StartCoroutine(ShakeUpdate());
		
		//Slerp to new transforms
		StartCoroutine(ShakeLerp());
	}
	
	public virtual IEnumerator ShakeUpdate ()
	{
		while(true)
		{
		if(enabledState)
		{
		float freq = Random.Range(rateMin, rateMax);
		
		yield return new WaitForSeconds(freq);
		
		UpdateTarget();
		}
		
		// While paused, the loop yields one frame per pass so it does not spin within a single
		// frame.
		yield return null;
		}
	}
	
	public virtual void UpdateTarget ()
	{
		float ranPosX = Random.Range(-posVar.x, posVar.x);
		float ranPosY = Random.Range(-posVar.y, posVar.y);
		float ranPosZ = Random.Range(-posVar.z, posVar.z);
		
		float ranRotX = Random.Range(-rotVar.x, rotVar.x);
		float ranRotY = Random.Range(-rotVar.y, rotVar.y);
		float ranRotZ = Random.Range(-rotVar.z, rotVar.z);

		targetPos = new Vector3(ranPosX, ranPosY, ranPosZ);
		targetRot = new Vector3(ranRotX, ranRotY, ranRotZ);
		
		if(onUpdate != null) onUpdate.Invoke();
	}
	
	public virtual IEnumerator ShakeLerp ()
	{
		while(true)
		{
		//Slerp to a new rotation and position	
		if(enabledState)
		{
		// The fraction deltaTime*posSpeed gives exponential easing. At 60 fps with posSpeed 1,
		// each frame closes about 1.7% of the remaining gap.
		this.transform.localPosition = Vector3.Slerp(this.transform.localPosition,targetPos,Time.deltaTime * posSpeed);
		this.transform.localRotation = Quaternion.Slerp(this.transform.localRotation, Quaternion.Euler(targetRot), Time.deltaTime * rotSpeed);
		}
		
		yield return null;
		}
	}
}
