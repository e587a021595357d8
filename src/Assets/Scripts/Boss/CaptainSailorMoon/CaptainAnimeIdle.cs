/*
 * State that only plays the boss's idle animation on entry and never changes state itself, so
 * something outside the state has to switch it.
 */
using UnityEngine;

[System.Serializable]
public class CaptainAnimeIdle : State
{
 
    private CaptainSailorMoon boss;
    public void Init(StateMachine fsm, Entity entity, string toState)
    {
        base.Init(fsm, toState);

        boss = entity as CaptainSailorMoon;
    }

    public override void DoBefore()
    {
        boss.AnimatorBase.PlayAnimation("Idle");
    }

    public override void UpdateState(float deltaTime)
    {

    }

    public override void DoAfter()
    {

    }
}
