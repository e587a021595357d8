/*
 * Runs the state in which the boss lies vulnerable for downDuration seconds. Entering hides the
 * red area, enables the box collider, shows a countdown and sets CanBeDamaged. Exiting undoes
 * these and plays the get-up trigger. The state moves to ToState once the timer falls below zero.
 */
using UnityEngine;
using System;

[Serializable]
public class PoopyIsDownState : State {

	public WarningCountDown countDown;

    public BoxCollider2D boxCollider;

	public float downDuration = 10f;

    PoopyPie poopy;

    float timer;

    public void Init (StateMachine fsm, Entity enemy, string toState)
    {
        base.Init (fsm);

        poopy = enemy as PoopyPie;
        ToState = toState;
    }

	public override void DoBefore ()
	{
        poopy.ActivateRedArea (false);

		timer = downDuration;

        boxCollider.enabled = true;

		countDown.ActivateAnim (false, WarningSignPosition.BOTTOM_RIGHT);
		poopy.AnimatorBase.SetTrigger (FloatingPoopyPieAnimator.fall);

		// The countdown copies the boss's horizontal scale, so it flips along with the boss.
		countDown.transform.localScale = new Vector3(poopy.transform.localScale.x, 1f, 1f);

        poopy.CanBeDamaged = true;
	}

	public override void UpdateState (float deltaTime)
	{
		timer -= Time.deltaTime;

		countDown.UpdateTimer (timer);

		// With downDuration = 10, the state ends on the first update after ten seconds have
		// passed.
		if (timer < 0) {
			ChangeState (ToState);
		}
	}

	public override void DoAfter ()
	{
		boxCollider.enabled = false;
		poopy.AnimatorBase.SetTrigger (FloatingPoopyPieAnimator.getUp);
		countDown.DeactivateAnim ();

        poopy.CanBeDamaged = false;
	}

}
