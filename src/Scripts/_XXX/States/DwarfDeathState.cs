/*
 * Shows a short death for a dwarfed enemy. The model hides and blood shows for delay seconds; then
 * the enemy is resurrected, a died event is raised and the state hands over to ToState, whose exit
 * restores everything.
 */
using UnityEngine;

[System.Serializable]
public class DwarfDeathState : State
{

    #region PROTECTED_VARIABLES
    public float delay = .5f;
    protected EnemyBase enemyBase;
    /// <summary>
    /// Zeroed in DoAfter rather than DoBefore, so each entry relies on the previous exit having
    /// run.
    /// </summary>
    protected float timer;
    public bool spawnIllumi = true;
    #endregion

    #region PUBLIC_FUNCTION
    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        enemyBase.AnimatorBase.gameObject.SetActive(false);
        enemyBase.specialFX.SetBloodActive(true);
        enemyBase.ToggleColliders(false);
        if (spawnIllumi)
        {
            enemyBase.gameplayManager.Spawner.SpawnIllumi(enemyBase.transform.position, false);
        }
    }
    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        // With delay 0.5 and 0.2-second frames, the timer reads 0.2, 0.4, then 0.6 and fires on
        // the third frame.
        if (timer > delay)
        {
            enemyBase.Resurrect();
            Eve.TriggerEvent(new E_EnemyDied(enemyBase));
            ChangeState(ToState);
        }
    }
    public override void DoAfter()
    {
        timer = 0;
        enemyBase.AnimatorBase.gameObject.SetActive(true);
        enemyBase.specialFX.SetBloodActive(false);
        enemyBase.ToggleColliders(true);
        enemyBase.transform.localScale = Vector3.one;
        // Clears the dwarf flag so the enemy can be turned again.
        enemyBase.specialBehavior.TurnDwarfState.hasTurnedDwarf = false;

    }
    #endregion

}
