using UnityEngine;

/// <summary>
/// The arena: the floor the characters walk on and the part of the level the camera may show.
/// Each is given by its corners, so moving a corner (MoveToPoint) resizes it while playing
/// </summary>
public class Area : MonoBehaviour
{
    public Transform playerBoundsMin;
    public Transform playerBoundsMax;
    public Transform cameraBoundsMin;
    public Transform cameraBoundsMax;

    public Bounds PlayerBounds
    {
        get { return GetBounds(playerBoundsMin, playerBoundsMax); }
    }

    public Bounds CameraBounds
    {
        get { return GetBounds(cameraBoundsMin, cameraBoundsMax); }
    }

    private Bounds GetBounds(Transform min, Transform max)
    {
        Bounds bounds = new Bounds();
        bounds.SetMinMax(min.position, max.position);
        return bounds;
    }
}
