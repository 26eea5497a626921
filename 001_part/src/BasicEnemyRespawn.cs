using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class BasicEnemyRespawn : MonoBehaviour 
{
	public bool spawnOnStart = true;
	public bool canRespawn;
	public float spawnTime = 5;
	public Transform spawnPoint;
	public ObjectPool pool;
	public int totalRespawns;
	public int maxTotalRespawns = 3;
	public bool infiniteRespawns;
	int pendingRespawns;
	
    //This script spawns enemies/other objects
    //from a list in an ObjectPool
    //spawns them at a given transform 
    //and checks for a HealthScript if they have any
    //then it spawns one of those objects at certain times/events.

	public virtual void Awake ()
	{
		// Hooks death listeners before the initial spawn, so every pooled object already reports
		// its death to this spawner.
		Initiate();
		
		if(spawnOnStart) SpawnAll();
		
		// Reset after SpawnAll so the initial wave does not count against maxTotalRespawns.
		totalRespawns = 0;
	}
	
	public virtual void Initiate ()
	{
		pool.Start();
		
		List<GameObject> poolObjs = pool.pooledObjects;
		
		for(int i = 0; i < poolObjs.Count; i ++)
		{
		HealthScript h = poolObjs[i].GetComponent(typeof(HealthScript)) as HealthScript;
		
		if(h != null) h.healthEvents.onDeath.AddListener(new UnityAction(this.OnPoolObjectDeath));
		}
	}
	
	public virtual void OnPoolObjectDeath ()
	{
		// Limited mode: each death schedules one delayed spawn while the count, with the spawns
		// still waiting, stays below maxTotalRespawns.
		if(canRespawn && totalRespawns + pendingRespawns < maxTotalRespawns && !infiniteRespawns)
		StartCoroutine(TimedSpawn());
		
		// Infinite mode ignores the count, so every death schedules another spawn.
		if(canRespawn && infiniteRespawns)
		StartCoroutine(TimedSpawn());
	}
	
	public virtual void SpawnOnce ()
	{
		// Scatter half-width in world units; each axis gets an offset in [-1, 1].
		float randomPos = 1;
		GameObject obj = pool.Spawn(spawnPoint);
		
		// A null result means the pool handed nothing out, so the counter is left untouched.
		if(obj != null)
		{
		HealthScript hl = obj.GetComponent(typeof(HealthScript)) as HealthScript;
		Rigidbody rb = obj.GetComponent(typeof(Rigidbody)) as Rigidbody;
		
			if(hl != null)
			hl.Reset();
			
			// Zeroing velocity stops a reused object from keeping the motion it had when it died.
			if(rb != null)
			rb.velocity = Vector3.zero;
			
		Vector3 pos = obj.transform.position;
		pos.x = pos.x + Random.Range(-randomPos, randomPos);
		obj.transform.position = pos;
		pos = obj.transform.position;
		pos.y = pos.y + Random.Range(-randomPos, randomPos);
		obj.transform.position = pos;
		
		totalRespawns ++;
		}
	}
	
	public virtual void SpawnAll ()
	{
		// Calls SpawnOnce once per pooled object, so each call also raises totalRespawns.
		List<GameObject> poolObjs = pool.pooledObjects;
		
		for(int i = 0; i < poolObjs.Count; i ++)
		{
		SpawnOnce();
		}
	}
	
	public virtual IEnumerator TimedSpawn (float delay )
	{
		yield return new WaitForSeconds(delay);
		
		SpawnOnce();
	}
	
	public virtual IEnumerator TimedSpawn ()
	{
		pendingRespawns ++;
		yield return new WaitForSeconds(this.spawnTime);
		pendingRespawns --;
		
		SpawnOnce();
	}
	
	public virtual IEnumerator TimedSpawnAll ( float delay )
	{
		yield return new WaitForSeconds(delay);
		
		SpawnAll();
	}
	
	public virtual IEnumerator TimedSpawnAll ()
	{
		yield return new WaitForSeconds(this.spawnTime);
		
		SpawnAll();
	}
}
