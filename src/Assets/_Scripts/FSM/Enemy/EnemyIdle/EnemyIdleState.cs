/*
 * Plays Idle and waits idleTime seconds of accumulated update time, turning to face the player
 * whenever one exists, then moves to ToState; the timer restarts on every entry.
 */
using UnityEngine;
using System;
using DG.Tweening;

[Serializable]
public class EnemyIdleState : State
{
	private EnemyBase enemyBase;

	public float idleTime = 1.0f;
	private float _timer;

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		enemyBase = enemy as EnemyBase;
		ToState = toState;
	}

	public override void DoBefore()
	{
		enemyBase.AnimatorBase.PlayAnimation("Idle");
		_timer = 0.0f;
	}

	public override void UpdateState(float deltaTime)
	{
		_timer += deltaTime;

		if (enemyBase.gameplayManager.PlayerManager.Player != null)
		{
		enemyBase.CheckForFlip(enemyBase.gameplayManager.PlayerManager.Player.transform.position.x);
	}

		if (_timer > idleTime)
		{
			ChangeState(ToState);
		}
	}

	public override void DoAfter()
	{
	}
}
