/*
 * Opens the fight. Init lifts the boss body initialYPoint above its resting place and hides both
 * heads. UpdateState then drops the body back down and, in a second phase, flies illumiHead to
 * headTargetPosition. When the head arrives it is hidden, the target head is shown, and the
 * GAME_STARTED round event is raised. SetHeadPosition must place and show illumiHead for it to be
 * seen during the second phase.
 */
using System;
using UnityEngine;

[Serializable]
public class FinalBossInit : State {
    public float initialYPoint = 10f;
    public float dropSpeed = 5f;
    public Transform illumiHead;
    public Transform headTargetPosition;

    private FinalBossBrain boss;
    private InitState state;
    private Vector3 initialPosition;

    public Vector3 InitialPosition { get { return initialPosition; } }

    private enum InitState
    {
        DROP,
        HEAD
    }

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        boss = enemy as FinalBossBrain;
        ToState = toState;
        headTargetPosition.gameObject.SetActive(false);
        illumiHead.gameObject.SetActive(false);
        // Unparented so the flying head moves in world space apart from the body.
        illumiHead.SetParent(null);
        // The resting position is stored before the lift and is also exposed through
        // InitialPosition.
        initialPosition = boss.AnimatorBase.transform.position;
        boss.AnimatorBase.transform.position = new UnityEngine.Vector3(initialPosition.x,
            initialPosition.y + initialYPoint, initialPosition.z);
    }

    public override void DoBefore()
    {
    }

    public override void UpdateState(float deltaTime)
    {
        // state starts as DROP, the enum's default value.
        switch (state)
        {
            case InitState.DROP:
                float distance = AIHelper.GetDistance(boss.AnimatorBase.transform.position, initialPosition);
                if (distance > 0.1f)
                {
                    AIHelper.MoveTowards(boss.AnimatorBase.transform, initialPosition, deltaTime, dropSpeed);
                }
                else
                {
                    state = InitState.HEAD;
                }
                break;
            case InitState.HEAD:
                float distanceToPosition = AIHelper.GetDistance(illumiHead.position, headTargetPosition.position);
                if (distanceToPosition > 0.1f)
                {
                    AIHelper.MoveTowards(illumiHead, headTargetPosition.position, deltaTime, dropSpeed);
                }
                else
                {
                    // Swaps the flying head for the fixed head at the target and starts the round.
                    illumiHead.gameObject.SetActive(false);
                    headTargetPosition.gameObject.SetActive(true);
                    Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
                }
                break;
        }
    }

    public override void DoAfter()
    {
    }

    public void SetHeadPosition(Vector3 position)
    {
        illumiHead.position = position;
        illumiHead.gameObject.SetActive(true);
    }
}
