/*
 * Runs the flush state. Entering hides the floating body and plays the sitting figure's flush. The
 * tsunami starts once 30 percent of duration has passed, and after the full duration the state
 * moves on. Exiting restores the body and hides the sitting figure. startedWave limits the wave to
 * one start per visit and is cleared on exit.
 */
using UnityEngine;
using System;

[Serializable]
public class PoopyPieChangesPoopy : State {

    public PoopTsunami tsunami;

    public GameObject bodyGroup;

    public SittingPoopyPie sittingPoopyPie;

    PoopyPie poopy;

    float timer;

	public float duration = 3f;

	bool startedWave;

    public void Init (StateMachine fsm, Entity enemy, string toState)
    {
        base.Init (fsm);

        poopy = enemy as PoopyPie;
        ToState = toState;
    
        // The sitting figure gets its animator and round-end delay from this Init, so its Flush
        // and Die depend on it.
        sittingPoopyPie.Init (poopy.gameplayManager);
    }

	public override void DoBefore ()
	{
		timer = 0f;

		sittingPoopyPie.Flush ();
		StartFlushing ();
	}

	public override void UpdateState (float deltaTime)
	{
		timer += deltaTime;
      
		// With duration = 3, the tsunami starts after 0.9 s and the state ends after 3 s.
		if (!startedWave && timer > duration * .3f) {
			tsunami.StartTsunami ();
			startedWave = true;
		}

		if (timer > duration) {
			ChangeState (ToState);
		}
	}

	public override void DoAfter ()
	{
		startedWave = false;

		FinishFlushing ();
	}

	public void StartFlushing ()
	{
		sittingPoopyPie.Flush ();
		bodyGroup.SetActive (false);
	}

	public void FinishFlushing ()
	{
		sittingPoopyPie.TogglePoopyPie (false);
		bodyGroup.SetActive (true);
	}

}
