/*
 * Once the round starts, waits waitTime seconds and then chases the player's position on each
 * unpaused frame, stopping within 0.1 units, until the round is completed or lost. After it starts
 * moving it never goes back to waiting. The target is stored as a Vector2, so the player's z is
 * dropped.
 */
using UnityEngine;


public class PoopyPieMoveToPlayerController :MonoBehaviour,EventListener
{

	public float waitTime;
	public float moveSpeed;
	
	private float timer;
	private enum MovingState{MOVING,WAITING}
	private MovingState movingState = MovingState.WAITING;

	private bool isActive;
	public FloatingPoopyPieLevel poopyPie;

	void Awake()
	{
		Eve.Listen<E_RoundState>(Round, this);
	}

	void Update ()
	{
		if(!GamePlayManager.GameIsPaused && isActive) 
		{
			switch(movingState)
			{
			case MovingState.WAITING:
				timer += Time.deltaTime;
				if(timer > waitTime)
				{
					movingState = MovingState.MOVING;
					timer = 0;
				}
				break;
			case MovingState.MOVING:
				targetPosition = poopyPie.gameplayManager.PlayerManager.Player.transform.position;
				float distance = AIHelper.GetDistance(poopyPie.transform.position,targetPosition);
				if(distance>0.1f)
				{
					AIHelper.MoveTowards(poopyPie.transform,targetPosition,Time.deltaTime,moveSpeed);
				}
				break;
			}
		}

	}

	Vector2 targetPosition = Vector2.zero;

	

	void Flip()
	{
		// Mirrors the pie horizontally by negating its x scale.
		Vector3 scale = poopyPie.transform.localScale;
		scale.x *= -1;
		poopyPie.transform.localScale = scale;
	}

	private void Round(BaseEvent bEvent)
	{
		E_RoundState e_RoundState = bEvent as E_RoundState;
		switch(e_RoundState.State)
		{
		case RoundState.GAME_STARTED:
			isActive = true;
			break;
		case RoundState.GAME_COMPLETED:
		case RoundState.GAME_LOST:
			isActive = false;
			break;
		}
	}
}
