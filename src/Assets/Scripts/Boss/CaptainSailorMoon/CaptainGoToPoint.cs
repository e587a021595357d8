/*
 * Boss state that walks to a fixed point set in the inspector and moves on once within 0.1 units
 * of it.
 */
using UnityEngine;

[System.Serializable]
public class CaptainGoToPoint : State
{
    public float moveSpeed;
    public Vector3 targetPosition;

    private CaptainSailorMoon boss;
  


    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm, toState);

        boss = enemy as CaptainSailorMoon;
    }

    public override void DoBefore()
    {
        boss.AnimatorBase.PlayAnimation("Walk");
    }

    public override void UpdateState(float deltaTime)
    {
        var dis = AIHelper.GetDistance((Vector2)boss.transform.position, (Vector2)targetPosition);

        // 0.1 is the arrival tolerance, measured in x and y only because both positions are cast
        // to Vector2.
        if (dis > 0.1f)
        {
            AIHelper.MoveTowards(boss.transform, targetPosition, deltaTime, moveSpeed);
        }
        else
        {
            ChangeState(ToState);
        }


    }

    public override void DoAfter()
    {

    }

    /// <summary>
    /// This state ignores animation events.
    /// </summary>
    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
    }
}
