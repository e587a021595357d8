/*
 * Walks a chicken to one random point and passes to ToState on arrival. A golden chicken picks its
 * point from the player bounds and the camera follow; other chickens use the player bounds alone.
 */
using UnityEngine;

[System.Serializable]
public class ChickenGoToARandomPointState : State
{
    public float speed;
    private Chicken chicken;
    private Vector2 _targetPosition;    

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        chicken = enemy as Chicken;
        ToState = toState;
    }

    public override void DoBefore()
    {
		// The walk animation is skipped when the chicken has no animator.
		if (chicken.AnimatorBase != null)
			chicken.AnimatorBase.PlayAnimation("Walk");

        if (chicken.isGolden == true)
        {
            this._targetPosition = AIHelper.GenerateNewPointInCameraBounds(chicken.gameplayManager.ActiveArea.PlayerBounds, chicken.gameplayManager.CameraManager.CameraFollow);
        }
        else
        {
            this._targetPosition = AIHelper.GenerateNewPointInArea(chicken.gameplayManager.ActiveArea.PlayerBounds);
        }
    }

    public override void UpdateState(float deltaTime)
    {
        float d = AIHelper.GetDistance(chicken.transform.position, _targetPosition);
        if (d > 0.1f)
        {
            AIHelper.MoveTowards(chicken.transform, _targetPosition, deltaTime, speed);
            // The target's x is passed to CheckForFlip on every step while the chicken is still
            // moving.
            chicken.CheckForFlip(_targetPosition.x);
        }
        else
        {            
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        
    }
}
