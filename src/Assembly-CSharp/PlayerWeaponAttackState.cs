/*
 * Player state for a normal weapon swing: it starts the attack animation for the weapon type and
 * combo count, deals a normal melee hit at the animation's hit event, and returns to
 * PlayerMoveState at the animation's end event or after 0.45 seconds, whichever comes first.
 * Facing still follows horizontal input during the swing.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWeaponAttackState : State
{
    Player _player;
    private float timer;
    private float exitTime = 0.45f;

    public void Init(StateMachine fsm, Entity entity)
    {
        base.Init(fsm);
        _player = entity as Player;
    }
    public override void DoBefore()
    {
        timer = 0;
        _player.PlayerAnimator.WeaponAttack(_player.weaponManager.CurrentWeapon.weaponType, _player.combat.Combo.ComboCountForAnimation);
    }

    public override void UpdateState(float deltaTime)
    {
        _player.Input.UpdateInput();
        timer += deltaTime;
        if (timer > exitTime)
        {
            stateMachine.ChangeState<PlayerMoveState>();
        }
        _player.CheckForFlip(_player.Input.xAxis);
    }

    public override void DoAfter()
    {

    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        base.OnAnimationTrigger(aEvent);
        if(aEvent == AnimationEvents.MELEE_ATTACK)
        {
            _player.combat.MeleeAttack(DamageType.NORMAL, true);
        }else if(aEvent == AnimationEvents.ATTACK_END)
        {
            stateMachine.ChangeState<PlayerMoveState>();
        }
    }
}
