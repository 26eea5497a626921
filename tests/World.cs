using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with an empty world and its own data folder.</summary>
public abstract class World : IDisposable
{
	protected World()
	{
		Host.Reset();
		Host.dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Host.dataPath);
	}

	public void Dispose()
	{
		Host.Reset();
		if (Directory.Exists(Host.dataPath)) Directory.Delete(Host.dataPath, true);
	}

	/// <summary>An inactive object, as a scene holds it before it loads: add components, set their
	/// fields, then Activate it so that Awake sees the inspector's values.</summary>
	protected static GameObject Obj(string name, Vector3 position = default(Vector3), Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.position = position;
		return go;
	}

	protected static GameObject Prefab(string name)
	{
		return Host.MakePrefab(new GameObject(name));
	}

	protected static T Activate<T>(T c) where T : Component
	{
		c.gameObject.SetActive(true);
		return c;
	}
}
