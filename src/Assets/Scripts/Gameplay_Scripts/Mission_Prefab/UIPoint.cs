/*
 * Read-only holder for a position, scale and rotation. The values are set only through
 * constructors.
 */
using UnityEngine;

public class UIPoint{

    private Vector3 position;
    public Vector3 Position
    {
        get
        {
            return position;
        }
    }

    private Vector3 scale;

    public Vector3 Scale
    {
        get
        {
            return scale;
        }
    }


    private Vector3 rotation;

    public Vector3 Rotation
    {
        get
        {
            return rotation;
        }
    }

    public UIPoint() { }

    /// <summary>
    /// Leaves rotation at Vector3.zero. The parameterless constructor leaves all three at zero.
    /// </summary>
    public UIPoint(Vector3 pos, Vector3 sca)
    {
        position = pos;
        scale = sca;
    }

    public UIPoint(Vector3 pos, Vector3 sca, Vector3 rot)
    {
        position = pos;
        scale = sca;
        rotation = rot;
    }
}
