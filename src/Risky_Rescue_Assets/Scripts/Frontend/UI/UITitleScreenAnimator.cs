/*
 * Starts the title-screen animation and briefly freezes it for a "crunch" moment. When the intro
 * finishes, it raises OnAnimationComplete and requests the title-screen ad.
 */
using UnityEngine;
using System.Collections;

public class UITitleScreenAnimator : MonoBehaviour {

	public delegate void AnimationDelegate ();
	public event AnimationDelegate OnAnimationComplete;

	const float delay = 1.0f;
	const string play = "Play";
	Animator animator;
	float initialSpeed;
	
	/// <summary>
	/// The Animator is fetched here, so this must run before AnimationCrunch uses it.
	/// </summary>
	public void StartAnimation () {
		animator = GetComponent<Animator> ();
		animator.SetTrigger (play);
	}

	public void IntroAnimationFinished () {
		if (OnAnimationComplete != null) {
			OnAnimationComplete();
		}


		PrefabMonoSingleton<GameManager>.Instance.adsManager.ShowAD (AdsConfig.zones.TITLE_SCREEN);
	}

	/// <summary>
	/// Stops the animator for 0.25 s, then restores the speed saved just before the stop.
	/// </summary>
	public void AnimationCrunch () {
		initialSpeed = animator.speed;
		animator.speed = 0;
		StartCoroutine (AnimationResume (0.25f));
	}

	IEnumerator AnimationResume (float s) {
		yield return new WaitForSeconds (s);
		animator.speed = initialSpeed;
	}
}
