using UnityEngine;

/// <summary>
/// The spawn points under the camera rig; a level disables the ones it doesn't use
/// </summary>
public class SpawnPointsSet : MonoBehaviour
{
    public SpawnPoint GetRandomPointBasedOnLevelSetup()
    {
        SpawnPoint[] spawnPoints = GetComponentsInChildren<SpawnPoint>();
        return spawnPoints[Random.Range(0, spawnPoints.Length)];
    }
}
