/*
 * Spawns a fixed pool of tentacles in Init. While it is active and the round is running unpaused,
 * it activates the next tentacle every spawnRate seconds at a random point inside playerBounds.
 * playerIsGrabbed is shared state that the tentacles set and clear so that only one holds the
 * player. GameIsPaused shifts startTime so paused time does not count. KilLAllTentacles stops
 * spawning and retracts every tentacle.
 */
using System.Collections.Generic;
using UnityEngine;

public class MasterMovementTentacleManager : MonoBehaviour
{
    public bool playerIsGrabbed;
    public float allowedDistance = 8f;              // min distance between tentacles
    public float spawnRate = 3;                     // Time between activations
    public int tentaclesToSpawn = 10;
    public MasterMovementTentacle tentaclePrefab;
    private int index;
    private Bounds playerBounds;
    private List<MasterMovementTentacle> tentacles;
    private bool isActive;
    private float startTime;
    private float pauseTime;    

    void Update ()
    {
        if (GamePlayManager.GameState == RoundState.GAME_STARTED && !GamePlayManager.GameIsPaused && isActive)
        {            
            // startTime changes only here and in GameIsPaused, so the first spawn comes on the
            // first eligible frame once Time.time is at least spawnRate. After that one spawns
            // every spawnRate seconds, e.g. every 3 s.
            if (Time.time - startTime >= spawnRate)
            {
                ActivateTentacle();
                startTime = Time.time;
            }
        }
    }

    public void Init(PlayerBase player, Bounds playerBounds)
    {
        tentacles = new List<MasterMovementTentacle>();
        this.playerBounds = playerBounds;
        SpawnTentacles(player);
    }

    public void Activate(bool Activate)
    {
        isActive = Activate;        
    }

    public void KilLAllTentacles()
    {
        isActive = false;
        foreach (MasterMovementTentacle tentacle in tentacles)
        {
            tentacle.Activate(false);
        }
    }

    public void GameIsPaused(bool Paused)
    {
        if (Paused)
        {
            pauseTime = Time.time;
        }
        else
        {
            // Example: pausing at 20 s and resuming at 25 s moves startTime forward 5 s, so the
            // next spawn is pushed back by the pause.
            startTime += (Time.time - pauseTime);
        }
    }

    void ActivateTentacle()
    {
        // Cycles through the pool, so with 10 tentacles the 11th activation reuses tentacle 0.
        if (index == tentacles.Count)
        {
            index = 0;
        }        
        SetPosition(index);
        tentacles[index++].Activate(true);
    }

    void SpawnTentacles(PlayerBase player)
    {
        MasterMovementTentacle tentacle;
        for (int i = 0; i < tentaclesToSpawn; i++)
        {
            tentacle = Instantiate(tentaclePrefab);
            tentacle.transform.SetParent(transform);
            tentacle.Init(player, this);
            tentacles.Add(tentacle);
        }
    }

    /// <summary>
    /// Picks a random point in playerBounds, then walks the other tentacles in index order and
    /// re-rolls while the chosen one is closer than allowedDistance to the one being checked. Each
    /// pair allows at most 15 re-rolls, after which the last roll is kept. Hidden tentacles keep
    /// their last positions and are still checked.
    /// </summary>
    private void SetPosition(int index)
    {
        float xPos = Random.Range(playerBounds.min.x, playerBounds.max.x);
        float yPos = Random.Range(playerBounds.min.y, playerBounds.max.y);

        tentacles[index].transform.position = new Vector2(xPos, yPos);

        for (int tentacleIndex = 0; tentacleIndex < tentacles.Count; tentacleIndex++)
        {
            if (tentacleIndex == index)
            {
                continue;
            }
            int check = 0;
            // Example: with allowedDistance 8, a tentacle 5 units away forces a new roll, and a
            // roll 9 units away ends the loop.
            while (AIHelper.GetDistance(tentacles[index].transform.position, tentacles[tentacleIndex].transform.position) < allowedDistance && check < 15)
            {                
                xPos = Random.Range(playerBounds.min.x, playerBounds.max.x);
                yPos = Random.Range(playerBounds.min.y, playerBounds.max.y);
                tentacles[index].transform.position = new Vector2(xPos, yPos);
                check++;
            }
        }
    }
}
