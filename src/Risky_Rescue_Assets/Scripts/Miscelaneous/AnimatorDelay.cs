/*
 * Starts all Animators on this object and its children one after another, spacing them by a delay
 * that can be randomised.
 */
using UnityEngine;
using System.Collections;

public class AnimatorDelay : MonoBehaviour {

	[Range(0, 1)]
	public float delay;
	public bool randomizeDelay;

	public Animator[] animators;

	/// <summary>
	/// Every animator is frozen at wake-up so that none of them plays before its turn in Start.
	/// </summary>
	void Awake () {
		animators = GetComponentsInChildren <Animator> ();
		foreach (Animator animator in animators) {
			animator.speed = 0.0f;
		}

		if (randomizeDelay) {
			// When randomised, the inspector delay is replaced with a value between 0 and 1
			// second.
			delay = Random.Range(0.0f, 1.0f);
		}
	}
	
	/// <summary>
	/// Each animator is released in turn, with a wait of delay seconds after each one.
	/// </summary>
	IEnumerator Start() {
		foreach (Animator animator in animators) {
			animator.speed = 1.0f;
			yield return new WaitForSeconds(delay);
		}
	}
}
