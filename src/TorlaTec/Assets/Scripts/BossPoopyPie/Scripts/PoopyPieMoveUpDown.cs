/*
 * A boss state that moves the pie between the up and down points for chaseDuration seconds while
 * the fountains run and fireballs are launched. On entry it always heads for the up point and
 * turns to face the player. Once the timer drops below zero it asks for ToState, and leaving the
 * state stops the fireballs. Init must run first, because it casts the entity to PoopyPie and
 * initialises the launcher.
 */
using UnityEngine;

[System.Serializable]
public class PoopyPieMoveUpDown : State
{
	private enum Direction{UP,Down}
	private Direction direction;

	public float speed;
	public float chaseDuration;
	float timer;

	PoopyPie poopy;

	private Vector3 targetPosition;

	public Transform upPosition;
	public Transform downPosition;

	public SewerFountainController fountain;

	public PoopFireBallLauncher launcher;

	public void Init(StateMachine fsm, Entity enemy, string toState)
	{
		base.Init(fsm);
		this.poopy = enemy as PoopyPie;
		ToState = toState;
		targetPosition = poopy.transform.position;
		launcher.Init(poopy.gameplayManager);
	}
	

	
	public override void DoBefore()
	{
		direction = Direction.UP;
		timer = chaseDuration;
		targetPosition = upPosition.position;

		fountain.activateFountains = true;
		launcher.LaunchFireballs();
		poopy.CheckForFlip(poopy.gameplayManager.PlayerManager.Player.transform.position.x);
	}
	
	
	public override void UpdateState(float deltaTime)
	{
		
		timer -= deltaTime;
		
		if(timer <0)
		{
			ChangeState(ToState);
		}
		
		
		float distance = AIHelper.GetDistance(poopy.transform.position,targetPosition);
		
		if(distance>0.1f)
		{
			AIHelper.MoveTowards(poopy.transform,targetPosition,deltaTime,speed);
		}
		else
		{
			//switch to the other end point
			switch(direction)
			{
			case Direction.UP:
				direction = Direction.Down;
				targetPosition = downPosition.position;
				break;
			case Direction.Down:
				direction = Direction.UP;
				targetPosition = upPosition.position;
				break;
			}
		}
	}
	
	
	public override void DoAfter()
	{
		launcher.StopFireBalls();
	}
}
