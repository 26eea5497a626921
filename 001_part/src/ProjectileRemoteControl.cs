using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ProjectileRemoteControl				
{
	public List<GameObject>		liveProjectiles; // read for any projectiles going on
	
	public ProjectileRemoteControl()
	{
		liveProjectiles	= new List<GameObject>();
	}
	
	/// <summary>
	/// Only the oldest entry is detonated; the list itself is never changed here.
	/// </summary>
	public virtual void DetonateProjectile()
	{
		if (liveProjectiles.Count > 0 && liveProjectiles[0] != null) liveProjectiles[0].SendMessage("AutoDestruct", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual IEnumerator DetonateAllProjectiles()
	{	
		// Detonate All Grenades
		if (liveProjectiles.Count > 0)
		{
			// Detonate all of them in a loop
			for (int i = 0; i < liveProjectiles.Count; i++)
			{
				DetonateProjectile();
				// Spaces detonations 0.05 seconds apart; has to be run as a coroutine.
				yield return new WaitForSeconds(0.05f);
			}
			
			// Detonate last grenade
			DetonateProjectile();
		}
	}
	
	public virtual void DetonateAllProjectilesInstant()
	{
		Debug.Log("Detonate All Grenades");
		
		//Detonate all of them in a loop
		foreach (GameObject proj in liveProjectiles)
		{
			proj.SendMessage("AutoDestruct", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void AddLiveProjectile(GameObject a)
	{
		liveProjectiles.Add(a);
	}
	
	/// <summary>
	/// Removes inactive entries; i is stepped back after each removal so the item shifted into that
	/// slot is still checked.
	/// </summary>
	public virtual void RemoveEmptyProjectiles()
	{
		for (int i = 0; i < liveProjectiles.Count; i++)
		{
			// A destroyed entry throws here, since only inactive objects are removed.
			if (liveProjectiles[i].activeSelf == false)
			{
				liveProjectiles.RemoveAt(i);
				i--;
			}
		}
	}
}
