/*
 * Points the scene's PlayerSpawn at this checkpoint's transform when UpdateSpawnPoint is called.
 * The spawner is looked up once at Start.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class SetPlayerCheckpoint : MonoBehaviour
{
	public Transform spawnPointLocation;

	private PlayerSpawn playerSpawner;

	public SetPlayerCheckpoint()
	{
	}

	public virtual void Start()
	{
		PlayerSpawn temp = (PlayerSpawn)UnityEngine.Object.FindObjectOfType(typeof(PlayerSpawn));
		if (temp != null)
		{
			playerSpawner = temp;
		}
	}

	public virtual void UpdateSpawnPoint()
	{
		playerSpawner.SetSpawnPoint(spawnPointLocation);
	}
}
