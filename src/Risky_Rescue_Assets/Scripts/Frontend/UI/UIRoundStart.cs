/*
 * Plays the round-intro animation on every child Animator and sends them a "Back" trigger 2
 * seconds later. SetLevelDetails fills in the level and round labels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIRoundStart : MonoBehaviour {

	public Text roundText, levelText;

	const string playTrigger = "Play";
	const string backTrigger = "Back";

	float deactivateTime = 2.0f;

	Animator[] animators;

	/// <summary>
	/// Must be called before PlayRoundStart. Animators on children that are inactive at this moment
	/// are not collected.
	/// </summary>
	public void Init () {
		animators = GetComponentsInChildren<Animator> ();
	}

	public void SetLevelDetails(string level, string round) {
		levelText.text = level;
		roundText.text = round;
	}

	public void PlayRoundStart() {
		foreach (Animator animator in animators) {
			animator.SetTrigger (playTrigger);
		}		
		// The Back trigger is fired from a coroutine. If this object is deactivated before the 2
		// seconds are up, Unity stops the coroutine and Back is never sent.
		StartCoroutine (DisableGameObject (deactivateTime));
	}

	IEnumerator DisableGameObject (float time) {
		yield return new WaitForSeconds(time);
		foreach(Animator animator in animators) {
			animator.SetTrigger (backTrigger);
		}
	}

}
