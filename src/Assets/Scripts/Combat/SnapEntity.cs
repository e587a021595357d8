using UnityEngine;

//Nudges an entity a short way along one axis (lunge on a hit, line up with the target)
public class SnapEntity
{
    public enum SnapAxis
    {
        X,
        Y
    }

    private const float defaultDistance = 0.3f;

    public void Snap(Transform target, Vector3 direction, SnapAxis axis)
    {
        Snap(target, direction, defaultDistance, axis);
    }

    public void Snap(Transform target, Vector3 direction, float distance, SnapAxis axis)
    {
        Vector3 position = target.position;

        if (axis == SnapAxis.X)
        {
            position.x += direction.x * distance;
        }
        else
        {
            position.y += direction.y * distance;
        }

        target.position = position;
    }
}
