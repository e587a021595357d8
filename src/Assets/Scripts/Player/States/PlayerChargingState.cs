/*
 * Shows charge progress while the attack button is held unarmed. UpdateState polls input, so
 * PlayerInput is what leaves this state for the charge attack or a cancel.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerChargingState : State
{
    /// <summary>
    /// Public so PlayerInput can time the charge window from it.
    /// </summary>
    public float maxChargeTime = 3f;
    public UIChargeIndicator chargeIndicator;

    private Player player;
    private float timer;
    private bool playSoundFx = false;

	public void Init(StateMachine fsm, Entity entity)
	{
		base.Init(fsm);
		player = entity as Player;
        chargeIndicator.Init(player);
    }
	
	public override void DoBefore()
	{
        playSoundFx = false;
        player.PlayerAnimator.SetTrigger("Charging");
		timer = 0;
		chargeIndicator.gameObject.SetActive(true);
		player.PlayerIsInvisible(true);
	}
	
	public override void UpdateState(float deltaTime)
	{
		player.Input.UpdateInput();
		
		timer += deltaTime;
		
		if (timer > maxChargeTime)
		{
		    if(!playSoundFx)
		    {
		        playSoundFx = true;
		    }
		}

		// The ratio is timer / maxChargeTime and is not clamped here. This state is entered 0.3 s
		// into the hold, so the indicator nears 1.0 just as PlayerInput starts the charge attack
		// at 3.3 s.
		ChargeIndicator(timer);
	}

	public override void DoAfter()
	{
        // Runs on every exit, including a cancelled charge.
        AnalyticsHelper.CountFartAttack();
        player.PlayerIsInvisible(false);
		chargeIndicator.gameObject.SetActive(false);
	}

    private void ChargeIndicator(float chargeAmount)
    {
        chargeIndicator.UpdateChargeIndicator(chargeAmount / maxChargeTime);
    }

}
