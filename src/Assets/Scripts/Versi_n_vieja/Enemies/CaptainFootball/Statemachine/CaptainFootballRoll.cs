/*
 * Rolling attack: for a random time between rollDurationMin and rollDurationMax, the boss moves
 * diagonally at rollSpeed with its hitbox active. It flips direction when it nears the player
 * bounds and swaps the left and right roll animations to match, then returns to its follow-up
 * state.
 */
using System;
using UnityEngine;

[Serializable]
public class CaptainFootBallRoll : State
{
    public float rollSpeed = 30f;
    public float rollDurationMin = 2f;
    public float rollDurationMax = 6f;
    public float xOffset;
    public float yOffset;

    private float timer;
    private float duration;
    private CaptainFootball boss;
    /// <summary>
    /// Starts diagonal up-right and isn't reset in DoBefore, so each roll continues in the
    /// direction the last one ended with.
    /// </summary>
    private Vector3 direction = new Vector3(1, 1);

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        boss = enemy as CaptainFootball;
        ToState = toState;
    }

    #region State Methods
    public override void DoBefore()
    {
        timer = 0;
        duration = UnityEngine.Random.Range(rollDurationMin, rollDurationMax);
        ChangeAnimation(direction.x);
        boss.attack.gameObject.SetActive(true);
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        if (timer < duration)
        {
            // The target is always one step ahead along direction, so the boss keeps travelling
            // instead of arriving.
            AIHelper.MoveTowards(boss.transform, boss.transform.position + direction, deltaTime, rollSpeed);
            //CAMBIO DE DIRECCION
            if (boss.transform.position.x >= boss.gameplayManager.ActiveArea.PlayerBounds.max.x - xOffset)
            {
                // Only one edge is handled per frame, x edges first, so at a corner x flips now
                // and y flips on a later frame.
                direction.x = -1;
                ChangeAnimation(direction.x);
            }
            else if (boss.transform.position.x <= boss.gameplayManager.ActiveArea.PlayerBounds.min.x + xOffset)
            {
                direction.x = 1;
                ChangeAnimation(direction.x);
            }
            else if (boss.transform.position.y >= boss.gameplayManager.ActiveArea.PlayerBounds.max.y - yOffset)
            {
                direction.y = -1;
            }
            else if (boss.transform.position.y <= boss.gameplayManager.ActiveArea.PlayerBounds.min.y + yOffset)
            {
                direction.y = 1;
            }
        }
        else
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        boss.attack.gameObject.SetActive(false);
    }
    #endregion

    #region Private
    private void ChangeAnimation(float x)
    {
        // Zero or negative x plays the left roll.
        if (x > 0)
        {
            boss.AnimatorBase.PlayAnimation(CaptainFootballAnimator.RollRight);
        }
        else
        {
            boss.AnimatorBase.PlayAnimation(CaptainFootballAnimator.RollLeft);
        }
    }
    #endregion
}
