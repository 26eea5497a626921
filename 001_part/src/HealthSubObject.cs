/*
 * Declares serializable UnityEvent types carrying a float or a GameObject, and a chain that links
 * a game object to a parent and a list of sub-objects. The chain pushes kill and reset calls down
 * to sub-objects through their IKillable component, notifies the parent's IHasSubObjects component
 * when a death happens, and reports whether every sub-object's HealthScript is dead. Sub-objects
 * lacking the looked-up component are skipped by the kill and reset loops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.Events;
using UnityScript.Lang;

[Serializable]
public class UnityEventFloat : UnityEvent<float>
{
}

[Serializable]
public class UnityEventGO : UnityEvent<GameObject>
{
}

[Serializable]
public class HealthSubObjectChain : IResettable
{
	public GameObject parent;

	public List<GameObject> subObjects;

	public HealthSubObjectChain()
	{
		subObjects = new List<GameObject>();
	}

	public virtual void Reset()
	{
		ResetChildren();
	}

	public virtual void UpdateParent()
	{
		if (parent != null)
		{
			IHasSubObjects hasSubObjects = (IHasSubObjects)parent.GetComponent(typeof(IHasSubObjects));
			if (!RuntimeServices.EqualityOperator(hasSubObjects, null))
			{
				hasSubObjects.OnSubobjectDeath();
			}
		}
	}

	public virtual void KillChildren()
	{
		if (subObjects.Count > 0)
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(subObjects);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				GameObject gameObject = (GameObject)((current is GameObject) ? current : RuntimeServices.Coerce(current, typeof(GameObject)));
				IKillable killable = (IKillable)gameObject.GetComponent(typeof(IKillable));
				UnityRuntimeServices.Update(enumerator, gameObject);
				if (!RuntimeServices.EqualityOperator(killable, null))
				{
					killable.Death();
				}
			}
		}
	}

	public virtual void ResetChildren()
	{
		if (subObjects.Count > 0)
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(subObjects);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				GameObject gameObject = (GameObject)((current is GameObject) ? current : RuntimeServices.Coerce(current, typeof(GameObject)));
				IKillable killable = (IKillable)gameObject.GetComponent(typeof(IKillable));
				UnityRuntimeServices.Update(enumerator, gameObject);
				if (!RuntimeServices.EqualityOperator(killable, null))
				{
					killable.Reset();
				}
			}
		}
	}

	/// <summary>
	/// Returns true only when the list is non-empty and every entry's HealthScript reports isDead;
	/// an empty list gives false, and two children with one still alive also give false.
	/// </summary>
	public virtual bool GetChildrenState()
	{
		bool result = default(bool);
		if (subObjects.Count > 0)
		{
			result = true;
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(subObjects);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				GameObject gameObject = (GameObject)((current is GameObject) ? current : RuntimeServices.Coerce(current, typeof(GameObject)));
				HealthScript healthScript = (HealthScript)gameObject.GetComponent(typeof(HealthScript));
				UnityRuntimeServices.Update(enumerator, gameObject);
				// Each sub-object must carry a HealthScript, since its healthBasic is read here
				// without a null check.
				if (!healthScript.healthBasic.isDead)
				{
					result = false;
				}
			}
		}
		return result;
	}
}
