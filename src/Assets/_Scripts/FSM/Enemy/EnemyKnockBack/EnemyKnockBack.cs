/*
 * Knocks an enemy away from the player in three timed phases. Entry makes it invulnerable, plays
 * Knockback, fixes a horizontal push direction, raises an aggro LEAVE request if its swarm status
 * is WAIT, checks a mission and resets the timer. KNOCKBACK pushes it while lifting it along
 * knockBackCurve, FALL keeps it down for stayDownDuration, and STANDUP waits getUpduration before
 * ToState; exit makes it vulnerable again.
 */
using UnityEngine;
using System;
using DG.Tweening;

[Serializable]
public class EnemyKnockBack : State
{
	private enum FallStates
	{
		KNOCKBACK,
		FALL,
		STANDUP
	}

	private EnemyBase enemyBase;


	public AnimationCurve knockBackCurve;
	public float knockbackSpeed = 10.0f;
	public float stayDownDuration = 1.0f;
	public float knockBackDuration = 0.1f;
	public float getUpduration = 0.65f;

	private Vector3 dir;
	private FallStates states;
	private float timer;

	private bool nextState;

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		enemyBase = enemy as EnemyBase;
		ToState = toState;
	}

	public override void DoBefore()
	{
		enemyBase.IsInvulnerable = true;
		enemyBase.AnimatorBase.PlayAnimation("Knockback");

		nextState = false;
		dir = (enemyBase.transform.position - enemyBase.gameplayManager.PlayerManager.Player.transform.position).normalized;
		// y is cleared after normalising, so the push is horizontal and the lift comes only from
		// the curve; a player straight to the left gives dir (1, 0, 0).
		dir.y = 0;

		states = FallStates.KNOCKBACK;

		if(enemyBase.SwarmStatus == Aggro.WAIT)
		{
			Eve.TriggerEvent(new E_EnemyRequestsAgro(enemyBase, Aggro.LEAVE));
		}

		enemyBase.gameplayManager.GameManager.missionsLoader.CheckIfMissionIsCompleted("A4");

		timer = 0;
	}

	public override void UpdateState(float deltaTime)
	{
		timer += deltaTime;

		switch (states)
		{
			case FallStates.KNOCKBACK:

				if(timer < knockBackDuration)
				{
					// The curve is read at half the elapsed time, so with knockBackDuration 0.1
					// only its 0 to 0.05 range is used.
					Vector3 pos = new Vector3(enemyBase.transform.position.x, enemyBase.transform.position.y + knockBackCurve.Evaluate(timer * 0.5f));
					AIHelper.MoveTowards(enemyBase.transform, pos + dir, deltaTime, knockbackSpeed);
					AIHelper.CheckBorders(enemyBase.transform, enemyBase.gameplayManager.ActiveArea.PlayerBounds);

					// Wait 50% of the time to change anim to fall
					if (timer > knockBackDuration * 0.5f && nextState == false)
					{
						nextState = true;
						enemyBase.AnimatorBase.PlayAnimation("On The Ground");
					}
				}
				else
				{
					// Each phase restarts the timer, so the defaults give about 0.1 + 1.0 + 0.65 =
					// 1.75 s before leaving.
					timer = 0;
					states = FallStates.FALL;
				}

				break;

			case FallStates.FALL:

				if(timer > stayDownDuration)
				{
					timer = 0;
					states = FallStates.STANDUP;
					enemyBase.AnimatorBase.PlayAnimation("Getup");
				}

				break;

			case FallStates.STANDUP:

				if (timer > getUpduration)
				{
					ChangeState(ToState);
				}

				break;
		}
	}

	public override void DoAfter()
	{
		enemyBase.IsInvulnerable = false;
	}
}
