using UnityEngine;

/// <summary>
/// The camera rig: the follow camera and the spawn points that travel with it
/// </summary>
public class CameraManager : MonoBehaviour
{
    public CameraFollow CameraFollow { get; private set; }
    public SpawnPointsSet SpawnPoints { get; private set; }

    void Awake()
    {
        CameraFollow = GetComponentInChildren<CameraFollow>();
        SpawnPoints = GetComponentInChildren<SpawnPointsSet>();
    }
}
