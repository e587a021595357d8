/*
 * Returns the boss to the position it had when Init ran, which serves as the throne. The boss
 * moves there at speed. Within 0.1 units it moves on to ToState, or calls Die if life is zero or
 * below.
 */
using UnityEngine;
using System;

[Serializable]
public class PoopyPieGoToThrone : State {

    public float speed;

    PoopyPie poopy;

    Vector3 targetPosition;

    public void Init (StateMachine fsm, Entity enemy, string toState)
    {
        base.Init (fsm);

        poopy = enemy as PoopyPie;
        ToState = toState;
        targetPosition = enemy.transform.position;
    }

    public override void DoBefore ()
    {
        poopy.AnimatorBase.SetTrigger (FloatingPoopyPieAnimator.getUp);
    }

    public override void UpdateState (float deltaTime)
    {
		float distance = AIHelper.GetDistance (poopy.transform.position, targetPosition); 

		if (distance > .1f) {  
			AIHelper.MoveTowards(poopy.transform, targetPosition, deltaTime, speed);
		} else {
			if (poopy.life > 0f) {
				ChangeState (ToState);
			}
            else {
                poopy.Die ();
            }
		}	
    }

    public override void DoAfter ()
    {     

    }
}
