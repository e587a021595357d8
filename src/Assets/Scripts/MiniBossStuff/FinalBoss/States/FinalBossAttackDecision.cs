/*
 * Waits duration seconds in idle, then rolls a number and moves the boss state machine to one of
 * four attack states whose names Init receives. Pause shifts the start time so paused seconds do
 * not count toward duration.
 */
using UnityEngine;

[System.Serializable]
public class FinalBossAttackDecision : State {

    public float duration;
    [Range(0, 99)]
    public int attack1Percentage;
    [Range(0, 99)]
    public int attack2Percentage;
    [Range(0, 99)]
    public int attack3Percentage;
    [Range(0, 99)]
    public int specialAttackPercentage;

    private float startTime;
    private float pauseTime;
    private string attack1;
    private string attack2;
    private string attack3;
    private string specialAttack;
    private FinalBossBrain brain;

    enum Attacks
    {
        ATTACK_1,
        ATTACK_2,
        ATTACK_3,
        SPECIAL_ATTACK
    }

    public void Init(StateMachine fsm, Entity enemy, string attack1, string attack2, string attack3, string specialAttack)
    {
        base.Init(fsm);
        this.attack1 = attack1;
        this.attack2 = attack2;
        this.attack3 = attack3;
        this.specialAttack = specialAttack;
        // enemy must be a FinalBossBrain; for any other type brain stays null.
        brain = enemy as FinalBossBrain;
    }

    public override void DoBefore()
    {
        startTime = Time.time;
        brain.AnimatorBase.PlayAnimation("Final_Boss_Idle");
    }
    public override void UpdateState(float deltaTime)
    {
        if (Time.time - startTime >= duration)
        {
            Attacks attack = ChooseAttack();
            GoToState(attack);
        }
    }
    public override void DoAfter()
    {
    }

    public override void Pause(bool pause)
    {
        if (pause)
            pauseTime = Time.time;
        else
            startTime += Time.time - pauseTime;
    }

    /// <summary>
    /// Rolls a number from 0 to 99. Each percentage is the upper bound of its band, and the
    /// percentage before it is the band's lower bound. Example with 30, 60, 90 and 99: 45 gives
    /// ATTACK_2, 95 gives SPECIAL_ATTACK, and 99 matches no band and keeps the ATTACK_1 default.
    /// The bands are tested in order, so a value that matches an earlier branch never reaches a
    /// later one.
    /// </summary>
    private Attacks ChooseAttack()
    {
        int value = UnityEngine.Random.Range(0, 100);
        Attacks attack = Attacks.ATTACK_1;

        if (value >= 0 && value < attack1Percentage)
        {
            attack = Attacks.ATTACK_1;
        }
        else if (value >= attack1Percentage && value < attack2Percentage)
        {
            attack = Attacks.ATTACK_2;
        }
        else if (value >= attack2Percentage && value < attack3Percentage)
        {
            attack = Attacks.ATTACK_3;
        }
        else if (value >= attack3Percentage && value < specialAttackPercentage)
        {
            attack = Attacks.SPECIAL_ATTACK;
        }

        return attack;
    }

    /// <summary>
    /// Maps the chosen attack to the state name given in Init and passes that name to ChangeState.
    /// </summary>
    private void GoToState(Attacks attackState)
    {
        switch (attackState)
        {
            case Attacks.ATTACK_1:
                ChangeState(attack1);
                break;
            case Attacks.ATTACK_2:
                ChangeState(attack2);
                break;
            case Attacks.ATTACK_3:
                ChangeState(attack3);
                break;
            case Attacks.SPECIAL_ATTACK:
                ChangeState(specialAttack);
                break;
        }
    }
}
