using System.Collections.Generic;
using UnityEngine;
using BRIVONOR;

/// <summary>
/// Creating a StartupPool will reserve for GameObject. From the beginning, it's easy to manage and call
/// those object. Each object will be use in right timing.
/// </summary>

[System.Serializable]
public class StartupPool
{
	public ObjectPoolID id;
    public int amount;
    public GameObject prefab;
}

public class PoolingSystem : Singleton<PoolingSystem>
{
    public StartupPool[] startupPools;
    public Dictionary<ObjectPoolID, List<GameObject>> mainPools = new Dictionary<ObjectPoolID, List<GameObject>>();

    /// <summary>
    /// Clearing first means every pool is rebuilt fresh from startupPools on each Awake.
    /// </summary>
    public override void Awake()
    {
        base.Awake(); 
        mainPools.Clear();
        CreatePools();
    }

    // From array startup pools, create new pools
    private void CreatePools()
    {
        GameObject poolParent = new GameObject("Pools");
        poolParent.transform.parent = t_gameObject.transform;

        // Each id may be listed only once. A second entry with the same id makes Dictionary.Add
        // throw.
        for (int i = 0; i < startupPools.Length; i++)
        {
            StartupPool pool = startupPools[i];

            // if pool object is null or pool amount == 0, then pass
            if (pool.id == ObjectPoolID.None || pool.prefab == null || pool.amount == 0) continue;
            
            List<GameObject> newObjectList = new List<GameObject>();
            mainPools.Add(startupPools[i].id, newObjectList);
            for (int j = 0; j < pool.amount; j++)
            {
                GameObject newObjInstance = GameObject.Instantiate(pool.prefab);
                newObjInstance.SetActive(false);
                newObjInstance.name = startupPools[i].id.ToString() + "_" + j;
                newObjInstance.transform.parent = poolParent.transform;
                newObjectList.Add(newObjInstance);
            }
        }
    }

    // Get (Spawn) an object from pool
    public GameObject GetObject(ObjectPoolID type)
    {
        List<GameObject> currentPool;
        mainPools.TryGetValue(type, out currentPool);

        if (type == ObjectPoolID.None || currentPool == null || currentPool.Count == 0) return null;

        foreach (var obj in currentPool)
        {
            if (!obj.activeInHierarchy)
            {
                // Spawn Object
                obj.SetActive(true);
                return obj;
            }
        }

        // The extra object is not parented under "Pools". Its name continues the numbering: a pool
        // of 5 adds "X_5".
        GameObject prefab = null;
        
        // If can't find non-active object in pool
        // find prefab with type
        for (int i = 0; i < startupPools.Length; i++)
        {
            if (startupPools[i].id == type)
            {
                prefab = startupPools[i].prefab;
                break;
            }
        }

        // and create new prefab, set new GameObject to current pool
        GameObject newObjInstance = GameObject.Instantiate(prefab);
        newObjInstance.SetActive(true);
        newObjInstance.name = type.ToString() + "_" + currentPool.Count;
        currentPool.Add(newObjInstance);
        return newObjInstance;
    }

    // Get All alive object from pool
    public List<GameObject> GetAliveObjects(ObjectPoolID[] poolsID)
    {
        List<GameObject> aliveObjectList = new List<GameObject>();
        for (int i = 0; i < poolsID.Length; i++)
        {
            List<GameObject> pool = mainPools[poolsID[i]];
            foreach (var obj in pool)
            {
                // Just get alive object
                if (obj.activeInHierarchy) aliveObjectList.Add(obj);
            }
        }
        return aliveObjectList;
    }

    // Just automatically press button sort
    private void OnValidate()
    {
        System.Collections.Generic.IComparer<StartupPool> comparer = new PoolingObjectSort();
        System.Array.Sort(startupPools, comparer);
    }
}

public class PoolingObjectSort : System.Collections.Generic.IComparer<StartupPool>
{
    /// <summary>
    /// The enum ids are not strings, so the comparer falls back to the default ordering by enum
    /// value.
    /// </summary>
    public int Compare(StartupPool x, StartupPool y)
    {
        return new System.Collections.CaseInsensitiveComparer().Compare(x.id, y.id);
    }
}
