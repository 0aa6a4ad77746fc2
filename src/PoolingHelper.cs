using UnityEngine;
using BRIVONOR;

/// <summary>
/// Using for call Pooling system much easier
/// </summary>
public static class PoolingHelper
{
    // Spawning object
    public static GameObject SpawnObject(ObjectPoolID objectID)
    {
        return PoolingSystem.instance.GetObject(objectID);
    }

    /// <summary>
    /// GetObject can return null, so this overload needs an id that has a pool.
    /// </summary>
    public static GameObject SpawnObject(ObjectPoolID objectID, Vector3 position)
    {
        GameObject spawningObject = PoolingSystem.instance.GetObject(objectID);
        spawningObject.transform.position = position;
        return spawningObject;
    }
}
