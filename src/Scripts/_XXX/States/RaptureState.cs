/*
 * Lifts a dead enemy off screen. On entry it spawns an Illumi and turns on the rapture effect.
 * Each frame it then raises the enemy faster, while a coroutine started once waits a second,
 * restores the effect and kills the enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RaptureState : State
{
    private const int MAX_LOOPS = 20;
    private const float ANIMATION_TIME = 1;

    #region PUBLIC_VARIABLES
    public float rotationSpeed = 5;
    #endregion

    #region PRIVATE_VARIABLES

    private EnemyBase enemyBase;
    private int loopCounter;
    private float Yspeed = .5f, XtranslateSpeed = -.3f;
    private bool isEnding;
    #endregion


    private Transform _parent;
    #region PUBLIC_FUNCTIONS
    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        enemyBase.gameplayManager.Spawner.SpawnIllumi(enemyBase.transform.position, false);
        enemyBase.specialFX.SetRaptureActive(true);
        loopCounter = MAX_LOOPS + 1;
        enemyBase.AnimatorBase.PlayAnimation("Idle");
    }
    public override void UpdateState(float deltaTime)
    {
        if (loopCounter < MAX_LOOPS)
        {
            enemyBase.AnimatorBase.transform.Rotate(Vector3.back * rotationSpeed);
            enemyBase.AnimatorBase.transform.Translate(XtranslateSpeed, 0, 0);
            loopCounter++;
        }
        else
        {
            if (!isEnding)
            {
                // The effect is detached before the rise so it stays in place while the enemy
                // moves; its old parent is kept so finish can reattach it.
                _parent = enemyBase.specialFX.rapture.transform.parent;
                enemyBase.specialFX.rapture.transform.SetParent(null);
                // The coroutine runs on enemyBase, and isEnding keeps it from being started more
                // than once.
                enemyBase.StartCoroutine(finish());
                isEnding = true;
            }

            // Speed grows by 0.05 per frame and is not scaled by deltaTime: rises of 0.5, 0.55 and
            // 0.6 total 1.65 units after three frames.
            enemyBase.transform.Translate(0, Yspeed, 0);
            Yspeed += .05f;
        }

    }

    public override void DoAfter()
    {
    }
    #endregion

    #region PRIVATE_FUNCTIONS
    private void CompletelyDead()
    {
        enemyBase.Kill();
    }

    private IEnumerator finish()
    {
        // After one second the effect is switched off and returned to its parent before the kill.
        yield return new WaitForSeconds(ANIMATION_TIME);
        enemyBase.specialFX.SetRaptureActive(false);
        enemyBase.specialFX.rapture.transform.SetParent(_parent);
        CompletelyDead();
    }
    #endregion
}
