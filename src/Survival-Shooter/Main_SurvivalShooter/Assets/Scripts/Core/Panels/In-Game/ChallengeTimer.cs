using UnityEngine;
using UnityEngine.UI;

public class ChallengeTimer : MonoBehaviour {
	public delegate void TimeDelegate();
	
	public Text timerComponent;
	private bool startTimer = false;
	private bool timerIsPaused = false;


	private float timer = 100;
	
	public bool TimerHasStarted
	{ get{ return startTimer; } }

	public static event TimeDelegate Event_TimeFinished;
	
	void Update ()
	{
		if( GamePlayManager.GameIsPaused )
		{
			return;
		}
		if(startTimer && !timerIsPaused)
		{
			timer -= Time.deltaTime;
			if(timer < 0)
			{
				if( Event_TimeFinished != null )
					Event_TimeFinished();
				
				timer = 0;
				startTimer = false;
			}
			UpdatTimer(timer);
		}
	}
	
	public void StartTimer()
	{
		startTimer = true;
	}
	
	public void SetTimer(float time)
	{
		timer = time;
		UpdatTimer(timer);
	}
	
	public void StopTimer()
	{
		timer = 0;
		UpdatTimer(timer);
		startTimer = false;
	}

	public void PauseTimer(bool isPaused)
	{
		timerIsPaused = isPaused;
	}
	
	private void UpdatTimer(float time)
	{
		timerComponent.text = (time).ToString("F0");
	}
}
