/*
 * Drives a guard back and forth across the camera view as a charging attack. Init stretches
 * passingTime at random and sets the attack's damage. Entry points the guard toward the player; if
 * the guard is more than offset outside the camera limits, it is first moved to a random height.
 * Updates move it along dir at speed and turn it once it passes offset beyond the edge ahead. Time
 * counts only while the guard is well inside the view, and after passingTime the state moves to
 * ToState.
 */
using UnityEngine;
using System;

[Serializable]
public class SecurityGuardRide : State
{
    public ChargeAttack attack;
    SecurityGuardBrain guard;
    Vector3 dir;
    public float speed = 20;
    public float passingTime = 10;
    public float timeOffset = 1;
    float timer;
    float offset = 7;
    public float damage = 10;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        // Random.Range on floats includes both ends, so a base of 10 becomes a value from 10 to
        // 20.
        passingTime += UnityEngine.Random.Range(0, passingTime);
        guard = enemy as SecurityGuardBrain;
        ToState = toState;
        attack.Init(damage);
    }

    public override void DoBefore()
    {
        if (guard.transform.position.x < guard.gameplayManager.CameraManager.CameraFollow.Min.x  - offset||
            guard.transform.position.x > guard.gameplayManager.CameraManager.CameraFollow.Max.x   + offset) 
        {
            SetDirection();
        }
        else
        {

            dir = guard.transform.position.x > guard.gameplayManager.PlayerManager.Player.transform.position.x ? Vector3.left : Vector3.right;

            guard.CheckForFlip(guard.gameplayManager.PlayerManager.Player.transform.position.x);
        }

        guard.AnimatorBase.PlayAnimation("Walk");
        foreach (Collider2D collider in guard.Colliders)
        {
            collider.enabled = true;
        }
        RideState(true);
    }

    public override void UpdateState(float deltaTime)
    {
        // Time counts only while x is more than offset inside both limits: with Min.x 0, Max.x 30
        // and offset 7, that is between 7 and 23.
        if (guard.transform.position.x > guard.gameplayManager.CameraManager.CameraFollow.Min.x  + offset)
        {
            if (guard.transform.position.x < guard.gameplayManager.CameraManager.CameraFollow.Max.x  - offset)
            {
                timer += deltaTime;
            }
        }
        if (timer>passingTime)
        {
            ChangeState(ToState);
            timer = 0;
        }
        else if (dir == Vector3.left)
        {
            if (guard.transform.position.x < guard.gameplayManager.CameraManager.CameraFollow.Min.x - offset)
            {
                SetDirection();
            }
        }
        else
        {
            if (guard.transform.position.x > guard.gameplayManager.CameraManager.CameraFollow.Max.x + offset)
            {
                SetDirection();
            }
        }

        // Aiming one unit ahead along dir on each update keeps the guard moving in that direction
        // instead of stopping at a fixed point.
        AIHelper.MoveTowards(guard.transform, guard.transform.position + dir, deltaTime, speed);
    }

    public override void DoAfter()
    {
        RideState(false);
    }

    /// <summary>
    /// Heads toward the player, then moves the guard to a random y within the player bounds, so
    /// each pass can come on a different line, and shows the attack object.
    /// </summary>
    void SetDirection()
    {
        dir = guard.transform.position.x > guard.gameplayManager.PlayerManager.Player.transform.position.x ? Vector3.left : Vector3.right;
        float randomY = UnityEngine.Random.Range(guard.gameplayManager.ActiveArea.PlayerBounds.min.y, guard.gameplayManager.ActiveArea.PlayerBounds.max.y);
        Vector3 newPosition = guard.transform.position;
        newPosition.y = randomY;
        guard.transform.position = newPosition;
        attack.gameObject.SetActive(true);
        guard.CheckForFlip(guard.gameplayManager.PlayerManager.Player.transform.position.x);
    }

    void RideState(bool state)
    {
        attack.enabled = state;
    }

}
