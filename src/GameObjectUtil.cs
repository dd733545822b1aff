using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes objects from prefabs through one pool per prefab: Destroy hides a pooled instance, and the
/// next Instantiate of that prefab reuses it.
/// </summary>
public static class GameObjectUtil
{
    static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

    public static GameObject Instantiate(GameObject prefab, Vector3 position)
    {
        List<GameObject> pool;
        if (!pools.TryGetValue(prefab, out pool))
        {
            pool = new List<GameObject>();
            pools.Add(prefab, pool);
        }
        foreach (GameObject pooled in pool)
        {
            // An instance destroyed with its scene or its parent is gone, not free.
            if (pooled != null && !pooled.activeSelf)
            {
                pooled.transform.position = position;
                pooled.transform.rotation = prefab.transform.rotation;
                pooled.SetActive(true);
                return pooled;
            }
        }
        GameObject instance = (GameObject)Object.Instantiate(prefab);
        instance.transform.position = position;
        pool.Add(instance);
        return instance;
    }

    public static void Destroy(GameObject gameObject)
    {
        foreach (List<GameObject> pool in pools.Values)
        {
            if (pool.Contains(gameObject))
            {
                gameObject.SetActive(false);
                return;
            }
        }
        Object.Destroy(gameObject);
    }

    public static void DestroyObjectPool()
    {
        pools.Clear();
    }
}
