// Stand-in for Path-o-logical PoolManager (global namespace here): named pools of prefab copies, reused after Despawn.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
    public static SpawnPoolsDict Pools { get; set; } = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
    readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

    // A pool is made the first time its name is asked for.
    public SpawnPool this[string key]
    {
        get
        {
            if (!pools.TryGetValue(key, out var pool)) pools[key] = pool = new SpawnPool();
            return pool;
        }
    }
}

public class SpawnPool
{
    readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
    readonly Dictionary<GameObject, List<GameObject>> free = new Dictionary<GameObject, List<GameObject>>();

    public GameObject Spawn(GameObject monsters, Vector3 position, Quaternion identity)
    {
        GameObject inst = null;
        if (free.TryGetValue(monsters, out var list))
        {
            while (list.Count > 0 && inst == null)
            {
                inst = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
            }
        }
        if (inst == null)
        {
            inst = Object.Instantiate(monsters, position, identity);
            prefabOf[inst] = monsters;
        }
        inst.transform.position = position;
        inst.transform.rotation = identity;
        inst.SetActive(true);
        return inst;
    }

    // An object that this pool did not spawn is only switched off.
    public void Despawn(GameObject gameObject)
    {
        if (gameObject == null) return;
        gameObject.SetActive(false);
        if (!prefabOf.TryGetValue(gameObject, out var prefab)) return;
        if (!free.TryGetValue(prefab, out var list)) free[prefab] = list = new List<GameObject>();
        if (!list.Contains(gameObject)) list.Add(gameObject);
    }
}
