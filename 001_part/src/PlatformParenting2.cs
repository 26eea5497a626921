/*
 * Makes rigidbodies that touch this object ride along with it by parenting them to its transform.
 * Any contact with a rigidbody adds it to newChildren and parents it. Leaving contact, becoming
 * inactive or this component being disabled unparents it again. OnCollisionStay adds bodies that
 * are in contact but not yet listed, for example after the list has been cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlatformParenting2 : MonoBehaviour
{
	internal bool alignToWorld;

	public List<GameObject> newChildren;

	public PlatformParenting2()
	{
		alignToWorld = true;
		newChildren = new List<GameObject>();
	}

	public virtual void Start()
	{
		newChildren.Clear();
	}

	public virtual void Update()
	{
		if (newChildren.Count >= 1)
		{
			for (int i = 0; i < newChildren.Count; i++)
			{
				GameObject current = newChildren[i];
				// Destroyed objects compare equal to null in Unity, so they are dropped from the
				// list without touching their transform.
				if (current == null)
					newChildren.Remove(current);
				else if (!current.activeSelf)
				{
					newChildren.Remove(current);
					RemoveParent(current);
				}
			}
		}
	}

	public virtual void OnCollisionEnter(Collision col)
	{
		if (col.rigidbody)
		{
			newChildren.Add(col.gameObject);
			SetParent(col.gameObject);
		}
	}

	public virtual void OnCollisionStay(Collision col)
	{
		if (col.rigidbody && !newChildren.Contains(col.gameObject))
		{
			newChildren.Add(col.gameObject);
			SetParent(col.gameObject);
		}
	}

	public virtual void OnCollisionExit(Collision col)
	{
		newChildren.Remove(col.gameObject);
		RemoveParent(col.gameObject);
	}

	public virtual void SetParent(GameObject child)
	{
		child.transform.parent = transform;
	}

	public virtual void RemoveParent(GameObject child)
	{
		// Only objects that still have a Rigidbody are unparented here.
		if (child.GetComponent<Rigidbody>())
		{
			child.transform.parent = null;
		}
	}

	public virtual void OnDisable()
	{
		ClearAll();
	}

	public virtual void ClearAll()
	{
		foreach (GameObject child in newChildren)
		{
			if (child != null)
			{
				child.transform.parent = null;
			}
		}
		newChildren.Clear();
	}
}
