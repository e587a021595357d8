/*
 * Moves the pie back and forth along movePoints in a cycle of waiting and moving, driven by round
 * events. After waitTime seconds of waiting, the bridge is activated, the red area is turned off
 * and the pie walks point by point to one end. There it waits again, turns to face the other way
 * and turns the red area back on. When all enemies die, it heads to a fixed off-screen point on
 * the side it would travel to next, and then stops updating.
 */
using UnityEngine;

public class PoopyPieMoveToPointsController : MonoBehaviour,EventListener
{

	private enum MovingState{MOVING,WAITING,MOVE_OUT_OFFSCREEN}
	private enum Side{LEFT,RIGHT}
	private MovingState movingState = MovingState.WAITING;
	private Side poopySide = Side.RIGHT;

	public float waitTime;
	public float moveSpeed;
	private bool isActive;

	public Transform[] movePoints;
	public Bridge bridge;
	public FloatingPoopyPieLevel poopyPie;

	/// <summary>
	/// Starting at index 1 with side RIGHT, the first walk heads toward the last point. With four
	/// points it visits 1, 2 and 3 and waits, and the next walk goes 2, 1, 0.
	/// </summary>
	private int index = 1;
	private float timer;

	private Vector3 leftOutPoint = new Vector3(-30,-3,0);
	private Vector3 rightOutPoint = new Vector3(55,-3,0);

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
					bridge.ActivateBridge();
					poopyPie.ActivateRedArea(false);
					timer=0;
				}
				break;
			case MovingState.MOVING:
				
				
				float distance = AIHelper.GetDistance(poopyPie.transform.position,movePoints[index].position);
				if(distance>0.1f)
				{
						AIHelper.MoveTowards(poopyPie.transform,movePoints[index].position,Time.deltaTime,moveSpeed);
				}
				else
				{
						switch(poopySide)
						{
						case Side.LEFT:
							if(index==0)
							{
								movingState = MovingState.WAITING;
								poopySide = Side.RIGHT;
								poopyPie.ActivateRedArea(true);
								Flip();
							}
							else
							{
								index--;
							}
							break;
						case Side.RIGHT:
							if(index == movePoints.Length-1)
							{
								movingState = MovingState.WAITING;
								poopySide = Side.LEFT;
								poopyPie.ActivateRedArea(true);
								Flip();
							}
							else
							{
								index++;
							}
							break;
						}
				}
				break;
			case MovingState.MOVE_OUT_OFFSCREEN:
				float dist = 0;
				switch(poopySide)
				{
				case Side.LEFT:
					dist = AIHelper.GetDistance(poopyPie.transform.position,leftOutPoint);
					if(dist>0.1f)
					{
						AIHelper.MoveTowards(poopyPie.transform,leftOutPoint,Time.deltaTime,moveSpeed);
					}
					else
					{
						isActive = false;
					}
					break;
				case Side.RIGHT:
					dist = AIHelper.GetDistance(poopyPie.transform.position,rightOutPoint);
					if(dist>0.1f)
					{
						AIHelper.MoveTowards(poopyPie.transform,rightOutPoint,Time.deltaTime,moveSpeed);
					}
					else
					{
						isActive = false;
					}
					break;
				}
				break;
			}
		}

	}

	

	void Flip()
	{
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
		case RoundState.ALL_ENEMIES_DIED:
			// Only the state changes here; the side keeps the value set at the last end point, and
			// that value picks the exit point in Update.
			movingState = MovingState.MOVE_OUT_OFFSCREEN;
			break;
		}
	}
}
