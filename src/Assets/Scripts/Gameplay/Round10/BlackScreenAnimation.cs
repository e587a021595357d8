/*
 * Shows a black-screen animation and reports two moments. OnCompleteBlack is a public multicast
 * raised each time PitchBlack runs. The Init callback is fired by AnimationCompleted after hiding
 * the object, then cleared so it fires at most once.
 */
using System;
using UnityEngine;

public class BlackScreenAnimation : MonoBehaviour
{
    public Action OnCompleteBlack;

    private Action onAnimationComplete;

    public void Init(Action action)
    {
        onAnimationComplete = action;
        gameObject.SetActive(false);
    }

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    void PitchBlack()
    {
        if(OnCompleteBlack != null)
        {
            OnCompleteBlack();
        }
    }

    void AnimationCompleted()
    {
        gameObject.SetActive(false);

        if (onAnimationComplete != null)
        {
            onAnimationComplete();
            onAnimationComplete = null;
        }
    }
}
