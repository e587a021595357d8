/*
 * Shrinks the enemy step by step until its x scale is no longer above dwarfScaleSize, marks it as
 * dwarfed and then changes to ToState.
 */
using UnityEngine;
using System;

[Serializable]
public class TurnDwarfState : State
{
    public float dwarfScaleSize = .25f;
    public float dwarfScaleSpeed = .25f;

    public bool hasTurnedDwarf;

    private EnemyBase _enemyBase;
    private bool turnDwarf = true;

    public TurnDwarfState()
    {

    }

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        _enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        
    }

    public override void UpdateState(float deltaTime)
    {
        // Steps are per frame, not per second, since deltaTime is unused. With scale 1 and both
        // fields at 0.25, frames one to three give 0.75, 0.5 and 0.25; frame four sets the flags;
        // frame five changes state.
        if (turnDwarf && !hasTurnedDwarf)
        {
            if (_enemyBase.transform.localScale.x > dwarfScaleSize)
            {
                _enemyBase.transform.localScale = new Vector3(_enemyBase.transform.localScale.x - dwarfScaleSpeed, _enemyBase.transform.localScale.y - dwarfScaleSpeed, _enemyBase.transform.localScale.z - dwarfScaleSpeed);
            }
            else
            {
                // Neither flag is reset in DoBefore, so entering again after a shrink goes
                // straight to ToState.
                this.hasTurnedDwarf = true;
                turnDwarf = false;
            }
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
