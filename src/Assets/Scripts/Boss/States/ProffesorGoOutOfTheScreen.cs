/*
 * Boss state that drives the Professor toward the player's side until he is more than offset past
 * the camera bounds, waits offstage for outsideTime while a warning marks where he will come back,
 * then changes to ToState. Init must run before DoBefore, because it sets probe. DoBefore picks
 * the direction once and turns the cattleguard collider on, and DoAfter turns it off again.
 * WentOut and OutsideTimeOver are the hooks a subclass overrides to change where he reappears and
 * what follows the wait.
 */
using System;
using UnityEngine;

/// <summary>
/// The Professor charges at the player and off the screen; a warning shows where he comes back from
/// </summary>
[Serializable]
public class ProffesorGoOutOfTheScreen : State
{
    public UIProffesorProbeWarning warning;
    public float speed = 10f;
    public float offset = 7f;
    public float outsideTime = 3f;

    protected ProffesorProbe probe;
    protected Vector3 direction;
    protected bool isOut;
    protected float timer;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        probe = enemy as ProffesorProbe;
        ToState = toState;
    }

    public override void DoBefore()
    {
        isOut = false;

        // The direction is fixed for the whole charge. If the player stands at exactly his x, he
        // goes left.
        direction = probe.gameplayManager.PlayerManager.Player.transform.position.x > probe.transform.position.x ? Vector3.right : Vector3.left;
        probe.CheckForFlip(probe.transform.position.x + direction.x);
        probe.ProbeAnimator.Walk(true);
        probe.cattleguard.ToggleColliderOn(true);
        probe.gameplayManager.GameManager.soundManager.PlayFXSound(probe.GetAudio(ProffesorProbe.AudioType.MOVE), false);
    }

    public override void UpdateState(float deltaTime)
    {
        if (!isOut)
        {
            AIHelper.MoveTowards(probe.transform, probe.transform.position + direction, deltaTime, speed);

            Bounds cameraBounds = probe.gameplayManager.ActiveArea.CameraBounds;
            // Example: with cameraBounds.max.x at 10 and offset 7, he counts as out once his x
            // passes 17.
            if (probe.transform.position.x > cameraBounds.max.x + offset || probe.transform.position.x < cameraBounds.min.x - offset)
            {
                isOut = true;
                timer = outsideTime;
                probe.ProbeAnimator.Walk(false);
                WentOut(cameraBounds);
            }
        }
        else
        {
            timer -= deltaTime;

            // The timer must drop below zero, so with outsideTime 3 the state ends on the first
            // frame after three seconds.
            if (timer < 0)
            {
                OutsideTimeOver();
            }
        }
    }

    protected virtual void OutsideTimeOver()
    {
        ChangeState(ToState);
    }

    /// <summary>
    /// He comes back on the side he went out
    /// </summary>
    protected virtual void WentOut(Bounds cameraBounds)
    {
        ShowWarning(direction == Vector3.right ? WarningSignPosition.BOTTOM_RIGHT : WarningSignPosition.BOTTOM_LEFT);
    }

    protected void ShowWarning(WarningSignPosition position)
    {
        warning.Init(probe.gameplayManager.CameraManager.CameraFollow, probe.gameplayManager.PlayerManager.Player.transform);
        // The sign stays up for outsideTime, the same span as the wait offstage.
        warning.ActivateWarning(position, outsideTime);
    }

    public override void DoAfter()
    {
        probe.ProbeAnimator.Walk(false);
        probe.cattleguard.ToggleColliderOn(false);
    }
}
