/*
 * Holds the camera bot in its stuck animation for duration seconds, then passes to ToState.
 */
using UnityEngine;

[System.Serializable]
public class CameraBotVunerable : State
{
    public float duration=1f;

    private CameraBotBrain enemyBase;

    private float _timer;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        enemyBase = enemy as CameraBotBrain;
        ToState = toState;

        // Body colliders are switched off once here at setup, not on each entry; null entries are
        // skipped.
        foreach (Collider2D col in enemyBase.Colliders)
        {
            if (col != null)
                col.enabled = false;
        }
    }

    public override void DoBefore()
    {
		enemyBase.AnimatorBase.PlayAnimation("Stuck");
        _timer = 0f;
    }

    public override void UpdateState(float deltaTime)
    {
        _timer += deltaTime;
        if (_timer > duration)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
    }
}
