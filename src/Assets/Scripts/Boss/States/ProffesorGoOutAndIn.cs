using System;
using UnityEngine;

/// <summary>
/// Phase 3 charge: the Professor crosses the arena, goes out one side and comes back in from the other to his spot
/// </summary>
[Serializable]
public class ProffesorGoOutAndIn : ProffesorGoOutOfTheScreen
{
    private bool isComingBack;

    public ProffesorGoOutAndIn()
    {
        speed = 12f;
    }

    public override void DoBefore()
    {
        isComingBack = false;
        base.DoBefore();
    }

    public override void UpdateState(float deltaTime)
    {
        if (!isComingBack)
        {
            base.UpdateState(deltaTime);
            return;
        }

        Vector2 home = probe.GoToPoint.targetPosition;
        AIHelper.MoveTowards(probe.transform, home, deltaTime, speed);

        if (AIHelper.GetDistance(probe.transform.position, home) < 0.1f)
        {
            ChangeState(ToState);
        }
    }

    protected override void OutsideTimeOver()
    {
        isComingBack = true;
        probe.CheckForFlip(probe.GoToPoint.targetPosition.x);
        probe.ProbeAnimator.Walk(true);
    }

    /// <summary>
    /// Round to the other side, where he comes back in from
    /// </summary>
    protected override void WentOut(Bounds cameraBounds)
    {
        Vector3 position = probe.transform.position;
        position.x = direction == Vector3.right ? cameraBounds.min.x - offset : cameraBounds.max.x + offset;
        probe.transform.position = position;

        ShowWarning(direction == Vector3.right ? WarningSignPosition.BOTTOM_LEFT : WarningSignPosition.BOTTOM_RIGHT);
    }
}
