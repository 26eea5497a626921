/*
 * Holds the pool's per-object record: a category index plus a fresh instance of the prefab,
 * created deactivated.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pool
{
	private List<PooledObject> pool = new List<PooledObject>();
}

[System.Serializable]
public class PooledObject
{
	public int index;
	public GameObject instance;
	
	public PooledObject(int a, GameObject b)
	{
		index = a;
		instance = GameObject.Instantiate(b) as GameObject;
		instance.SetActive(false);
	}
}
