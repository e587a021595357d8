/*
 * Holds an enemy in a block stance: entering sets IsInvisible, fires the effect's Block trigger,
 * uses up one low-health behaviour count, plays Block and snaps the enemy on X against its facing.
 * Each update turns it toward the player and hands over to ToState once the player is farther than
 * changeDistance; leaving clears IsInvisible.
 */
using UnityEngine;
using System;
using DG.Tweening;

[Serializable]
public class EnemyBlockState : State, ICanBlock
{
	public Animator blockEffect;
	private EnemyBase _enemyBase;
	public float changeDistance = 8.0f;
	public int lowHealth = 40;
	public int lowHealthBehaviorCounter = 1;
	SnapEntity snap = new SnapEntity();

	public bool IsInvisible { get; set; }

	public int LowHealthBehaviorCounter { get { return lowHealthBehaviorCounter; } }

	public int LowHealth { get { return lowHealth; } }

	public Animator BlockEffect { get { return blockEffect; } }

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		_enemyBase = enemy as EnemyBase;
		ToState = toState;
	}

	public override void DoBefore()
	{
		IsInvisible = true;
		blockEffect.SetTrigger("Block");
		// Lowered on every entry and not clamped here, so repeated blocks can take it below zero.
		lowHealthBehaviorCounter--;
		_enemyBase.AnimatorBase.PlayAnimation("Block");
		snap.Snap(_enemyBase.transform, -_enemyBase.Direction, SnapEntity.SnapAxis.X);
	}

	public override void UpdateState(float deltaTime)
	{
		var dist = AIHelper.GetDistance(_enemyBase.transform.position, _enemyBase.gameplayManager.PlayerManager.Player.transform.position);

		if (dist > changeDistance)
		{
			ChangeState(ToState);
		}

		_enemyBase.CheckForFlip(_enemyBase.gameplayManager.PlayerManager.Player.transform.position.x);
	}

	public override void DoAfter()
	{
		IsInvisible = false;
	}
}
