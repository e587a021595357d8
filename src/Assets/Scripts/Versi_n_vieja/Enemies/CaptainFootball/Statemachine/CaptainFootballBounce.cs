/*
 * Bounce attack: the boss hops between random points inside the camera-limited player bounds. It
 * moves only between the animation's START and STOP events and arms the contact hitbox on ATTACK.
 * Once numberOfBounces points are reached, it waits for the current hop to stop and returns to its
 * follow-up state, which is idle for the football boss.
 */
using System;
using UnityEngine;

[Serializable]
public class CaptainFootBallBounce : State
{
    public int numberOfBounces = 5;
    public float bounceMoveSpeed = 10f;

    private CaptainFootball boss;
    private Vector2 _targetPosition;
    private int bounceCounter;
    private bool move;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm, toState);
        boss = enemy as CaptainFootball;
    }

    #region State Methods
    public override void DoBefore()
    {
        bounceCounter = 0;
        // The body collider stays off for the whole bounce and is restored in DoAfter.
        boss.CircleCollider.enabled = false;
        _targetPosition = AIHelper.GenerateNewPointInCameraBounds(boss.gameplayManager.ActiveArea.PlayerBounds, boss.gameplayManager.CameraManager.CameraFollow);
        boss.AnimatorBase.PlayAnimation(CaptainFootballAnimator.Bounce);
    }

    public override void UpdateState(float deltaTime)
    {
        float distance = AIHelper.GetDistance(boss.transform.position, _targetPosition);
        // Coming within 0.1 of the target counts one bounce and picks the next target, so with 5
        // bounces the fifth arrival ends the sequence.
        if (bounceCounter < numberOfBounces)
        {
            if (distance > 0.1f)
            {
                if (move)
                {
                    AIHelper.MoveTowards(boss.transform, _targetPosition, deltaTime, bounceMoveSpeed);
                }
            }
            else
            {
                bounceCounter++;
                _targetPosition = AIHelper.GenerateNewPointInCameraBounds(boss.gameplayManager.ActiveArea.PlayerBounds, boss.gameplayManager.CameraManager.CameraFollow);
            }
        }
        else if (!move)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        // If the state ends between ATTACK and ATTACK_END the hitbox is still active, so it is
        // switched off here.
        if (boss.attack.gameObject.activeSelf)
        {
            boss.attack.gameObject.SetActive(false);
        }
        boss.CircleCollider.enabled = true;
    }
    #endregion

    #region Animation Events
    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        switch (aEvent)
        {
            case AnimationEvents.START:
                move = true;
                break;
            case AnimationEvents.STOP:
                move = false;
                break;
            case AnimationEvents.ATTACK:
                boss.attack.gameObject.SetActive(true);
                break;
            case AnimationEvents.ATTACK_END:
                boss.attack.gameObject.SetActive(false);
                break;
        }
    }
    #endregion
}
