/*
 * Shows the seated figure on the throne during flushing and dying. Die plays the death trigger,
 * then after deathDuration hides the figure, places the player offscreen and shows the
 * jump-through-sewers object. Separately, it raises the round-completed event after deathDuration
 * plus the level's round-end delay. Init must run first, since it supplies the animator, found in
 * children, and the manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SittingPoopyPie : MonoBehaviour {

	const string flush = "Flush";
	const string die = "Die";

	const float deathDuration = 2.4f;

	public GameObject body;
    public GameObject rightLeg;
    public GameObject leftLeg;
	public GameObject jumpThroughSewers;

	Animator animator;

	float roundEndDelay;

	GamePlayManager gameplayManager;

	public void Init (GamePlayManager gameplayManager)
	{
		this.gameplayManager = gameplayManager;
		animator = GetComponentInChildren<Animator> ();

		// With a level round-end delay of 3 s, the round completes 5.4 s after Die, which is 3 s
		// after the figure is hidden.
		roundEndDelay = deathDuration + gameplayManager.LevelInfo.roundEndDelay;
	}

	public void Die ()
	{
        TogglePoopyPie (true);
		animator.SetTrigger (die);
        StartCoroutine (Finish (deathDuration));

		StartCoroutine (RoundEnded (roundEndDelay));
	}

	public void Flush ()
	{
        TogglePoopyPie (true);
		animator.SetTrigger (flush);
	}

	public void TogglePoopyPie (bool state)
	{
        body.gameObject.SetActive (state);
        rightLeg.gameObject.SetActive (state);
        leftLeg.gameObject.SetActive (state);
	}

    IEnumerator Finish (float delay)
    {
        yield return new WaitForSeconds (delay);
        TogglePoopyPie (false);

		gameplayManager.PlayerManager.Player.PlaceOffscreen ();
        jumpThroughSewers.gameObject.SetActive (true);
    }

	IEnumerator RoundEnded (float time)
	{
		yield return new WaitForSeconds (time);
        
		Eve.TriggerEvent (new E_RoundState (RoundState.GAME_COMPLETED));
	}

}
