/*
 * On each enable, the trail's time is set to zero for one frame and then restored to the value
 * read in Awake. This lets the old points expire instead of streaking to the new position.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(TrailRenderer))]
public class TrailRenderReset : MonoBehaviour
{
	TrailRenderer trail;
	
	float originalTime;
	
	public virtual void Awake (){
	
		trail =  GetComponent(typeof(TrailRenderer)) as TrailRenderer;
		originalTime = trail.time;
	}
	
	public virtual void OnEnable (){ 
		
		StartCoroutine(ResetTrail());
	}
	
	public virtual IEnumerator ResetTrail (){
	
		trail.time = 0.0f;
	
		yield return null;
		
		trail.time = originalTime;
	}
}
