/*
 * Knocks the player back, holds them down, then stands them up, before returning to movement. Each
 * phase restarts the timer. With the defaults that takes about 0.2 + 0.3 + 0.5 = 1 s.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerKnockBack : State
{
    enum FallStates
    {
        KNOCKBACK,
        FALL,
        STANDUP
    }

    Player player;
    Vector3 dir;
    float knockbackSpeed = 30;
    float knockBackDuration = 0.2f;
    float stayDownDuration = 0.3f;
    float getUpduration = 0.5f;

    private float timer;
    private FallStates states;
    private bool nextState;

    public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);
		player = entity as Player;
	}

    public override void DoBefore()
	{
        player.PlayerAnimator.SetTrigger("Knockback");
        timer = 0;
        states = FallStates.KNOCKBACK;
        nextState = false;
        // Each entry resets the direction this way, so dir always starts as Vector3.right.
        SetDirection(Vector3.left);
	}

    public override void UpdateState(float deltaTime)
	{
        timer += deltaTime;

        switch(states)
        {
            case FallStates.KNOCKBACK:

                if (timer < knockBackDuration)
                {
                    // The target is rebuilt each frame one unit beyond the current position along
                    // dir, so the player keeps sliding rather than settling.
                    Vector3 direction = new Vector3(player.transform.position.x + dir.x, player.transform.position.y, player.transform.position.z);
                    AIHelper.MoveTowards(player.transform, direction, deltaTime, knockbackSpeed);
                    AIHelper.CheckBorders(player.transform, player.gameplayManager.ActiveArea.PlayerBounds);
                    // The Fall trigger fires once, halfway through the knockback, at 0.1 s.
                    if (timer > knockBackDuration * 0.5f && !nextState)
                    {
                        nextState = true;
                        player.PlayerAnimator.SetTrigger("Fall");
                    }

                }
                else
                {
                    // Time left over on the switching frame is dropped.
                    timer = 0;
                    states = FallStates.FALL;
                }
 
                break;

            case FallStates.FALL:
                if (timer > stayDownDuration)
                {
                    timer = 0;
                    states = FallStates.STANDUP;
                    player.PlayerAnimator.SetTrigger("Getup");
                }

                break;

            case FallStates.STANDUP:
                if (timer > getUpduration)
                    stateMachine.ChangeState<PlayerMoveState>();
                break;
        }
        
	}

    public override void DoAfter()
	{

	}

    /// <summary>
    /// Moves opposite to the hit: a hit from Vector3.left maps to right, and any other vector maps
    /// to left.
    /// </summary>
    public void SetDirection(Vector3 hitDirection)
    {
        if (hitDirection == Vector3.left)
        {
            dir = Vector3.right;
        }
        else
        {
            dir = Vector3.left;
        }
    }

}
