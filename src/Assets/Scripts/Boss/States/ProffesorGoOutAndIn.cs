using System;
using UnityEngine;

/// <summary>
/// Phase 3 charge: the Professor crosses the arena, goes out one side and comes back in from the other to his spot
/// </summary>
[Serializable]
public class ProffesorGoOutAndIn : State
{
    public UIProffesorProbeWarning warning;
    public float speed = 12f;
    public float offset = 7f;
    public float outsideTime = 3f;

    private ProffesorProbe probe;
    private Vector3 direction;
    private bool isOut;
    private bool isComingBack;
    private float timer;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        probe = enemy as ProffesorProbe;
        ToState = toState;
    }

    public override void DoBefore()
    {
        isOut = false;
        isComingBack = false;

        direction = probe.gameplayManager.PlayerManager.Player.transform.position.x > probe.transform.position.x ? Vector3.right : Vector3.left;
        probe.CheckForFlip(probe.transform.position.x + direction.x);
        probe.ProbeAnimator.Walk(true);
        probe.cattleguard.ToggleColliderOn(true);
        probe.gameplayManager.GameManager.soundManager.PlayFXSound(probe.GetAudio(ProffesorProbe.AudioType.MOVE), false);
    }

    public override void UpdateState(float deltaTime)
    {
        Bounds cameraBounds = probe.gameplayManager.ActiveArea.CameraBounds;

        if (isComingBack)
        {
            Vector2 home = probe.GoToPoint.targetPosition;
            AIHelper.MoveTowards(probe.transform, home, deltaTime, speed);

            if (AIHelper.GetDistance(probe.transform.position, home) < 0.1f)
            {
                ChangeState(ToState);
            }
        }
        else if (isOut)
        {
            timer -= deltaTime;

            if (timer < 0)
            {
                isComingBack = true;
                probe.CheckForFlip(probe.GoToPoint.targetPosition.x);
                probe.ProbeAnimator.Walk(true);
            }
        }
        else
        {
            AIHelper.MoveTowards(probe.transform, probe.transform.position + direction, deltaTime, speed);

            if (probe.transform.position.x > cameraBounds.max.x + offset || probe.transform.position.x < cameraBounds.min.x - offset)
            {
                //Round to the other side
                Vector3 position = probe.transform.position;
                position.x = direction == Vector3.right ? cameraBounds.min.x - offset : cameraBounds.max.x + offset;
                probe.transform.position = position;

                isOut = true;
                timer = outsideTime;
                probe.ProbeAnimator.Walk(false);

                warning.Init(probe.gameplayManager.CameraManager.CameraFollow, probe.gameplayManager.PlayerManager.Player.transform);
                warning.ActivateWarning(direction == Vector3.right ? WarningSignPosition.BOTTOM_LEFT : WarningSignPosition.BOTTOM_RIGHT, outsideTime);
            }
        }
    }

    public override void DoAfter()
    {
        probe.ProbeAnimator.Walk(false);
        probe.cattleguard.ToggleColliderOn(false);
    }
}
