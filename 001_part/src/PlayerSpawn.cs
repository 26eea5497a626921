/*
 * Respawns an object from the pool at spawnPoint after a delay: three seconds by default, or the
 * given number of seconds. A spawned object's HealthScript, if it has one, is reset, and the
 * object is sent NewLookat with 180, which it may ignore. spawnPoint is read after the delay, so
 * SetSpawnPoint also affects respawns already waiting.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerSpawn : MonoBehaviour  
{
	public Transform spawnPoint;
	public ObjectPool pool;
	
	public virtual void SetSpawnPoint (Transform tr )
	{
		spawnPoint = tr;
	}
	
	[ContextMenu("Respawn")]
	public virtual void Respawn ()
	{
		StartCoroutine(Reappear());
	}
	
	public virtual void Respawn ( float a )
	{
		StartCoroutine(Reappear(a));
	}
	
	public virtual IEnumerator Reappear ( float a )
	{
		yield return new WaitForSeconds(a);
		
		GameObject obj = pool.Spawn(this.spawnPoint);
		
		if(obj != null)
		{
		HealthScript hl = obj.GetComponent(typeof(HealthScript)) as HealthScript;
		
		if(hl != null)
		hl.Reset();
		
		obj.SendMessage("NewLookat", 180.0f, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual IEnumerator Reappear ()
	{
		yield return new WaitForSeconds(3);
		
		GameObject obj = pool.Spawn(this.spawnPoint);
		
		if(obj != null)
		{
		HealthScript hl = obj.GetComponent(typeof(HealthScript)) as HealthScript;
		
		if(hl != null)
		hl.Reset();
		
		obj.SendMessage("NewLookat", 180.0f, SendMessageOptions.DontRequireReceiver);
		}
	}
}
