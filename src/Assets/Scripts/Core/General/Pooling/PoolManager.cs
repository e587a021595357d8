/*
 * Keeps pools of pre-instantiated GameObjects keyed by Type, each stored as a PoolData array of
 * PoolInstance components. CreatePool or AddItemToPool fills an entry. RetrievePoolInstance hands
 * out the next dead instance, searching from the last one given out, and grows the array when none
 * is free. DestroyInstance returns an instance to the pool by deactivating it. The dictionary is
 * static, so every PoolManager object shares the same pools.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PoolManager
{
    /// <summary>
    /// numInstances matches instanceList.Length. instanceIndex holds the slot of the last retrieved
    /// instance, so the next search starts there.
    /// </summary>
    private class PoolData
    {
        public int numInstances;
        public int instanceIndex;
        public PoolInstance[] instanceList;
    }

    public enum PoolIds
    {
        Enemy,
        Weapon,
        Chicken
    }

    // Initialize pool
    private static Dictionary<Type, PoolData> pool = new Dictionary<Type, PoolData>();

    // Destroy-specific Type PoolData in pool
    public void ClearPoolList()
    {
        // RemovePool only destroys GameObjects and does not change the dictionary, so the
        // enumerator stays valid during the loop. Clear then removes the entries.
        foreach (KeyValuePair<Type, PoolData> pair in pool)
        {
            RemovePool(pair.Key);
        }
        pool.Clear();
    }

    // CreatePool: use only one time per PoolData
    public void CreatePool(Type type,GameObject prefab, int numInstances)
    {
        PoolData poolData = new PoolData();
        poolData.numInstances = numInstances;
        poolData.instanceList = new PoolInstance[numInstances];
        for (int i = 0; i < numInstances; i ++)
        {
            poolData.instanceList [i] = InstantiatePoolInstance (prefab);
        }
        // Dictionary.Add throws if the type already has a pool, so a type can be created again
        // only after ClearPoolList.
        pool.Add (type, poolData);
    }

    /// <summary>
    /// Creates a one-instance pool for the type. Because it also uses Add, calling it for a type
    /// that already has a pool throws rather than appending.
    /// </summary>
    public void AddItemToPool(Type type, GameObject prefab)
    {
        PoolData poolData = new PoolData();
        poolData.numInstances = 1;
        poolData.instanceList = new PoolInstance[1];
        poolData.instanceList[0] = InstantiatePoolInstance(prefab);

        pool.Add(type, poolData);
    }

    /// <summary>
    /// Checks only the first instance of each pool, so the result holds at most one T per pooled
    /// type, not every instance.
    /// </summary>
    public T[] GetPoolElements <T> ()
    {
        List <T> elements = new List<T>();
        foreach (KeyValuePair<Type, PoolData> poolData in pool)
        {
            if (poolData.Value.instanceList.Length > 0)
            {
                PoolInstance element = poolData.Value.instanceList [0];
                T type  = element.gameObject.GetComponent<T>();
                if (type != null)
                    elements.Add(type);
            }
        }
        return elements.ToArray();
    }

    // DestroyInstance
    public void DestroyInstance (PoolInstance instance)
    {
        instance.Kill ();
    }

    // GetNextAvailableInstance
    public PoolInstance RetrievePoolInstance (Type type)
    {
        // The indexer throws KeyNotFoundException when no pool exists for the type.
        PoolData poolData = pool [type];
        // Retrieve the instance index before the index of the last given instance
        for (int i = poolData.instanceIndex; i < poolData.instanceIndex + poolData.numInstances; i ++)
        {
            int instanceIndex = i < poolData.numInstances ? i : i % poolData.numInstances;
            if (!poolData.instanceList [instanceIndex].IsAlive)
            {
                poolData.instanceList [instanceIndex].Revive ();
                poolData.instanceIndex = instanceIndex;
                return poolData.instanceList [instanceIndex];
            }
        }
        // When every instance is alive, the array grows and the call repeats. The added tail
        // instances start dead, so the second call finds one.
        ResizePoolInstanceList (type);
        return RetrievePoolInstance (type);
    }

    //Remove all instances of specific Type
    private void RemovePool (Type id)
    {
        PoolData poolData = pool[id];
        for (int i = 0; i < poolData.numInstances; i++)
        {
            GameObject.Destroy (poolData.instanceList [i].gameObject);
        }
    }

    // Resize pool instance list to fit new instances
    private void ResizePoolInstanceList (Type id)
    {
        PoolData poolData = pool[id];
        // New instances are copies of the first pooled object rather than of the original prefab.
        // Init deactivates each copy afterwards.
        GameObject prefab = poolData.instanceList [0].gameObject;

        // Grows by 20 percent, and by at least one. For 4, floor(4.8)=4, so max(5,4)=5. For 10,
        // max(11,12)=12.
        int newSize = Mathf.Max(poolData.numInstances + 1, Mathf.FloorToInt(poolData.numInstances * 1.2f));
        PoolInstance[] newInstanceList = new PoolInstance[newSize];
        for (int j = 0; j < poolData.numInstances; j ++)
        {
            newInstanceList [j] = poolData.instanceList [j];
        }

        for (int k = poolData.numInstances; k < newSize; k ++)
        {
            newInstanceList [k] = InstantiatePoolInstance (prefab);
        }

        poolData.numInstances = newSize;
        poolData.instanceList = newInstanceList;
    }

    // Instantiate new add-on to pool
    PoolInstance InstantiatePoolInstance (GameObject prefab)
    {
        GameObject newObj = GameObject.Instantiate(prefab);
        PoolInstance instance = newObj.GetComponent<PoolInstance>();

        // A PoolInstance is added when the prefab lacks one, so any prefab can be pooled. Init
        // then kills the instance, so new instances start inactive and available.
        if (instance == null)
        {
            newObj.AddComponent<PoolInstance>();
            instance = newObj.GetComponent<PoolInstance>();
        }

        instance.Init();

        return instance;
    }
}
