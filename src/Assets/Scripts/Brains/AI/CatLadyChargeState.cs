/*
 * Plays the cat lady's charge animation and starts the cat army with the gameplay manager and
 * catArmySpeed on each entry. After a fixed 2 seconds it passes to ToState; nothing is undone on
 * exit.
 */
using UnityEngine;

[System.Serializable]
public class CatLadyChargeState : State {
    public float catArmySpeed;
    public CatArmyManager catArmyController;

    private CatLadyBrain catLadyBase;
    private float timer;
    private float duration = 2.0f;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        catLadyBase = enemy as CatLadyBrain;
        ToState = toState;
    }

    public override void DoBefore()
    {
        catLadyBase.AnimatorBase.PlayAnimation("Charge");
        catArmyController.Init(catLadyBase.gameplayManager, catArmySpeed);
        // Reset on entry so each charge lasts the full duration.
        timer = 0f;
    }

    public override void UpdateState(float deltaTime)
    {
        timer += Time.deltaTime;
        if (timer > duration)
        {
            ChangeState(this.ToState);
        }
    }

    public override void DoAfter()
    {
        
    }
}
