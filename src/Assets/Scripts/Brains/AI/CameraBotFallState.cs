/*
 * Moves the camera bot vertically to a random height inside the active area's player bounds,
 * keeping its x, and passes to ToState once it is within 0.1 of that point.
 */
using UnityEngine;

[System.Serializable]
public class CameraBotFallState : State
{
    public float fallingSpeed = 30f;
    public float offSet=0f;

    private CameraBotBrain enemyBase;
    private Vector3 targetPosition;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        enemyBase = enemy as CameraBotBrain;
        ToState = toState;
    }

    public override void DoBefore()
    {
        enemyBase.AnimatorBase.PlayAnimation("Hover");

        // offSet narrows the range at both ends; with bounds y from -4 to 4 and offSet 1, the
        // target y lies between -3 and 3.
        float randY = Random.Range(enemyBase.gameplayManager.ActiveArea.PlayerBounds.min.y + offSet, enemyBase.gameplayManager.ActiveArea.PlayerBounds.max.y - offSet);

        targetPosition = new Vector3(enemyBase.transform.position.x, randY);
    }

    public override void UpdateState(float deltaTime)
    {
        float d = AIHelper.GetDistance(enemyBase.transform.position, targetPosition);
        if (d > 0.1f)
            AIHelper.MoveTowards(enemyBase.transform, targetPosition, deltaTime, fallingSpeed);
        else
        {      
            ChangeState(this.ToState);
        }
    }

    public override void DoAfter()
    {

    }
}
