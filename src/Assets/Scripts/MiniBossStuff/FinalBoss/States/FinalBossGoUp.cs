/*
 * Moves the boss body to targetPosition in its parent's local space while it idles, then moves to
 * ToState once within 0.1 units. It does not clear tentacles or rockets.
 */
using UnityEngine;

[System.Serializable]
public class FinalBossGoUp : State {
    public Vector3 targetPosition;
    public float speed = 10f;

    private FinalBossBrain boss;
    
    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        boss = enemy as FinalBossBrain;
        ToState = toState;
    }

    public override void DoBefore()
    {
        boss.AnimatorBase.PlayAnimation("Final_Boss_Idle");
    }

    public override void UpdateState(float deltaTime)
    {
        // Uses localPosition so the distance is measured in the same space the body is moved in.
        float distance = AIHelper.GetDistance(boss.AnimatorBase.transform.localPosition, targetPosition);
        if (distance > 0.1f)
        {
            AIHelper.MoveTowardsLocal(boss.AnimatorBase.transform, targetPosition, deltaTime, speed);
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
