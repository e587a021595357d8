/*
 * Runs a timed state in which the boss follows the player for chaseDuration seconds with its red
 * area on. It stops closing in once within playerDistance and turns to face the player every
 * frame. The target transform is read on entry, so the boss follows whichever player object was
 * current then.
 */
using UnityEngine;
using System;

[Serializable]
public class PoopyPieChasePlayer : State {

    public float speed;

    public float chaseDuration;

	public float playerDistance = 4f;

    PoopyPie poopy;

    float timer;

    Transform targetTransform;

    public void Init (StateMachine fsm, Entity enemy, string toState)
    {
        base.Init (fsm);

        poopy = enemy as PoopyPie;
        ToState = toState;
    }

    public override void DoBefore ()
    {
        poopy.AnimatorBase.PauseAnimation (false);

        timer = chaseDuration;

        poopy.ActivateRedArea (true);    

        targetTransform = poopy.gameplayManager.PlayerManager.Player.transform;
    }

    public override void UpdateState (float deltaTime)
    {
        timer -= deltaTime;

        if (timer < 0) { 
            ChangeState (ToState);
        }

		float distance = AIHelper.GetDistance (poopy.transform.position, targetTransform.position); 

		// With playerDistance = 4, the boss halts at four units and starts moving again once the
		// player is farther away.
		if (distance > playerDistance) {  
			AIHelper.MoveTowards(poopy.transform, targetTransform.position, deltaTime, speed);
		} 

        poopy.CheckForFlip (targetTransform.position.x);
    }

    public override void DoAfter ()
    {      

    }


}
