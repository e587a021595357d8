/*
 * Asmund's attack. Entry fires the Attack trigger and resets a timer, which returns to
 * AsmundMoveState after _attackDuration seconds. Animation events turn on the attack FX on
 * GHOST_FX and apply the melee hit on ATTACK. Leaving the state turns the FX off.
 */
using System;
using UnityEngine;

[Serializable]
public class AsmundAttackState : State {
    private Asmund _player;

    private float _timer;
    public float _attackDuration = 0.5f;

    public void Init(StateMachine fsm, Entity entity) {
        Init(fsm);

        _player = entity as Asmund;
    }

    public override void DoBefore() {
        _player.AsmundAnimator.SetTrigger(AsmundAnimator.Attack);

        _timer = 0;
    }

    public override void UpdateState(float deltaTime) {
        _timer += deltaTime;

        // With the default 0.5 seconds, the ATTACK event must arrive within half a second, or the
        // state leaves without hitting.
        if (_timer > _attackDuration) {
            stateMachine.ChangeState<AsmundMoveState>();
        }
    }

    public override void DoAfter() {
        _player.AsmundAnimator.attackFX.SetActive(false);
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent) {
        base.OnAnimationTrigger(aEvent);
        if (aEvent == AnimationEvents.GHOST_FX) {
            _player.AsmundAnimator.attackFX.SetActive(true);
        }
        if (aEvent == AnimationEvents.ATTACK) {
            _player.combat.MeleeAttack();
        }
    }
}
