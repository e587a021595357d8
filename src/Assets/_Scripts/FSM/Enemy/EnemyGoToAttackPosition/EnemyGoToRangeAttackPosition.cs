/*
 * Moves a ranged enemy to a firing spot whose distance from the player lies between
 * distanceForAttack and distanceForAttack plus areaOffset (12 to 15 by default). Entry plays Walk
 * unless the enemy already sits in that band on a matching y, caches the player's transform and
 * re-enables disabled colliders. Each update, inside the camera band it closes in when too far,
 * retreats toward its own side's border when too close, and otherwise attacks once y lines up or
 * moves vertically; outside the band it walks toward the player. It turns to face the player at
 * the end.
 */
using System;
using UnityEngine;
using DG.Tweening;

[Serializable]
public class EnemyGoToRangeAttackPosition : State
{
	public float moveSpeed = 6.0f;
	public float distanceForAttack = 12.0f;

	// offset from the left or the right end of camera
	private float areaOffset = 3.0f;

	private EnemyBase enemyBase;
    private Vector3 leftCameraBorder;
    private Vector3 rightCameraBorder;
	private Vector3 movePosition;
	private Transform playerTransform;

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		enemyBase = enemy as EnemyBase;
		ToState = toState;
	}

	public override void DoBefore()
	{
		float distance = AIHelper.GetDistance(enemyBase.transform.position, enemyBase.gameplayManager.PlayerManager.Player.transform.position);
		if (distance > distanceForAttack + areaOffset || 
			distance < distanceForAttack || 
			!AIHelper.CheckYAxis(enemyBase.transform.position, enemyBase.gameplayManager.PlayerManager.Player.transform.position, 2.5f))
		{
			enemyBase.AnimatorBase.PlayAnimation("Walk");
		}

		// Cached here and read by every update, so DoBefore must run before UpdateState.
		playerTransform = enemyBase.gameplayManager.PlayerManager.Player.transform;
		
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
		// Borders keep the enemy's y and z so the distances taken to them below differ only in X.
		leftCameraBorder = new Vector3(enemyBase.gameplayManager.CameraManager.CameraFollow.Min.x + areaOffset, enemyBase.transform.position.y, enemyBase.transform.position.z);
		rightCameraBorder = new Vector3(enemyBase.gameplayManager.CameraManager.CameraFollow.Max.x - areaOffset, enemyBase.transform.position.y, enemyBase.transform.position.z);

		float playerDistance = AIHelper.GetDistance(enemyBase.transform.position, playerTransform.position);

		if (enemyBase.transform.position.x > leftCameraBorder.x && enemyBase.transform.position.x < rightCameraBorder.x)
		{
			if (playerDistance > distanceForAttack + areaOffset)
			{
				AIHelper.MoveTowards (enemyBase.transform, playerTransform.position, deltaTime, moveSpeed);
			}
			else if (playerDistance < distanceForAttack)
			{
				// Too close: the enemy retreats away from the player, toward the border on its own
				// side.
				if (enemyBase.transform.position.x < playerTransform.position.x)
				{
					float leftDistance = AIHelper.GetDistance(enemyBase.transform.position, leftCameraBorder);

					if (leftDistance > areaOffset)
					{
						// The retreat target sits areaOffset inside the border, at the player's y
						// and z 0: with CameraFollow.Min.x at 0 the border is at x 3 and the
						// target at x 6.
						movePosition = new Vector3(leftCameraBorder.x + areaOffset, playerTransform.position.y);
						AIHelper.MoveTowards(enemyBase.transform, movePosition, deltaTime, moveSpeed);
					}
					else
					{
						// Within areaOffset of the border the enemy stops retreating and attacks
						// if CheckYAxis passes, otherwise it keeps heading to the target to line
						// up y.
						if (AIHelper.CheckYAxis(enemyBase.transform.position, playerTransform.position, 2.5f))
						{
							// Attack player
							ChangeState(ToState);
						}
						else // Walk to the perfect distance
						{
							movePosition = new Vector3(leftCameraBorder.x + areaOffset, playerTransform.position.y);
							AIHelper.MoveTowards(enemyBase.transform, movePosition, deltaTime, moveSpeed);
						}
					}
					
				}
				else
				{
					float rightDistance = AIHelper.GetDistance(enemyBase.transform.position, rightCameraBorder);

					if (rightDistance > areaOffset)
					{
						movePosition = new Vector3(rightCameraBorder.x - areaOffset, playerTransform.position.y);
						AIHelper.MoveTowards(enemyBase.transform, movePosition, deltaTime, moveSpeed);
					}
					else
					{
						if (AIHelper.CheckYAxis(enemyBase.transform.position, playerTransform.position, 2.5f))
						{
							// Attack player
							ChangeState(ToState);
						}
						else // Walk to the perfect distance
						{
							movePosition = new Vector3(rightCameraBorder.x - areaOffset, playerTransform.position.y);
							AIHelper.MoveTowards(enemyBase.transform, movePosition, deltaTime, moveSpeed);
						}
					}
				}
			}
			else if (AIHelper.CheckYAxis(enemyBase.transform.position, playerTransform.position, 2.5f))
			{
				ChangeState(ToState);
			}
			else // Move o to the right Y
			{
				movePosition = new Vector3(enemyBase.transform.position.x, playerTransform.position.y);
				AIHelper.MoveTowards (enemyBase.transform, movePosition, deltaTime, moveSpeed);
			}
		}
		else if (enemyBase.transform.position.x < leftCameraBorder.x || enemyBase.transform.position.x > rightCameraBorder.x)
		{
			AIHelper.MoveTowards(enemyBase.transform, playerTransform.position, deltaTime, moveSpeed);
		}
		enemyBase.CheckForFlip(playerTransform.position.x);
	}

	public override void DoAfter()
	{
	}
}
