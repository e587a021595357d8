/*
 * Walks a tutorial enemy toward targetPosition at speed on every update. Once it is within 0.1
 * units, it plays Idle and switches to ToState. On exit, it starts a tutorial dialog if the
 * enemy's showPopup flag is set.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialEnemyGoToPosition : State {
    public Vector3 targetPosition;
    private TutorialThugBrain enemyBase;

    public float speed = 6;

    public void Init(StateMachine fsm, Entity enemy, string toState) {
        Init(fsm);

        enemyBase = enemy as TutorialThugBrain;
        ToState = toState;
    }

    public override void DoBefore() {
        enemyBase.AnimatorBase.PlayAnimation("Walk");
    }

    public override void UpdateState(float deltaTime) {
        AIHelper.MoveTowards(enemyBase.transform, targetPosition, deltaTime, speed);
        float distance = AIHelper.GetDistance(enemyBase.transform.position, targetPosition);
        // The enemy faces the player's x rather than the direction it walks, so it can move
        // backwards while watching the player.
        enemyBase.CheckForFlip(enemyBase.gameplayManager.PlayerManager.Player.transform.position.x);

        if (distance < 0.1f) {
            enemyBase.AnimatorBase.PlayAnimation("Idle");
            ChangeState(ToState);
        }
    }

    public override void DoAfter() {
        if (enemyBase.showPopup) {
            PrefabMonoSingleton<UIDialogs>.Instance.StartDialog("TUTORIAL_DIALOGUE_3");
        }
    }
}
