/*
 * Keeps one list of pooled instances, each tagged with a category index, and hands out an instance
 * of a requested category. Created and reused entries are put at the front, so scanning from the
 * back visits the least recently handed out first. CreateNew and the eviction branches keep
 * poolSize and each category's currentAmount in step with the list. Initialize must run before
 * Spawn because it copies the config and sets the static instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolSystem : MonoBehaviour
{
	
	public static ObjectPoolSystem instance;
	public ObjectPoolConfig config;
	public int poolSize;
	[Tooltip("if no deactivated objects of desired type can be found, allow for instantiating new ones and deleting deactivated ones")]
	public bool autoExpand = true;
	[Tooltip("if pool is full of desired type, grab the oldest and use it as though it were a new one")]
	public bool reuseActive = true;
	[Tooltip("if pool is full and all objects are active, destroy oldest object of other type and replace with new instance of desired type")]
	public bool destroyActive = true;
	public List<PooledObject> pool = new List<PooledObject>();
	
	
	void Awake()
	{
		Initialize();
	}

    public void Initialize()
    {
        poolSize = 0;
        // The config asset is replaced by an instantiated copy, so the currentAmount changes do
        // not alter the shared asset.
        config = Instantiate(config) as ObjectPoolConfig;
        instance = this;
        foreach (PoolCategory item in config.allCategories)
        {
            for (int i = 0; i < item.preSpawnAmount; i++)
            {
                // Pre-spawning stops adding once maxPoolSize is reached, though the loops keep
                // running.
                if (poolSize < config.maxPoolSize)
                {
                    CreateNew(item);
                }
            }
        }
    }
	
	void Update()
	{
	}
	
	public GameObject CreateNew(PoolCategory item)
	{
		Debug.Log("Created");
		// The category's position in allCategories becomes its index, and a category not in the
		// list gets -1.
		PooledObject newObj = new PooledObject(config.allCategories.IndexOf(item), item.prefab);
		pool.Insert(0, newObj);
		item.currentAmount += 1;
		poolSize +=1;
		newObj.instance.transform.SetParent(gameObject.transform);
		return newObj.instance;
	}
	
	[ContextMenu("SpawnA")]
	public void SpawnA()
	{
		Spawn(0).transform.position = gameObject.transform.position;
	}
	
	[ContextMenu("SpawnB")]
	public void SpawnB()
	{
		Spawn(1).transform.position = gameObject.transform.position;
	}
	
	[ContextMenu("SpawnC")]
	public void SpawnC()
	{
		Spawn(2).transform.position = gameObject.transform.position;
	}
	
	public GameObject Spawn(int a)
	{
		GameObject obj = null;
		// With an empty pool, the category is created outright without checking its maxAmount.
		if (pool.Count == 0 && autoExpand)
		{
			obj = CreateNew(config.allCategories[a]);
			obj.SetActive(true);
			obj.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			return obj;
		}
		else
		{
			// First choice is the oldest inactive instance of the category, which is moved to the
			// front.
			for (int i = pool.Count - 1; i >= 0; i--)
			{
				if (pool[i].index == a && !pool[i].instance.activeSelf)
				{
					obj = pool[i].instance;
					obj.SetActive(true);
					obj.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
					PooledObject tempObj = pool[i];
					pool.RemoveAt(i);
					pool.Insert(0, tempObj);
					return obj;
				}
			}

   			// Second choice is to grow the pool if both limits allow. That test does not depend on
   			// i, so it fires on the first pass.
   			for (int i = pool.Count - 1; i >= 0; i--)
			{
				if (poolSize < config.maxPoolSize && config.allCategories[a].currentAmount < config.allCategories[a].maxAmount && autoExpand)
				{
					obj = CreateNew(config.allCategories[a]);
					obj.SetActive(true);
					obj.SendMessage("Reset", SendMessageOptions.DontRequireReceiver); 
					return obj;
				}
				else if (poolSize >= config.maxPoolSize && config.allCategories[a].currentAmount < config.allCategories[a].maxAmount && autoExpand)
				{
					if (!pool[i].instance.activeSelf && pool[i].index != a)
					{
						config.allCategories[pool[i].index].currentAmount -= 1;
						poolSize -= 1;
						Destroy(pool[i].instance);
						pool.RemoveAt(i);
						obj = CreateNew(config.allCategories[a]);
						obj.SetActive(true);
						obj.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
						return obj;
					}
					else if (pool[i].instance.activeSelf && pool[i].index != a && destroyActive)
					{
						config.allCategories[pool[i].index].currentAmount -= 1;
						poolSize -= 1;
						Destroy(pool[i].instance);
						pool.RemoveAt(i);
						obj = CreateNew(config.allCategories[a]);
						obj.SetActive(true);
						obj.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
						return obj;
					}
				}
			}
			// Last choice is, with reuseActive, the oldest instance of the category, even if it is
			// active.
			for (int i = pool.Count - 1; i >= 0; i--)
			{
				if (reuseActive)
				{
					if (pool[i].index == a)
					{
						obj = pool[i].instance;
						obj.SetActive(true);
						obj.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
						PooledObject tempObj = pool[i];
						pool.RemoveAt(i);
						pool.Insert(0, tempObj);
						return obj;
					}
				}
			}
		}
		// This is reached only when no rule applied, and it returns null.
		return obj;
	}
}
