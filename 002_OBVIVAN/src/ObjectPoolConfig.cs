/*
 * A ScriptableObject asset, made from the New Object Pool menu, that stores a pool size limit of
 * 64 by default and a list of settings for each prefab.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "ObjectPoolConfig", menuName = "New Object Pool/PoolConfig", order = 1)]
public class ObjectPoolConfig : ScriptableObject
{
    public int maxPoolSize = 64;
    [Tooltip("List of all the objects that can be spawned")]
    public List<PoolCategory> allCategories = new List<PoolCategory>();
}

/// <summary>
/// Settings for one prefab, with defaults of 10 for preSpawnAmount and 3 for maxAmount. The values
/// are only stored here.
/// </summary>
[System.Serializable]
public class PoolCategory
{
    public bool infinite;
    public int currentAmount;
    public bool canDestroy;
    public GameObject prefab;
    public int preSpawnAmount = 10;
    public int maxAmount = 3;
}
