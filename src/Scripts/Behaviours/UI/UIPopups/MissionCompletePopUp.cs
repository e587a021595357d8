/*
 * Fires the child Animator's Play trigger on every enable; Awake caches the Animator first.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionCompletePopUp : PopUp
{
	private const string play = "Play";
	private Animator animator;

	protected void Awake()
	{
		animator = GetComponentInChildren<Animator> ();
	}

	void OnEnable()
	{
		animator.SetTrigger(play);
	}
}
