/*
 * Runs an enemy's charge wind-up. Entry shows a one-time tutorial popup, may abort straight to
 * ToState, registers the enemy in SwarmManager.ChargingEnemies, then starts the charge animation
 * and warning UI and records Time.time. Updates face the player until chargingTime passes or
 * Interupted is set. Exit either plays the break warning and checks missions or clears the shared
 * AllEnemiesInterupted flag, then unregisters the enemy.
 */
using UnityEngine;
using System;
using DG.Tweening;

[Serializable]
public class EnemyChargingState : State
{
	public bool Interupted = false;
	public float chargingTime = 5.0f;

	private EnemyBase _enemyBase;
	private float _startTime;

	/// <summary>
	/// Static, so shared by every charging state; it starts true and is only ever set false here,
	/// by any charge that ends without interruption.
	/// </summary>
	public static bool AllEnemiesInterupted = true;

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		_enemyBase = enemy as EnemyBase;
		ToState = toState;
		_enemyBase.enemyUI.chargeWarning.Init(_enemyBase.gameplayManager);
	}

	public override void DoBefore()
	{
		// If first time an enemy charges, showing the popup
		if(_enemyBase.gameplayManager.GameManager.tutorialLoader.TutorialData.enemiesHasFirstTimeCharged == false)
		{
			_enemyBase.gameplayManager.ViewManager.popUpManager.LoadPopUp("Info First time enemy charges Popup", string.Empty, string.Empty, null, null);
			_enemyBase.gameplayManager.GameManager.tutorialLoader.EnemiesChargeInfoShowed();
		}
		
		// Checked before this enemy is added: with one other enemy already charging it continues
		// and becomes the second, with two it aborts.
		if (PlayerManager.IsTransformationOn || _enemyBase.gameplayManager.SwarmManager.ChargingEnemies.Count > 1)
		{
			ChangeState(ToState);
			return;
		}
		
		if (!_enemyBase.gameplayManager.SwarmManager.ChargingEnemies.Contains(_enemyBase))
		{
			_enemyBase.gameplayManager.SwarmManager.ChargingEnemies.Add(_enemyBase);
		}

		// The enemy is already in ChargingEnemies at this point; DoAfter is where it is taken out.
		if (_enemyBase.transform.position.x < _enemyBase.gameplayManager.CameraManager.CameraFollow.Min.x ||
			_enemyBase.transform.position.x > _enemyBase.gameplayManager.CameraManager.CameraFollow.Max.x)
		{
			ChangeState(ToState);
			return;
		}
		
		_enemyBase. AnimatorBase.PlayAnimation("Start Charge");
		if (_enemyBase.enemyUI != null)
		{
			_enemyBase.enemyUI.chargeWarning.ActivateChargingAnimation(UIEnemyCharge.ChargeStates.START);
		}

		_startTime = Time.time;
	}

	public override void UpdateState(float deltaTime)
	{
		if (!Interupted)
		{
			// Example: started at Time.time 10 with chargingTime 5, the charge ends on the first
			// update after 15.
			if (Time.time - _startTime > chargingTime)
			{
				ChangeState(ToState);
			}
			else if (_enemyBase != null && _enemyBase.gameplayManager.PlayerManager.Player != null)
			{
				_enemyBase.CheckForFlip(_enemyBase.gameplayManager.PlayerManager.Player.transform.position.x);
			}
		}
		else
		{
			ChangeState(ToState);
		}
	}

	public override void DoAfter()
	{
		if (Interupted)
		{
			_enemyBase.enemyUI.chargeWarning.ActivateChargingAnimation(UIEnemyCharge.ChargeStates.BREAK);

			Interupted = false;

			MissionLoader ml = _enemyBase.gameplayManager.GameManager.missionsLoader;
			ml.CheckIfMissionIsCompleted("B4");
			ml.CheckIfMissionIsCompleted("C5");
			ml.CheckIfMissionIsCompleted("D4");
		}
		else
		{
			AllEnemiesInterupted = false;
		}

		if (_enemyBase.gameplayManager.SwarmManager.ChargingEnemies.Contains(_enemyBase))
		{
			_enemyBase.gameplayManager.SwarmManager.ChargingEnemies.Remove(_enemyBase);
		}
	}
}
