/*
 * Feeds the Beast's input into its Animator. The public constants name the triggers and states
 * that other code fires, and UpdateAnimator copies the input's absolute move speed into the
 * MoveSpeed float whenever it is called.
 */
using UnityEngine;

public class PlayerBeastAnimator : AnimatorBase
{
    public const string Charging = "Charging";
    public const string Charge = "Charge Attack";
    public const string CancelAction = "Cancel";
    public const string Locomotion = "Locomotion";
    public const string Attack = "Attack";

    const string _moveAnimator = "MoveSpeed";
    const string _attackNumber = "Attack Number";
    const string combo1 = "Combo 1";
    const string combo2 = "Combo 2";
    const string combo3 = "Combo 3";

    public Beast _playerController;

    public PlayerBeastAnimator()
    {
    }

    /// <summary>
    /// Called from BeastMoveState on each update, so the MoveSpeed float is only refreshed while
    /// the Beast is in its move state.
    /// </summary>
    public void UpdateAnimator()
    {
        animator.SetFloat(_moveAnimator, _playerController.Input.AnimationMoveSpeed);
    }
}
