/*
 * The GiantCock's exit. On entry it shouts and picks the nearer horizontal edge of PlayerBounds,
 * with a target 20 units beyond it. After a 2 s coroutine it faces that way and walks there at
 * moveSpeed. Within 1 unit it triggers DISABLE_COCK once.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[Serializable]
public class CockEndingState : State
{
	GiantCock player;
	Vector3 _targetPosition;
	bool _finishedShouting;

	public float moveSpeed = 10.0f;
	int _direction = 1;

	public CockEndingState()
    {
    }

	public void Init(StateMachine fsm, Entity entity)
    {
        base.Init(fsm);
        player = entity as GiantCock;

    }

    public override void DoBefore()
    {
		player.Animator.FinalShout();

		float distanceToMax = Mathf.Abs(player.transform.position.x - player.gameplayManager.ActiveArea.PlayerBounds.max.x);
		float distanceToMin = Mathf.Abs(player.transform.position.x - player.gameplayManager.ActiveArea.PlayerBounds.min.x);

		// With bounds from -10 to 10 and x=3, distanceToMax is 7 and distanceToMin is 13, so the
		// target is x=30 and the direction is 1. A tie goes right.
		if(distanceToMax <= distanceToMin)
		{
			_targetPosition = new Vector3(player.gameplayManager.ActiveArea.PlayerBounds.max.x + 20.0f, player.transform.position.y, player.transform.position.z);
			_direction = 1;
		}
		else
		{
			_targetPosition = new Vector3(player.gameplayManager.ActiveArea.PlayerBounds.min.x - 20.0f, player.transform.position.y, player.transform.position.z);
			_direction = -1;
		}


		_finishedShouting = false;
		player.StartCoroutine(WalkAway());
    }

    public override void UpdateState(float deltaTime)
    {
		if(_finishedShouting)
		{
			AIHelper.MoveTowards(player.transform, _targetPosition, deltaTime, moveSpeed);

			float distance = Vector3.Distance(player.transform.position, _targetPosition);
        
			if (distance <= 1.0f)
			{
				// Clearing the flag stops the movement and sends the event only once.
				_finishedShouting = false;
				Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.DISABLE_COCK));
			}
		}
    }

    public override void DoAfter()
    {
    }

	IEnumerator WalkAway()
	{
		yield return new WaitForSeconds(2.0f);
		// A positive direction turns a left-facing cock right, and a negative one turns a
		// right-facing cock left.
		player.CheckForFlip(_direction);
        _finishedShouting = true;
	}
}
