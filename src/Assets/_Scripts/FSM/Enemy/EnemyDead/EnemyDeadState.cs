/*
 * Runs an enemy's death sequence. Entry takes it off the swarm's active list, makes it
 * invulnerable, reports the kill time, plays the death animation, turns off colliders and may
 * spawn an illumi beside it. Updates hide the UI after disableUITime, then after enemyDeathDelay
 * begin a flashing phase that blinks the body by teleporting it away and back; a second
 * enemyDeathDelay later the body is restored, Resurrect is called and E_EnemyDied is raised.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.Events;

[Serializable]
public class EnemyDeadState : State
{
	protected EnemyBase enemyBase;
	public bool spawnIllumi = true;
	public float blinkDelay = 0.1f;
	private float disableUITime = 0.5f;
	private float enemyDeathDelay = 1.5f;
	private bool doFlash = false;
	private bool isBodyHidden;
	private float startTime;
	private float lastBlink;
	private Vector3 currentPosition;

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		enemyBase = enemy as EnemyBase;
		ToState = toState;
	}

	public override void DoBefore()
	{
		if (enemyBase.gameplayManager.SwarmManager != null && enemyBase.gameplayManager.SwarmManager.ActiveEntities.Contains(enemyBase))
		{
			enemyBase.gameplayManager.SwarmManager.ActiveEntities.Remove(enemyBase);
		}
		
		enemyBase.IsInvulnerable = true;
		enemyBase.gameplayManager.GameManager.missionManager.KillEnemiesTimerCheck(enemyBase.Name, Time.time);
		enemyBase.AnimatorBase.PlayAnimation("Dead", "Dead 2");
		startTime = Time.time;
		enemyBase.ToggleColliders(false);

		if(spawnIllumi == true)
		{
			Vector3 illumiPos;

			// Spawn illumi away from the enemy
			if(enemyBase.Direction == Vector3.left)
			{
				// The illumi goes 3 units on the side opposite Direction: facing left puts it at x
				// + 3, anything else at x - 3.
				illumiPos = new Vector3(enemyBase.transform.position.x + 3, enemyBase.transform.position.y, enemyBase.transform.position.z);
			}
			else
			{
				illumiPos = new Vector3(enemyBase.transform.position.x + (-3), enemyBase.transform.position.y, enemyBase.transform.position.z);
			}

			enemyBase.gameplayManager.Spawner.SpawnIllumi(illumiPos, false);
		}
	}

	public override void UpdateState(float deltaTime)
	{
		if (enemyBase.enemyUI != null && enemyBase.enemyUI.gameObject.activeSelf && Time.time - startTime > disableUITime)
		{
			if (enemyBase.enemyUI != null){
				enemyBase.enemyUI.ActivateUI (false);
			}
		}

		if (!doFlash)
		{
			if (Time.time - startTime > enemyDeathDelay)
			{
				doFlash = true;
				lastBlink = Time.time;
				// Restarting startTime makes the second delay time the flashing phase: death at 10
				// s starts flashing after 11.5 s and finishes after 13 s.
				startTime = Time.time;
				// Saved when flashing starts so HideBody(false) can put the body back where it
				// lay.
				currentPosition = enemyBase.transform.position;
			}
		}
		else
		{
			if (Time.time - lastBlink > blinkDelay)
			{
				
				lastBlink = Time.time;
				Flashing();
			}

			if (Time.time - startTime > enemyDeathDelay)
			{
				HideBody(false);
				enemyBase.Resurrect();
				Eve.TriggerEvent(new E_EnemyDied(enemyBase));
			}
		}
	}

	public override void DoAfter()
	{
		doFlash = false;
		isBodyHidden = false;
		enemyBase.ToggleColliders(true);
	}

	void Flashing()
	{
		HideBody(!isBodyHidden);
	}

	private void HideBody(bool hide)
	{
		if (hide && !isBodyHidden)
		{
			// Hiding is a teleport far off; assigning a Vector2 also sets z to 0.
			enemyBase.transform.position = new Vector2(100, 100);
		}
		else if (!hide && isBodyHidden)
		{
			enemyBase.transform.position = currentPosition;
		}

		isBodyHidden = hide;
	}
}
