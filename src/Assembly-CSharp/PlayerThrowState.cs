/*
 * Player state that shows the left hand, plays the throw animation and, at the animation's hit
 * event, launches a pooled throwing copy of the current weapon before hiding the hand. The state
 * ends by time alone, 0.45 seconds after entry, whether or not the hit event arrived.
 */
using UnityEngine;

[System.Serializable]
public class PlayerThrowState : State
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
        _player.weaponManager.leftHand.enabled = true;
        _player.PlayerAnimator.SetTrigger("ThrowWeapon");
        _timer = 0;
    }

    public override void UpdateState(float deltaTime)
    {
        _timer += deltaTime;
        if (_timer > _attackDuration)
        {
            stateMachine.ChangeState<PlayerMoveState>();
        }
    }

    public override void DoAfter()
    {
        _player.weaponManager.leftHand.enabled = true;
    }
    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        base.OnAnimationTrigger(aEvent);
        if (aEvent == AnimationEvents.MELEE_ATTACK)
        {
            if (_player.weaponManager.CurrentWeapon != null)
            {
                ThrowWeapon(_player.weaponManager.CurrentWeapon);
            }
        }
    }

    private void ThrowWeapon(WeaponItem weaponData)
    {
        ThrowingWeapon throwableWeapon = _player.weaponManager.WeaponPool.GetThrowableWeapon(weaponData.weaponName);

         // When the first copy is still parented to the left hand, a second one is requested from
         // the pool and thrown instead.
         if(throwableWeapon.transform.parent == _player.weaponManager.leftHand.transform)
         {
            throwableWeapon = _player.weaponManager.WeaponPool.GetThrowableWeapon(weaponData.weaponName);
         }

        // Launched from the hand's world position in the player's facing direction, with the
        // player's position also passed.
        throwableWeapon.ThrowWeapon(_player.Direction, _player.weaponManager.leftHand.transform.position, _player.transform.position);

        _player.weaponManager.leftHand.enabled = false;
    }

    
}
