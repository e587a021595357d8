/*
 * Plays an enemy's death. Entry removes the enemy from the swarm's active list if it is there,
 * makes it invulnerable and plays Dead. Each update adds to the timer, hides the enemy UI after
 * 0.5 s, and after 1.5 s calls Kill and moves to ToState. Leaving puts the enemy back at
 * InitialPosition and clears the timer for the next death.
 */
using UnityEngine;
using System;

[Serializable]
public class PooMonsterDeadState : State
{
    EnemyBase pooMonster;
    float _timer = 0;
    float _idleTime = 1.5f;
    float disableUITime = 0.5f;


    public void Init(StateMachine fsm, Entity enemy,  string toState)
    {
        base.Init(fsm);
        pooMonster = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        if (pooMonster.gameplayManager.SwarmManager!=null&&pooMonster.gameplayManager.SwarmManager.ActiveEntities.Contains(pooMonster))
        {
            pooMonster.gameplayManager.SwarmManager.ActiveEntities.Remove(pooMonster);
        }
        pooMonster.IsInvulnerable = true;
        pooMonster.AnimatorBase.PlayAnimation("Dead");
    }

    public override void UpdateState(float deltaTime)
    {
        _timer += deltaTime;
        if (pooMonster.enemyUI!= null&&pooMonster.enemyUI.gameObject.activeSelf&&_timer>disableUITime)
        {
            pooMonster.enemyUI.ActivateUI(false);
        }
        if (_timer > _idleTime)
        {
            pooMonster.Kill();
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        pooMonster.transform.position = pooMonster.InitialPosition;
        _timer = 0;
    }
}
