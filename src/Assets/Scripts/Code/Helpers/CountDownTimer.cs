/*
 * Waits the given seconds in scaled game time, then invokes the callback once and clears it.
 */
using UnityEngine;
using System;
using System.Collections;

public class CountDownTimer : MonoBehaviour
{
    private Action OnTimeOver;


    public void Init(float time, Action onTimeOver)
    {
        // The += means several Init calls before expiry stack callbacks, and the first expiry
        // fires them all.
        OnTimeOver += onTimeOver;
        StartCoroutine(Countdown(time));
    }

    private IEnumerator Countdown(float time)
    {
        yield return new WaitForSeconds(time);
        OnTimeOver();
        OnTimeOver = null;
    }
}
