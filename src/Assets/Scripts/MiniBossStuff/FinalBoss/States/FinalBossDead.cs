/*
 * Plays the boss's death. The attached head is swapped for a free head. Once the death animation
 * raises its START event, that head flies to 15 units above where the player stood on entry, and
 * then the PRE_COMPLETE round state is raised.
 */
using System;
using UnityEngine;

[Serializable]
public class FinalBossDead : State
{
    public float speed;
    public GameObject attachedHead;
    public Transform moveableHead;
    private Vector3 headTargetPosition;
    private FinalBossBrain boss;
    private bool moveHead;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        boss = enemy as FinalBossBrain;
        ToState = toState;
    }

    public override void DoBefore()
    {
        // The target is fixed at entry, so later player movement does not change it.
        Vector3 pos = boss.gameplayManager.PlayerManager.Player.transform.position;
        headTargetPosition = new Vector3(pos.x, pos.y + 15f, pos.z);
        attachedHead.SetActive(false);
        moveableHead.position = attachedHead.transform.position;
        moveableHead.gameObject.SetActive(true);
        // Unparenting lets the head move in world space apart from the boss body.
        moveableHead.SetParent(null);
        boss.AnimatorBase.PlayAnimation("Final_Boss_Dead");
    }

    public override void UpdateState(float deltaTime)
    {
        if (moveHead)
        {
            float distance = AIHelper.GetDistance(moveableHead.position, headTargetPosition);
            if (distance > 0.1f)
            {
                AIHelper.MoveTowards(moveableHead, headTargetPosition, deltaTime, speed);
            }
            else
            {
                // Clearing moveHead first makes the round event fire only once.
                moveHead = false;
                Eve.TriggerEvent(new E_RoundState(RoundState.PRE_COMPLETE));
            }
        }
    }

    public override void DoAfter()
    {
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        switch (aEvent)
        {
            case AnimationEvents.START:
                moveHead = true;
                break;
        }
    }
}
