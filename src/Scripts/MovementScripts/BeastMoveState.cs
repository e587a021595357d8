/*
 * The Beast's free-movement state. Each update reads the movement axes and then the attack button,
 * moves the transform within the area's PlayerBounds at moveSpeed, and refreshes the animator's
 * speed.
 */
using UnityEngine;
using System;

[Serializable]
public class BeastMoveState : State
{
    Beast player;

    public float moveSpeed = 5f;

    public BeastMoveState()
    {
    }

    public void Init(StateMachine fsm, Entity entity)
    {
        base.Init(fsm);
        player = entity as Beast;

    }

    public override void DoBefore()
    {
    }

    public override void UpdateState(float deltaTime)
    {
        // Movement is read before PlayerMove, so the move uses this frame's axes.
        player.Input.UpdateMovement();
        player.Input.UpdateInput();

        AIHelper.PlayerMove(player.transform, player.Input.xAxis, player.Input.yAxis, deltaTime, moveSpeed, player.gameplayManager.ActiveArea.PlayerBounds);

        player.Animator.UpdateAnimator();
    }

    public override void DoAfter()
    {
    }
}
