/*
 * Wraps the Round 3 intro Animator: PlayIntro sets the intro trigger, and IntroCompleted raises
 * OnIntroComplete. Init must run first to cache the Animator on this GameObject.
 */
using UnityEngine;

public class TowerRound3IntroAnimator : MonoBehaviour
{
    const string introTrigger = "level_3_traps_intro";
    const string endTrigger = "level_3_traps_intro_end_state";

    Animator animator;

    public void Init()
    {
        animator = GetComponent<Animator>();
    }

    public delegate void AnimationDelegate();
    public event AnimationDelegate OnIntroComplete;

    public void PlayIntro()
    {
        animator.SetTrigger(introTrigger);
    }

    void IntroCompleted()
    {
        if (OnIntroComplete != null)
            OnIntroComplete();
    }

}
