/*
 * Keeps waves of enemies coming while the trap is on. SpawnEnemy asks the shared spawner for
 * maxEnemies enemies, then tracks and activates those not already tracked. EnemyDied counts deaths
 * of tracked enemies only.
 */
using System.Collections.Generic;
using UnityEngine;

public class CycleTrapSpawner : MonoBehaviour, EventListener
{
    public EnemyBase prefab;

    public int maxEnemies = 3;

    private Spawner spawner;
    private int count = 0;

    private List<EnemyBase> spawnedEnemies;

    void OnDestroy()
    {
        Eve.CancelListener(this, "CycleTrapSpawner");
    }

    public void Init(GamePlayManager gameplayManager)
    {
        Eve.Listen<E_EnemyDied>(EnemyDied, this);

        spawner = gameplayManager.Spawner;
        spawnedEnemies = new List<EnemyBase>();
    }

    public void SpawnEnemy()
    {
        List<EnemyBase> enemiesList = spawner.SpawnEnemies(prefab, maxEnemies);

        foreach(var enemy in enemiesList)
        {
            if(!spawnedEnemies.Contains(enemy))
            {
                spawnedEnemies.Add(enemy);
                enemy.isActive = true;
            }
        }
    }

    public void KillALL()
    {
        // The list is cleared before the damage, so any E_EnemyDied these deaths raise finds
        // nothing tracked and starts no new wave.
        List<EnemyBase> toKill = new List<EnemyBase>(spawnedEnemies);
        spawnedEnemies.Clear();
        count = 0;

        for(int i = 0; i < toKill.Count; i++)
        {
            EnemyBase enemy = toKill[i];

            if(enemy != null)
            {
                enemy.TakeDamage(1000, DamageType.NORMAL);
            }
        }
    }

    void EnemyDied(BaseEvent bEvent)
    {
        E_EnemyDied anEvent = bEvent as E_EnemyDied;

        if(spawnedEnemies.Contains(anEvent.enemy))
        {
            spawnedEnemies.Remove(anEvent.enemy);

            // When the count reaches maxEnemies, the next wave spawns and the count resets: with
            // maxEnemies 3, the third tracked death starts a new wave.
            if (++count == maxEnemies)
            {
                SpawnEnemy();
                count = 0;
            }
        }
    }
}
