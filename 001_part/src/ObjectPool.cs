using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inactive copies of a prefab (or objects added by hand) handed out by Spawn.
/// </summary>
[Serializable]
public class ObjectPool
{
	public GameObject prefab;
	public int amount;
	public List<GameObject> pooledObjects = new List<GameObject>();
	
	bool started;
	
	// Adds the copies once; later calls add none.
	public virtual void Start()
	{
		if (started) return;
		started = true;
		if (prefab == null) return;
		
		for (int i = 0; i < amount; i++)
		{
			GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab);
			obj.SetActive(false);
			pooledObjects.Add(obj);
		}
	}
	
	public virtual GameObject Spawn(Transform at)
	{
		return Spawn(at.position, at.rotation);
	}
	
	/// <summary>
	/// Places and activates the first inactive object; null when every object is active.
	/// </summary>
	public virtual GameObject Spawn(Vector3 position, Quaternion rotation)
	{
		Start();
		
		for (int i = 0; i < pooledObjects.Count; i++)
		{
			GameObject obj = pooledObjects[i];
			if (obj != null && !obj.activeSelf)
			{
				obj.transform.position = position;
				obj.transform.rotation = rotation;
				obj.SetActive(true);
				return obj;
			}
		}
		return null;
	}
}
