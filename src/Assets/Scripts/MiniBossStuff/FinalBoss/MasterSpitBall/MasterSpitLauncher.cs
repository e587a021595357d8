/*
 * Keeps a pool of five spit balls and fires them in turn from shootPoint. Init builds the pool and
 * must run before Shoot, and Pause passes the pause flag to every ball.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MasterSpitLauncher : MonoBehaviour {
    public Transform shootPoint;
    public MasterSpitBall spitBallPrefab;

    private List<MasterSpitBall> spawnedSpitBalls;
    private int index;
    private int spitsToSpawn = 5;

    public void Init(CameraFollow cameraFollow)
    {
        spawnedSpitBalls = new List<MasterSpitBall>();
        SpawnSpitBalls(cameraFollow);
    }

    public void Shoot()
    {
        // Round robin with no check for a ball still in flight: the sixth shot reuses the first
        // ball and moves it back to shootPoint.
        if (index == spawnedSpitBalls.Count)
            index = 0;
        
        spawnedSpitBalls[index++].ActivateBall(shootPoint);
    }

    public void Pause(bool pause)
    {
        foreach (var item in spawnedSpitBalls)
        {
            if (item != null)
                item.Pause(pause);
        }
    }

    private void SpawnSpitBalls(CameraFollow cameraFollow)
    {
        for (int i = 0; i < spitsToSpawn; i++)
        {
            // Each ball is parented to the launcher and receives the shoot point and camera it
            // uses for its reset.
            MasterSpitBall spit = Instantiate(spitBallPrefab, shootPoint.position, spitBallPrefab.transform.rotation);
            spit.transform.SetParent(transform);
            spit.Init(shootPoint, cameraFollow);
            spawnedSpitBalls.Add(spit);
        }
    }
}
