using System;
using UnityEngine;

[Serializable]
public class Destruction
{
	public ObjectPool deathPrefab;
	public Explosion explosion;
	
	public virtual void Awake()
	{
		deathPrefab.Start();
	}
	
	/// <summary>
	/// Deactivates the target, then shows the death effect and explodes at its place.
	/// </summary>
	public virtual void Death(GameObject target)
	{
		target.SetActive(false);
		deathPrefab.Spawn(target.transform);
		explosion.Explode(target.transform);
	}
}
