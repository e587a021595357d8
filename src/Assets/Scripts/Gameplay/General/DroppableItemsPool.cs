using System.Collections.Generic;
using UnityEngine;

public class DroppableItemsPool
{
    Queue<PickUpBase> queue = new Queue<PickUpBase>();

    private PickUpBase prefabObject;
    private Transform parent;
    private int count;
    GamePlayManager gameplayManager;

    public DroppableItemsPool(GamePlayManager gameplayManager, PickUpBase prefab, int count, Transform parentObject = null)
    {
        this.gameplayManager = gameplayManager;
        prefabObject = prefab;
        parent = parentObject;
        this.count = count;
        SpawnObjects(prefab, count, parentObject);
    }

    public Queue<PickUpBase> Queue
    {
        get
        {
            return queue;
        }
    }
    /// <summary>
    /// Returns the next object queued in the pool.
    /// </summary>
    /// <returns>The first object in the pool queue.</returns>
    public PickUpBase Dequee
    {
        get
        {
            if (queue != null)
            {
                if (queue.Count > 0)
                    return queue.Dequeue();
                else
                    SpawnObjects(prefabObject, count, parent);
                return queue.Dequeue();
            }
            return null;
        }
    }

    /// <summary>
    /// Enqueues an object in the pool.
    /// </summary>
    /// <param name="item">Item to be queued.</param>
    public void Enqueue(PickUpBase item)
    {
        queue.Enqueue(item);
    }

    /// <summary>
    /// Spawns the objects in the queue
    /// </summary>
    /// <param name="prefab">Object to spawn (preferably the main prefab).</param>
    /// <param name="count">Number of objects to process.</param>
    /// <param name="parent">parent object of the object(Optional).</param>
    private void SpawnObjects(PickUpBase prefab, int count, Transform parent)
    {
        
        if (prefab)
            for (int i = 0; i < count; i++)
            {
                PickUpBase output = GameObject.Instantiate(prefab);
                queue.Enqueue(output);
                if (parent != null)
                {
                    output.transform.SetParent(parent);
                }
                output.Init(gameplayManager);

            }
    }
}
