using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Brings enemies into the round at the camera's spawn points, and drops the pick ups
/// </summary>
public class Spawner
{
    public PickableItemsManager pickUpItems = new PickableItemsManager();

    private GamePlayManager gameplayManager;

    public Spawner(GamePlayManager gameplayManager)
    {
        this.gameplayManager = gameplayManager;
    }

    /// <summary>
    /// The enemies stay inactive until their swarm calls them; the nulls (wave breaks) are kept
    /// </summary>
    public List<EnemyBase> SpawnEnemies(List<EnemyBase> prefabs)
    {
        List<EnemyBase> enemies = new List<EnemyBase>();

        foreach (EnemyBase prefab in prefabs)
        {
            if (prefab != null)
            {
                enemies.Add(SpawnEnemy(prefab));
            }
            else
            {
                enemies.Add(null);
            }
        }

        return enemies;
    }

    /// <summary>
    /// Reinforcements: they join the fight at once
    /// </summary>
    public List<EnemyBase> SpawnEnemies(EnemyBase prefab, int count)
    {
        List<EnemyBase> enemies = new List<EnemyBase>();

        for (int i = 0; i < count; i++)
        {
            EnemyBase enemy = SpawnEnemy(prefab);
            enemy.isActive = true;
            enemy.SwarmStatus = SwarmStatus.ATTACKING;

            if (!gameplayManager.SwarmManager.ActiveEntities.Contains(enemy))
            {
                gameplayManager.SwarmManager.ActiveEntities.Add(enemy);
            }

            enemies.Add(enemy);
        }

        return enemies;
    }

    public void SpawnIllumi(Vector3 position, bool golden)
    {
        DroppableItemsPool pool = golden ? pickUpItems.IllumiBucketPool : pickUpItems.IllumiPool;
        pool.Dequee.SetPosition(position);
    }

    private EnemyBase SpawnEnemy(EnemyBase prefab)
    {
        SpawnPoint spawnPoint = gameplayManager.CameraManager.SpawnPoints.GetRandomPointBasedOnLevelSetup();
        EnemyBase enemy = Object.Instantiate(prefab, spawnPoint.Position, prefab.transform.rotation);
        enemy.Init(gameplayManager, spawnPoint);

        return enemy;
    }
}
