/*
 * Player state that runs an attack with the current special weapon, notifying the weapon's
 * behaviour when the state starts, when the animation reaches its hit event and when the state
 * ends. The behaviour decides whether the attack animation plays and whether the attack lasts a
 * set time or only while the attack button is held. All exits go to PlayerMoveState.
 */
using UnityEngine;

[System.Serializable]
public class PlayerSpecialWeaponAttackState : State
{
    Player _player;
    private Animator weaponAnimator;
    private float timer = 0;
    /// <summary>
    /// Copied when the state starts, so the current attack keeps that duration even if the
    /// behaviour's value changes.
    /// </summary>
    private float lastWeaponAttackDuration;
    public void Init(StateMachine fsm, Entity entity)
    {
        base.Init(fsm);
        _player = entity as Player;
    }
    public override void DoBefore()
    {
        lastWeaponAttackDuration = _player.weaponManager.SpecialWeaponBehaviour.AttackDuration;
        _player.weaponManager.SpecialWeaponBehaviour.OnSpecialWeaponStateStart();
        if (!_player.weaponManager.SpecialWeaponBehaviour.skipAttackAnimation)
        {
            _player.PlayerAnimator.WeaponAttack(_player.weaponManager.CurrentWeapon.weaponType, _player.combat.Combo.ComboCountForAnimation);
        }
        // Timed weapons start counting from the behaviour's own timer, so a start value of 0.2
        // with a duration of 1 exits about 0.8 seconds later; button weapons start at 0.
        if (!_player.weaponManager.SpecialWeaponBehaviour.buttonDepedant)
        {
            timer = _player.weaponManager.SpecialWeaponBehaviour.timer;
        }
        else
        {
            timer = 0;
        }
    }

    public override void UpdateState(float deltaTime)
    {
        if (_player.weaponManager.SpecialWeaponBehaviour != null)
        {
            if (!_player.weaponManager.SpecialWeaponBehaviour.buttonDepedant)
            {
                timer += deltaTime;
                if(timer > lastWeaponAttackDuration)
                {
                    stateMachine.ChangeState<PlayerMoveState>();
                }
            }
            else
            {
                // Button-held weapons read input themselves each frame; releasing the attack
                // button ends the state at once.
                _player.Input.UpdateInput();
                if (_player.Input.AttackButtonPressed)
                {
                    if(timer > lastWeaponAttackDuration)
                    {
                         stateMachine.ChangeState<PlayerMoveState>();
                    }
                    
                }
                else
                {
                    stateMachine.ChangeState<PlayerMoveState>();
                }
            }
            // Facing still follows horizontal input during the special attack.
            _player.CheckForFlip(_player.Input.xAxis);
        }
        else
        {
            // If the special weapon is gone mid-attack the state exits right away.
            stateMachine.ChangeState<PlayerMoveState>();
        }

    }

    public override void DoAfter()
    {
        if (_player.weaponManager.SpecialWeaponBehaviour != null)
        {
            _player.weaponManager.SpecialWeaponBehaviour.OnSpecialWeaponStateEnd();
        }
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        base.OnAnimationTrigger(aEvent);
        if(aEvent == AnimationEvents.MELEE_ATTACK)
        {
            if (_player.weaponManager.SpecialWeaponBehaviour != null)
            {
                _player.weaponManager.SpecialWeaponBehaviour.OnSpecialWeaponAttack();
            }
        }
    }
}
