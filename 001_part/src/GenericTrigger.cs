/*
 * Filters trigger enter, stay and exit events by layer mask, passes the collider to the matching
 * UnityEvent, and fires OnStart at Start. While state is true every trigger callback is skipped;
 * with oneShot set, the first forwarded event sets it, and SetState can clear it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class GenericTrigger : MonoBehaviour
{
	// Reference
	public bool state								= false;
	
	// Layermask
	public LayerMask layerMask;
	
	// Event trigger
	public UnityEvent OnStart;
	
	public UnityEventCollider OnEnter;
	
	public UnityEventCollider OnStay;
	
	public UnityEventCollider OnExit;
	
	// Bools
	public bool debugAlert;
	public bool oneShot;
	
	public virtual void Start()
    {
        if (OnStart != null)
			OnStart.Invoke();
    }
	
	public virtual void SetState(bool a)
	{
		state							= a;
	}
	
	public virtual void OnTriggerEnter(Collider obj)
	{
		if (OnEnter != null && IsInLayerMask(obj.gameObject, layerMask) && !state)
		{
			OnEnter.Invoke(obj);
			if (oneShot)state							= true;
		}
		
	}
	
	public virtual void OnTriggerStay(Collider obj)
	{
		if (OnStay != null && IsInLayerMask(obj.gameObject, layerMask) && !state)
		{
			OnStay.Invoke(obj);
			if (oneShot)state							= true;
		}
	}
	
	public virtual void OnTriggerExit(Collider obj)
	{
		if (OnExit != null && IsInLayerMask(obj.gameObject, layerMask) && !state)
		{
			OnExit.Invoke(obj);
			if (oneShot)state							= true;
		}
	}
	
	public virtual bool IsInLayerMask(GameObject obj, LayerMask msk) 
	{
		// Shifts one bit to the object's layer index, so layer 3 gives 8, and tests that bit
		// against the mask.
		int objectLayer = 1 << obj.layer;
		if((msk.value & objectLayer) > 0) 
			return true;
		else
			return false;
	}
}
