/*
 * Caches the Animator on the same object in Awake and forwards trigger, bool and playback-speed
 * calls to it by parameter name. The constants name parameters used with it.
 */
using UnityEngine;


public class PoopyPieAnimator : MonoBehaviour {

    public const string flush = "Flush";
    public const string fireball = "SpitFireBalls";

    public const string damage = "Damage";

    Animator behaviorAnimator;

    void Awake ()
    {
        behaviorAnimator = GetComponent<Animator> ();
    }

    public void PlayAnimation (string animation)
    {
        behaviorAnimator.SetTrigger (animation);
    }

	public void SetAnimation (string animation, bool state)
	{
		behaviorAnimator.SetBool (animation, state);
	}

	public void SetAnimatorSpeed (float speed)
	{
		behaviorAnimator.speed = speed;
	}
 }
