/*
 * Fires pooled lasers at the player every delay seconds while active and the round runs unpaused.
 * Init builds a pool of lasersToSpawn lasers at the shoot point and listens for pause events.
 * Activate sets the target Transform and, when turning on, restarts the timer so the first shot
 * comes a full delay later.
 */
using System.Collections.Generic;
using UnityEngine;

public class CycleTrapLaserShooter : MonoBehaviour, EventListener
{
    public CycleTrapLaser laserPrefab;
    public Transform shooetPoint;

    public int lasersToSpawn = 5;

    public float delay = 3;

    private int index;
    private bool isActive;

    private float _startTime;
    private float _pauseTime;

    private Transform player;
    private List<CycleTrapLaser> spawnedLasers;

    void Update()
    {
        if (GamePlayManager.GameIsPaused == false && GamePlayManager.GameState == RoundState.GAME_STARTED && isActive == true)
        {
            if (Time.time - _startTime >= delay)
            {
                Shoot();
            }
        }
    }

    public void Init()
    {
        SpawnLasers();

        Eve.Listen<E_GameIsPaused>(GameIsPaused, this);
    }

    public void Activate(bool activate, Transform player)
    {
        this.player = player;

        isActive = activate;

        if (activate)
        {
            _startTime = Time.time;
        }
    }

    void Shoot()
    {
        _startTime = Time.time;
        // Shots cycle through the pool in turn: with 5 lasers they use indices 0 to 4 and then
        // wrap to 0, re-aiming that laser even if it is still flying.
        if (index == spawnedLasers.Count)
        {
            index = 0;
        }
        spawnedLasers[index++].Activate(player.position);
    }

    void SpawnLasers()
    {
        spawnedLasers = new List<CycleTrapLaser>();

        for (int i = 0; i < lasersToSpawn; i++)
        {
            CycleTrapLaser laser = Instantiate(laserPrefab, shooetPoint.position, Quaternion.identity);
            laser.Init();
            laser.transform.SetParent(transform);
            spawnedLasers.Add(laser);
        }
    }

    void GameIsPaused(BaseEvent bEvent)
    {
        E_GameIsPaused gameIsPaused = bEvent as E_GameIsPaused;
        if (gameIsPaused.PauseGame == true)
        {
            _pauseTime = Time.time;
        }
        else
        {
            // Shifts the start by the length of the pause so paused time does not count. Start 10,
            // pause at 11 and resume at 15 gives start 14, so with delay 3 the next shot comes at
            // 17.
            _startTime = _startTime + (Time.time - _pauseTime);
        }
    }

    
}
