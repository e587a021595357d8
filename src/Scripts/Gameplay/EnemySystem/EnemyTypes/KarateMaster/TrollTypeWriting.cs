/*
 * Runs a charged attack that fires envelopes unless it is interrupted. Entry plays the typewriter
 * clip and starts the charge warning. After attackDuration seconds, DoAfter shoots the envelopes.
 * If interupted is true, the state leaves on the next update and DoAfter shows the warning's break
 * animation instead.
 */
using System;
using UnityEngine;

[Serializable]
public class TrollTypeWriting : State
{
    public float attackDuration = 4f;
    public EnvelopeLauncher envelopeLauncher;

    /// <summary>
    /// Cleared on entry; nothing in this class sets it true.
    /// </summary>
    public bool interupted;

    private EnemyBase enemyBase;
    private float timer;

    
    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        enemyBase = enemy as EnemyBase;
        ToState = toState;

        // The launcher receives the player bounds and the camera follow, and the warning receives
        // the gameplay manager, once here.
        envelopeLauncher.Init(enemyBase.gameplayManager.ActiveArea.PlayerBounds, enemyBase.gameplayManager.CameraManager.CameraFollow);
        enemyBase.enemyUI.chargeWarning.Init(enemyBase.gameplayManager);
    }

    public override void DoBefore()
    {
        interupted = false;
        timer = 0;
        enemyBase.AnimatorBase.PlayAnimation(new string[1] { "Typewriter" });

        if(enemyBase.enemyUI != null)
        {
            enemyBase.enemyUI.chargeWarning.ActivateChargingAnimation(UIEnemyCharge.ChargeStates.START);
        }
    }

    public override void UpdateState(float deltaTime)
    {
        if(!interupted)
        {
            timer += deltaTime;
            if (timer > attackDuration)
            {
                ChangeState(ToState);
            }
        }
        else
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        if(!interupted)
        {
            envelopeLauncher.ShootEnvelopes();
        }
        else
        {
            enemyBase.enemyUI.chargeWarning.ActivateChargingAnimation(UIEnemyCharge.ChargeStates.BREAK);
        }
    }
}
