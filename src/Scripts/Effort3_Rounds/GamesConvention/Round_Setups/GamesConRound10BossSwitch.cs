/*
 * Plays a transition clip at a given position and runs a stored callback when the clip reports it
 * is done. ActivateAnimation stores the callback and moves transformToMove before playing the
 * Animator state named for the transition.
 */
using System;
using UnityEngine;

public class GamesConRound10BossSwitch : MonoBehaviour
{
    public enum CaptainTransitions
    {
        FOOTBALL_TO_SAILOR,
        WIZARD_TO_FOOTBALL
    }

    public Transform transformToMove;
    public Animator animator;

    private Action action;

    public void ActivateAnimation(Vector3 position, bool activate, CaptainTransitions transition, Action action)
    {
        this.action = action;
        transformToMove.position = position;

        switch (transition)
        {
            case CaptainTransitions.WIZARD_TO_FOOTBALL:
                // These state names must match the Animator's states exactly.
                animator.Play("Wizard_to_Football");
                break;

            case CaptainTransitions.FOOTBALL_TO_SAILOR:
                animator.Play("Football to Sailor Moon");
                break;
        }
    }

    /// <summary>
    /// Called by an animation event. The action is not cleared, so a second event would run the
    /// same callback again.
    /// </summary>
    void AnimationCompleted()
    {
        if (action != null)
        {
            action.Invoke();
        }
    }
}
