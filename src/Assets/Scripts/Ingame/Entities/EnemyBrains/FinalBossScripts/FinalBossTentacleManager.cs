/*
 * Pool of tentacle groups spawned once by Init and activated one at a time in round-robin order.
 * Each Activate call moves the next group onto the player. PlayerIsGrabbed and GroupIsActive are
 * true if any group reports them. Init must run before Activate, because Activate indexes the
 * spawned list.
 */
using System.Collections.Generic;
using UnityEngine;

public class FinalBossTentacleManager : MonoBehaviour
{
    public int groupsToSpawn = 3;
    public float tentacleDuration;
    public float tentacleAttackDistance = 3f;       // How close a player needs to be before activating
    public FinalBossTentacleGroup groupPrefab;

    private int index;
    private List<FinalBossTentacleGroup> spawnedObjects;

    public bool PlayerIsGrabbed
    {
        get { return CheckIfPlayerIsGrabbed(); }
    }

    public bool GroupIsActive
    { 
        get 
        {
            return CheckIfTentaclesAreActive();
        }
    }

    public void Init(PlayerBase player)
    {
        spawnedObjects = new List<FinalBossTentacleGroup>();
        SpawnGroups(player, tentacleDuration, tentacleAttackDistance);
    }

    public void Activate()
    {
        // Wraps to the start, so with groupsToSpawn 3 successive calls use groups 0, 1, 2, 0, and
        // so on.
        if (index == spawnedObjects.Count)
        {
            index = 0;
        }
        spawnedObjects[index++].Activate();
    }

    public void DeActivate()
    {
        foreach (FinalBossTentacleGroup group in spawnedObjects)
        {
            group.DeActivate();
        }
    }

    void SpawnGroups(PlayerBase player, float duration, float attackDistance)
    {
        FinalBossTentacleGroup group;
        for (int i = 0; i < groupsToSpawn; i++)
        {
            group = Instantiate(groupPrefab);
            group.transform.SetParent(transform);
            // The manager passes itself so that each tentacle can ask whether any group already
            // holds the player.
            group.Init(this, player, duration, attackDistance);
            spawnedObjects.Add(group);
        }
    }

    bool CheckIfPlayerIsGrabbed()
    {
        for (int i = 0;i < spawnedObjects.Count;i++)
        {
            if (spawnedObjects[i].PlayerIsGrabbed)
            {
                return true;
            }
        }
        return false;
    }

    bool CheckIfTentaclesAreActive()
    {
        for (int i = 0; i < spawnedObjects.Count; i++)
        {
            if (spawnedObjects[i].TentaclesAreActive)
            {
                return true;
            }
        }
        return false;
    }
}
