/*
 * Holds a stunned enemy in place for stunTime seconds. On entry it shows the stun icon, plays the
 * "Stunned" animation and runs mission checks. It then hands over to ToState and hides the icon on
 * exit.
 */
using UnityEngine;

[System.Serializable]
public class StunState : State
{
    public float stunTime = 2f;

    private EnemyBase enemyBase;
    private float timer;

    public StunState()
    {

    }

    /// <summary>
    /// Must run before the state is entered, since the other methods use the EnemyBase cast from
    /// enemy.
    /// </summary>
    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        this.enemyBase = enemy as EnemyBase;
        this.ToState = toState;
    }

    public override void DoBefore()
    {
        enemyBase.enemyUI.ActivateStunImage(true);
        enemyBase.AnimatorBase.PlayAnimation("Stunned");
        // Stores the entry time, not an elapsed counter, and UpdateState compares it with
        // Time.time; with stunTime 2 and entry at 10 s, the switch happens on the first frame
        // after 12 s.
        timer = Time.time;

        MissionLoader missionsLoader = enemyBase.gameplayManager.GameManager.missionsLoader;
        missionsLoader.CheckIfMissionIsCompleted("B29");
        missionsLoader.CheckIfMissionIsCompleted("C30");
        missionsLoader.CheckIfMissionIsCompleted("D24");
        if (PlayerManager.IsTransformationOn)
        {
            missionsLoader.CheckIfMissionIsCompleted("B8");
            missionsLoader.CheckIfMissionIsCompleted("C9");
        }
    }

    public override void UpdateState(float deltaTime)
    {
        if (Time.time - timer > stunTime)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        enemyBase.enemyUI.ActivateStunImage(false);
    }
}
