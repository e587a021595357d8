/*
 * Makes the player drift around the spot where the state began, heading to random points within
 * offset of it and picking a new point on arrival. No input is read, so only an outside state
 * change ends it.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerBubbleState : State
{
    private Player _player;
    private Vector3 _targetPosition;
    private Vector3 _cachedPosition;

    private float moveSpeed = 1f;
    private float offset = 1f;

    public void Init(StateMachine fsm, Entity entity)
    {
        base.Init(fsm);
        _player = entity as Player;
    }

    public override void DoBefore()
    {
       
        _player.PlayerAnimator.PlayAnimation("Bubble");
        _cachedPosition = _player.transform.position;
        // Casting the Vector2 back to Vector3 gives a target with z = 0, whatever the player's z.
        _targetPosition = (Vector3)GenerateNewMovingPoint(_cachedPosition, offset);
    }

    public override void UpdateState(float deltaTime)
    {
        float distance = AIHelper.GetDistance(_player.transform.position, _targetPosition);

        if (distance > 0.001f)
        {
            AIHelper.MoveTowards(_player.transform, _targetPosition, Time.deltaTime, moveSpeed);
        }
        else
        {
            _targetPosition = (Vector3)GenerateNewMovingPoint(_cachedPosition, offset);
        }
    }

    public override void DoAfter()
    {
    }

    private Vector2 GenerateNewMovingPoint(Vector3 cachedPosition, float offset)
    {
        // Each point lies in a square of side 2 × offset around the entry position, e.g. entry (2,
        // 3) with offset 1 gives x in [1, 3] and y in [2, 4].
        float pointX = UnityEngine.Random.Range(cachedPosition.x - offset, cachedPosition.x + offset);
        float pointY = UnityEngine.Random.Range(cachedPosition.y - offset, cachedPosition.y + offset);

        return new Vector2(pointX, pointY);
    }
}
