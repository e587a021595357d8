/*
 * Drives the boss's animators through named parameters, and these strings must match the ones in
 * the animator controllers. Spin sets the whole vulnerable look at once: the spin bool, the small
 * flame, all three exhausts and the effects object all take the same state. SetAnimatorSpeed
 * changes the behaviour, engine and flame animators but leaves the exhausts at their own speed.
 * Init stores the player, which ChangeObrotra hides when it triggers the normal flame.
 */
using UnityEngine;

public class ProffesorProbeAnimator : AnimatorBase {

	const string spin = "Vulnerable";
	const string move = "Walk";
	const string launchRockets = "Launch";
	const string dead = "Dead";
	const string flash = "Flash";
	const string smallFlame = "Small Flame";
	const string largeFlame = "Large Flame";
	const string normalFlame = "Normal Flame";
	const string activateExchaust = "Active Exchast";

	public Animator behaviorAnimator;
	public Animator engineAnimator;
	public Animator flameAnimator;
	public Animator exchaust1;
	public Animator exchaust2;
	public Animator exchaust3;

	public GameObject vulnerableEffects;

	private PlayerBase player;

	public void Init(PlayerBase player)
	{
		this.player = player;
	}

	public void Dead()
	{
		behaviorAnimator.SetTrigger (dead);
	}

	public void Walk(bool state)
	{
		behaviorAnimator.SetBool (move, state);
	}

	public void Spin(bool state)
	{
		behaviorAnimator.SetBool (spin, state);
		SmallFlame (state);
		DisableExhaustes (state);
		vulnerableEffects.SetActive (state);
	}

	public void LaunchRockets(bool state)
	{
		behaviorAnimator.SetBool (launchRockets, state);
	}

	public void SetAnimatorSpeed(float speed)
	{
		behaviorAnimator.speed = speed;
		engineAnimator.speed = speed;
		flameAnimator.speed = speed;
	}

	public void EngineFlash()
	{
		engineAnimator.SetTrigger (flash);
	}

	private void SmallFlame(bool state)
	{
		flameAnimator.SetBool (smallFlame, state);
	}

	private void LargeFlame(bool state)
	{
		flameAnimator.SetBool (largeFlame, state);
	}

	private void DisableExhaustes(bool state)
	{
		exchaust1.SetBool (activateExchaust, state);
		exchaust2.SetBool (activateExchaust, state);
		exchaust3.SetBool (activateExchaust, state);
	}

	private void ChangeObrotra()
	{
		player.gameObject.SetActive (false);
		flameAnimator.SetTrigger (normalFlame);
	}

}
