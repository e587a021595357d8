/*
 * Drives the GiantCock's Animator. UpdateAnimator copies the input's move speed into the MoveSpeed
 * float. FinalShout, which CockEndingState calls on entry, fires the Shout trigger and sets the
 * Ending bool.
 */
using UnityEngine;

public class PlayerCockAnimator : AnimatorBase 
{
	public const string Birth = "Birth";
    public const string _moveAnimator = "MoveSpeed";
	public const string Attack = "Attack";
	public const string RageAttack = "Attack2";
	public const string Shout = "Shout";
	public const string Ending = "Ending";

    public GiantCock _playerController;

    public PlayerCockAnimator()
    {
    }

    public void UpdateAnimator()
    {
        animator.SetFloat(_moveAnimator, _playerController.Input.AnimationMoveSpeed);
    }

	/// <summary>
	/// The trigger and the bool are set together, so the controller can play the shout and stay in
	/// its ending branch afterwards.
	/// </summary>
	public void FinalShout()
	{
		SetTrigger(PlayerCockAnimator.Shout);
		animator.SetBool(Ending, true);
	}
}
