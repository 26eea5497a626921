/*
 * Resets a fixed set of HealthScript objects in three ways. It can reset only the dead ones, reset
 * all of them only when every one is dead, or reset all of them regardless, optionally killing
 * each one first. The group respawn reports success or failure through onRespawn and
 * onRespawnFail.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class RespawnTester : MonoBehaviour
{
	public HealthScript[] objects;

	public UnityEvent onRespawn;

	public UnityEvent onRespawnFail;

	public bool killOnReset;

	public RespawnTester()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void RespawnDead()
	{
		foreach (HealthScript child in objects)
		{
			if (child.healthBasic.isDead)
			{
				child.Reset();
			}
		}
	}

	public virtual void RespawnGroup()
	{
		bool canRespawn = true;
		for (int i = 0; i < objects.Length; i++)
		{
			if (!objects[i].healthBasic.isDead)
			{
				canRespawn = false;
			}
		}
		if (canRespawn)
		{
			foreach (HealthScript child in objects)
			{
				child.Reset();
				// onRespawn is raised once for each object that is reset, so listeners run
				// objects.Length times.
				if (onRespawn != null)
				{
					onRespawn.Invoke();
				}
			}
			Debug.Log("Respawned all objects");
		}
		if (!canRespawn)
		{
			if (onRespawnFail != null)
			{
				onRespawnFail.Invoke();
			}
			Debug.Log("Respawn failed! Destroy all objects in order to respawn");
		}
	}

	public virtual void ResetGroup()
	{
		foreach (HealthScript child in objects)
		{
			if (killOnReset)
			{
				child.Death();
			}
			child.Reset();
		}
	}
}
