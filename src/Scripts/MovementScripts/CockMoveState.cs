/*
 * The GiantCock's movement state. Input and movement are processed only once finishedSummon is
 * true. The animator's speed is refreshed on every update.
 */
using UnityEngine;
using System;

[Serializable]
public class CockMoveState : State 
{
	GiantCock player;

    public float moveSpeed = 5.0f;

	public CockMoveState()
    {
    }

	public void Init(StateMachine fsm, Entity entity)
    {
        base.Init(fsm);
        player = entity as GiantCock;

    }

	public override void DoBefore()
	{
	}

    public override void UpdateState(float deltaTime)
    {
		// finishedSummon is also cleared when the ending starts, which stops input in the same
		// way.
		if(player.finishedSummon)
		{
			player.Input.UpdateMovement();
			player.Input.UpdateInput();

			AIHelper.PlayerMove(player.transform, player.Input.xAxis, player.Input.yAxis, deltaTime, moveSpeed, player.gameplayManager.ActiveArea.PlayerBounds);
		}
		player.Animator.UpdateAnimator();
    }

    public override void DoAfter()
    {
    }
}
