using UnityEngine;

public enum SpawnSides
{
    LEFT,
    RIGHT,
    TOP
}

/// <summary>
/// Where an enemy comes into the arena from: it walks or jumps in from a side, or drops from the top
/// </summary>
public class SpawnPoint : MonoBehaviour
{
    public SpawnSides spawnSide;

    public SpawnSides SpawnSide
    {
        get { return spawnSide; }
    }

    public Vector3 Position
    {
        get { return transform.position; }
    }
}
