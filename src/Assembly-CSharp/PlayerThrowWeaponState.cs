/*
 * Player state that plays the throw animation and, at the animation's hit event, has the weapon
 * manager stop using the current weapon with a true flag; it launches no projectile itself. It
 * returns to PlayerMoveState 0.45 seconds after entry by time alone.
 */
using UnityEngine;

[System.Serializable]
public class PlayerThrowWeaponState : State
{
    Player _player;
    private float _timer;
    private float _attackDuration = 0.45f;
    
    public void Init(StateMachine fsm, Entity entity)
    {
        base.Init(fsm);
        _player = entity as Player;
    }
    public override void DoBefore()
    {
        _player.PlayerAnimator.SetTrigger("ThrowWeapon");
        _timer = 0;
    }

    public override void UpdateState(float deltaTime)
    {
        _timer += deltaTime;
        if(_timer > _attackDuration)
        {
            stateMachine.ChangeState<PlayerMoveState>();
        }
    }

    public override void DoAfter()
    {
    }
    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        base.OnAnimationTrigger(aEvent);
        if(aEvent == AnimationEvents.MELEE_ATTACK)
        {
            if (_player.weaponManager.CurrentWeapon != null)
            {
                _player.weaponManager.UnuseWeapon(true);
            }
        }       
    }
}
