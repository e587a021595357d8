/*
 * Keeps waves of footballers coming while the football boss fights. Init subscribes to E_EnemyDied
 * and detaches the spawner from its parent, and SpawnEnemy asks the gameplay Spawner for
 * maxFootBallers at once. Each death while active advances a counter that triggers the next wave.
 * Deactivate stops respawning and KillALL finishes off the tracked footballers.
 */
using System.Collections.Generic;
using UnityEngine;

public class FootBallerSpawner : MonoBehaviour, EventListener
{
    public FootBallerBrain footBallerPrefab;
    public int maxFootBallers = 3;
    private Spawner spawner;
    private bool isActive = true;
    private int count = 0;

    /// <summary>
    /// Footballers from this spawner that are still tracked; deaths remove them and duplicates are
    /// skipped on spawn.
    /// </summary>
    List<EnemyBase> spawnedEnemies;

    private void OnDestroy()
    {
        Eve.CancelListener(this, "FootBallerSpawner");
    }

    public void Init(GamePlayManager gameplayManager)
    {
        Eve.Listen<E_EnemyDied>(EnemyDied, this);
        spawner = gameplayManager.Spawner;
        // Unparenting makes the spawner a root object, so it no longer follows the boss's
        // transform.
        transform.SetParent(null);
        spawnedEnemies = new List<EnemyBase>();
    }

    public void SpawnEnemy()
    {
        List<EnemyBase> enemies = spawner.SpawnEnemies(footBallerPrefab, maxFootBallers);
        foreach(EnemyBase enemy in enemies)
        {
            if(!spawnedEnemies.Contains(enemy))
            {
                spawnedEnemies.Add(enemy);
            }
        }
    }

    public void Deactivate()
    {
        isActive = false;
    }

    public void KillALL()
    {
        for(int i = 0; i < spawnedEnemies.Count; i++)
        {
            EnemyBase enemy = spawnedEnemies[i];
            if (enemy != null)
            {
                // Deals 1000 NORMAL damage to each tracked footballer that still exists.
                enemy.TakeDamage(1000, DamageType.NORMAL);
            }
        }
    }
    #region Events
    private void EnemyDied(BaseEvent bEvent)
    {
        E_EnemyDied e = bEvent as E_EnemyDied;

        //se remueven del listado de enemigos
        if (spawnedEnemies.Contains(e.enemy))
        {
            spawnedEnemies.Remove(e.enemy);
        }

        if(isActive)
        {
            //cuando hayan muerto 3, se spawnean 3 mas
            if(++count == maxFootBallers)
            {
                SpawnEnemy();
                count = 0;
            }
        }
    }
    #endregion
}
