/*
 * Boss state that plays the bubble animation on entry and moves to its target state when the
 * animation reports STOP. The bubble manager is initialised with the boss once, in Init.
 */
using UnityEngine;

[System.Serializable]
public class CaptainAnimeBlowBubble : State
{
    public bool BubbleIsOn;
    public CaptainAnimeBubbleManager bubbleManager;

    private CaptainSailorMoon boss;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm, toState);

        boss = enemy as CaptainSailorMoon;
        
        // bubbleManager has to be assigned before Init runs, because it is used here.
        bubbleManager.Init(boss);
    }

    public override void DoBefore()
    {
        boss.AnimatorBase.PlayAnimation("Bubble");
    }

    public override void UpdateState(float deltaTime)
    {
      
    }

    public override void DoAfter()
    {
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        switch (aEvent)
        {
            case AnimationEvents.STOP:
                {
                    ChangeState(ToState);
                    break;
                }
        }
    }
}
