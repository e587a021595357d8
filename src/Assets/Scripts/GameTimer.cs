/*
 * Measures play time from Time.time while leaving out paused spans. StartTimer records the start,
 * Pause and Unpause add the length of each pause to a running total, and UpdateTimer must be
 * called to refresh the elapsed value that both getters read.
 */
using UnityEngine;

public class GameTimer
{
	float startTime;
	float elapsedTime;
	float pauseStartTime;
	float pauseTotalTime;
	bool isPaused;
	
	int minutes;
	int seconds;
	int fraction;
	
	public GameTimer()
	{
		// A start of -1 marks a timer that has not been started, so UpdateTimer leaves the elapsed
		// time at zero until StartTimer runs.
		startTime = -1;
		pauseStartTime = 0;
		pauseTotalTime = 0;
		isPaused = false;
	}
	
	public void StartTimer()
	{
		startTime = Time.time;
		pauseStartTime = 0;
		pauseTotalTime = 0;
		isPaused = false;
	}
	
	public void Pause()
	{
		if (!isPaused)
		{
			isPaused = true;
			pauseStartTime = Time.time;
		}
	}
	
	public void Unpause()
	{
		if (isPaused)
		{
			isPaused = false;
			pauseTotalTime += Time.time - pauseStartTime;
		}
	}
	
	public void UpdateTimer()
	{
		if (startTime != -1)
		{
			elapsedTime = Time.time - startTime - pauseTotalTime;
		}
	}
	
	public string GetElapsedTimeAsString(string format = "{0:00}:{1:00}:{2:000}")
	{
		// For 125.4567 s this gives minutes 2, seconds 5 and fraction 456, so the default format
		// yields "02:05:456".
		minutes = (int)elapsedTime / 60;
		seconds = (int)elapsedTime % 60;
		fraction = (int)(elapsedTime * 1000) % 1000;
		
		return string.Format(format, minutes, seconds, fraction);
	}

    public float GetElapsedTime()
    {
        return elapsedTime;
    }
}
