/*
 * Fire-phase state for the wizard. Entry makes it undamageable, plays the fire animation, starts
 * creeper spawning and switches the firenado on, and leaving switches the firenado off; the state
 * never changes state itself.
 */
using UnityEngine;

[System.Serializable]
public class WizardFireIdle : State
{

	private CaptainWizard wizard;


	public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        wizard = enemy as CaptainWizard;

        ToState = toState;

    }
	
	 public override void DoBefore()
    {
        wizard.CanBeDamaged = false;
        wizard.AnimatorBase.PlayAnimation("Fire");
		wizard.spawner.ActivateSpawning();
        wizard.firenado.Activate(true);
    }

    public override void UpdateState(float deltaTime)
    {

    }

    public override void DoAfter()
    {
        wizard.firenado.Activate(false);
    }

   
}
