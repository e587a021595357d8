/*
 * Brings an enemy into melee range of the player inside a band that sits areaOffset units in from
 * each camera-follow edge. Entry plays Walk when out of range and re-enables any disabled
 * colliders. Each update rebuilds the band, then inside it approaches, backs off or lines up on Y
 * before handing over to ToState, while outside it walks toward the player; it turns to face the
 * player last.
 */
using UnityEngine;
using System;
using DG.Tweening;

[Serializable]
public class EnemyGoToMeleeAttackPosition : State
{
	public float moveSpeed = 6.0f;
	public float distanceForAttack = 3.5f;
	public float minDistance = 3.0f;

	// offset from the left or the right end of camera
	private float areaOffset = 3.0f;
    private EnemyBase enemyBase;

    private Vector3 leftCameraBorder;
    private Vector3 rightCameraBorder;
	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		enemyBase = enemy as EnemyBase;
		ToState = toState;
	}

	public override void DoBefore()
	{
		float distance = AIHelper.GetDistance(enemyBase.transform.position, enemyBase.gameplayManager.PlayerManager.Player.transform.position);
		if (distance > distanceForAttack)
		{
			enemyBase.AnimatorBase.PlayAnimation("Walk");
		}

		foreach (var col in enemyBase.Colliders)
		{
			if (col != null && col.enabled == false)
			{
				col.enabled = true;
			}
		}
	}

	public override void UpdateState(float deltaTime)
    {
		// Borders reuse the enemy's own y and z so only their X differs from the enemy's position;
		// they are rebuilt each update from CameraFollow's current Min and Max.
		leftCameraBorder = new Vector3(enemyBase.gameplayManager.CameraManager.CameraFollow.Min.x + areaOffset, enemyBase.transform.position.y, enemyBase.transform.position.z);
		rightCameraBorder = new Vector3(enemyBase.gameplayManager.CameraManager.CameraFollow.Max.x - areaOffset, enemyBase.transform.position.y, enemyBase.transform.position.z);
		
		// An enemy exactly on a border matches neither this test nor the else-if below and only
		// turns toward the player.
		if (enemyBase.transform.position.x > leftCameraBorder.x && enemyBase.transform.position.x < rightCameraBorder.x)
		{
			var distance = AIHelper.GetDistance(enemyBase.transform.position, enemyBase.gameplayManager.PlayerManager.Player.transform.position);
			if (distance > distanceForAttack)
			{
				AIHelper.MoveTowards (enemyBase.transform, enemyBase.gameplayManager.PlayerManager.Player.transform.position, deltaTime, moveSpeed);
			}
			else if (distance < minDistance)
			{
				// Too close: if either border is within minDistance the enemy attacks where it
				// stands instead of backing off.
				var leftDistance = AIHelper.GetDistance(enemyBase.transform.position, leftCameraBorder);
				var rightDistance = AIHelper.GetDistance(enemyBase.transform.position, rightCameraBorder);

				if (leftDistance < minDistance || rightDistance < minDistance)
				{
					// Attack player
					ChangeState(ToState);
				}
				else // Walk to the perfect distance
				{
					// Backs off to distanceForAttack on its own side of the player: player at x 10
					// and enemy at x 11 gives a target x of 13.5, at the player's y.
					Vector2 position = enemyBase.gameplayManager.PlayerManager.Player.transform.position;

					if (enemyBase.gameplayManager.PlayerManager.Player.transform.position.x < enemyBase.transform.position.x)
						position.x = enemyBase.gameplayManager.PlayerManager.Player.transform.position.x + distanceForAttack;
					else
						position.x = enemyBase.gameplayManager.PlayerManager.Player.transform.position.x - distanceForAttack;

					AIHelper.MoveTowards(enemyBase.transform, position, deltaTime, moveSpeed);
				}
			}
			else if (AIHelper.CheckYAxis(enemyBase.transform.position, enemyBase.gameplayManager.PlayerManager.Player.transform.position, 2.5f))
			{
				// Between minDistance and distanceForAttack (3 to 3.5 by default) the enemy
				// attacks once CheckYAxis passes with a 2.5 tolerance, otherwise it moves straight
				// up or down.
				ChangeState(ToState);
			}
			else // Move o to the right Y
			{
				Vector3 pos = new Vector3(enemyBase.transform.position.x, enemyBase.gameplayManager.PlayerManager.Player.transform.position.y);
				AIHelper.MoveTowards (enemyBase.transform, pos, deltaTime, moveSpeed);
			}
		}
		else if (enemyBase.transform.position.x < leftCameraBorder.x || enemyBase.transform.position.x > rightCameraBorder.x)
		{
			AIHelper.MoveTowards(enemyBase.transform, enemyBase.gameplayManager.PlayerManager.Player.transform.position, deltaTime, moveSpeed);
		}

		enemyBase.CheckForFlip(enemyBase.gameplayManager.PlayerManager.Player.transform.position.x);
    }

	public override void DoAfter()
	{
	}
}
