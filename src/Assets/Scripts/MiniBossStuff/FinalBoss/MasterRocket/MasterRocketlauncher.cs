/*
 * Keeps a fixed pool of rockets and drops one at a random point in the player's area every
 * shootRate seconds while the round runs. Init builds the pool, Activate starts or stops firing,
 * KillAllRockets hides every rocket, and GameIsPaused shifts the timer so paused time is not
 * counted. Each shot decides whether its rocket will stick, and a rocket can stick only when no
 * other rocket is stuck.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MasterRocketlauncher : MonoBehaviour
{
    public float shootRate = 3f;
    public int rocketsToSpawn = 5;
    public float damageToBoss;
    public float xOffset = 1f;
    public float yOffset = 1f;
    [Range(0f, 100f)]
    public float percentageToStuck = 20;
    public MasterRocket rocketPrefab;

    private List<MasterRocket> spawnedRockets;
    private int index;
    private Bounds playerBounds;
    private bool isActive;
    private float startTime;
    private float pauseTime;

    void Update()
    {
        // Fires only while the round is started, the game is not paused and the launcher is
        // active.
        if (GamePlayManager.GameState == RoundState.GAME_STARTED && !GamePlayManager.GameIsPaused && isActive)
        {
            if (Time.time - startTime >= shootRate)
            {
                ShootRocket();
                startTime = Time.time;
            }
        }
    }

    public void Init(FinalBossBrain boss)
    {
        playerBounds = boss.gameplayManager.ActiveArea.PlayerBounds;
        spawnedRockets = new List<MasterRocket>();
        SpawnRockets(boss, playerBounds);
    }

    public void Activate(bool activate)
    {
        isActive = activate;
        if (isActive)
        {
            // Turning the launcher on fires at once instead of waiting a full shootRate.
            ShootRocket();
            startTime = Time.time;
        }
    }

    public void KillAllRockets()
    {
        isActive = false;
        foreach (var item in spawnedRockets)
        {
            item.DeActivate();
        }
    }

    public void GameIsPaused(bool Paused)
    {
        // Example: with startTime 8, a pause at 10 and a resume at 14, startTime moves to 12, so
        // the 4 paused seconds do not count toward shootRate.
        if (Paused)
            pauseTime = Time.time;
        else
            startTime += Time.time - pauseTime;

        foreach (var item in spawnedRockets)
        {
            if (item != null)
                item.Pause(Paused);
        }
    }

    private void SpawnRockets(FinalBossBrain boss, Bounds playerBounds)
    {
        for (int i = 0; i < rocketsToSpawn; i++)
        {
            MasterRocket rocket = Instantiate(rocketPrefab, transform.position, rocketPrefab.transform.rotation);
            rocket.transform.SetParent(transform);
            rocket.Init(boss, damageToBoss);
            spawnedRockets.Add(rocket);
        }
    }

    private void ShootRocket()
    {
        // Wraps the index to 0 after the last rocket. If the chosen rocket is still showing, the
        // index moves one step ahead without checking that rocket. rocketsToSpawn must be at least
        // one for the lookup.
        if (index == spawnedRockets.Count)
            index = 0;
        if (spawnedRockets[index].gameObject.activeSelf)
            index = (index + 1) % spawnedRockets.Count;

        Vector3 dropPosition = DropPosition(playerBounds);
        bool rocketCanStuck = RocketCanStuck();
        spawnedRockets[index++].Activate(dropPosition, rocketCanStuck);
    }

    private Vector3 DropPosition(Bounds playerBounds)
    {
        // The range is inset by the offsets: with bounds from -10 to 10 and an xOffset of 1, x
        // falls between -9 and 9.
        float x = UnityEngine.Random.Range(playerBounds.min.x + xOffset, playerBounds.max.x - xOffset);
        float y = UnityEngine.Random.Range(playerBounds.min.y + yOffset, playerBounds.max.y - yOffset);

        return new Vector3(x, y, 0f);
    }

    private bool RocketCanStuck()
    {
        // value runs from 0 to 99 and the test is <=, so a percentageToStuck of 20 passes 21 of
        // the 100 values; a roll that passes still returns false if any rocket is already stuck.
        int value = UnityEngine.Random.Range(0, 100);
        if (value <= percentageToStuck)
        {
            foreach (var item in spawnedRockets)
            {
                if (item.IsStuck)
                    return false;
            }
            return true;
        }
        return false;
    }
}
