/*
 * Runs an action once an internet check passes, and on each failed check waits and checks again,
 * doubling the wait each time: 3, 6, 12 seconds and so on from the default.
 */
using UnityEngine;
using System.Collections;
using System;

public class ExponentialSubmit {

    public float waitTime = 3;
    private MonoBehaviour mono;
    /// <summary>
    /// Only the latest action is kept; a new Submit replaces the one pending retries would send.
    /// </summary>
    private Action sendAction;

    public ExponentialSubmit(MonoBehaviour mono)
    {
        this.mono = mono;
    }

	public void Submit(Action sendAction)
    {
        this.sendAction = sendAction;
        InternetCheck.CheckForInternet(new Action(Send), new Action(Retry));
    }

    private void Send()
    {
        sendAction();
    }

    private void Retry()
    {
        mono.StartCoroutine(WaitFor(waitTime));
        waitTime += waitTime;
    }

    private IEnumerator WaitFor(float time)
    {
        yield return new WaitForSeconds(time);
        InternetCheck.CheckForInternet(new Action(Send), new Action(Retry));
    }
}
