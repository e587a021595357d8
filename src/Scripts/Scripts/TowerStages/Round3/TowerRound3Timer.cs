/*
 * Counts down the Round 3 clock and shows it as mm:ss. It runs while activated, while the round is
 * in GAME_STARTED and while the game is not paused; at zero it raises GAME_COMPLETED and stops
 * itself.
 */
using UnityEngine;

public class TowerRound3Timer : MonoBehaviour
{
	public float roundTimeRemaining = 100;
	public TextMesh roundTimerText;

	private bool isActive;

	void Update ()
	{
        if(GamePlayManager.GameState == RoundState.GAME_STARTED 
            && !GamePlayManager.GameIsPaused && isActive)
        {
			roundTimeRemaining -= Time.deltaTime;

            if (roundTimeRemaining > 0)
            {
                // The cast truncates, so 4.7 seconds left shows as 4.
                SetTimerSecondsValue((int)roundTimeRemaining);
            }
            else
            {
				Eve.TriggerEvent(new E_RoundState(RoundState.GAME_COMPLETED));
				isActive = false;
            }
        }
	}

	public void Init()
	{
		SetTimerSecondsValue((int)roundTimeRemaining);
	}

    public void Activate(bool activate)
    {
        isActive = activate;
    }

	void SetTimerSecondsValue(int seconds)
	{
		// Example: 125 seconds gives m = 2 and s = 5, shown as "02:05".
		int m= Mathf.FloorToInt(seconds / 60F);
		int s = seconds - m * 60;
		
		roundTimerText.text = (m < 10 ? "0" : string.Empty) + m + ":" 
			+ (s < 10 ? "0" : string.Empty) + s;
	}
}
