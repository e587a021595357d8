/*
 * Stores the callback, fires the Play trigger and invokes the callback when Animation_Completed
 * runs; only the callback from the latest Play is kept.
 */
using UnityEngine;
using System;


public class FightButtonAnimator : MonoBehaviour
{
    private const string play = "Play";
    private Animator animator;
    private Action onCompleteAction;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }
    public void Play(Action onCompleteAction)
    {
        this.onCompleteAction = onCompleteAction;
        animator.SetTrigger(play);
    }

    private void Animation_Completed()
    {
        onCompleteAction.Invoke();
    }
}
