/*
 * Boss state that summons tentacles. If they are already out, it passes straight to its target
 * state. Otherwise it plays the tentacle animation, turns the tentacles on at the animation's
 * START event and leaves at its STOP event.
 */
using UnityEngine;

[System.Serializable]
public class CaptainAnimeSummonTentacle : State
{
   
    public TentacleManager tentacleManager;
    
    private CaptainSailorMoon boss;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm, toState);

        boss = enemy as CaptainSailorMoon;
        // The tentacle manager gets the player and the active area's player bounds once, at Init.
        tentacleManager.Init(boss.gameplayManager.PlayerManager.Player, boss.gameplayManager.ActiveArea.PlayerBounds);
    }

    public override void DoBefore()
    {
        if (tentacleManager.TentaclesAreActive)
        {
            // Returning skips the animation, so no second set starts while the first is active.
            ChangeState(ToState);
            return;
        }

        boss.AnimatorBase.PlayAnimation("Tentacle");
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
            case AnimationEvents.START:
                {
                    tentacleManager.ActivateTentacles();
                    break;
                }
            case AnimationEvents.STOP:
                {
                    ChangeState(ToState);
                    break;
                }
        }
    }
}
