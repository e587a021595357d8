/*
 * Starts the amazonManager, purchaseController and remoteNotifications services side by side and
 * waits for each to finish or time out. Boot runs as a coroutine on the GameManager. It gives
 * every service an OnBootComplete callback, then checks once a frame which services are done,
 * reporting a whole-number percentage. A service that misses its InitTimoutTime gets
 * HandleLateInitilising and marks the boot as without internet. After the last service, the
 * matching completion callback runs, then OnBootFinished.
 */
using System;
using System.Collections;
using UnityEngine;

public class BootManager
{
    public delegate void ProgressUpdateDelegate(int completePct);
    public delegate void BootFinishedDelegate();

    public static event ProgressUpdateDelegate OnProgressUpdate;
    public static event BootFinishedDelegate OnBootFinished;

    // True when every service booted before its timeout (the backend answered).
    public bool completeWithInternet;

    private GameManager gameManager;
    private Action onCompleteWithoutInternet;
    private Action onCompleteWithInternet;

    public BootManager(GameManager gameManager, Action onCompleteWithoutInternet, Action onCompleteWithInternet)
    {
        this.gameManager = gameManager;
        this.onCompleteWithoutInternet = onCompleteWithoutInternet;
        this.onCompleteWithInternet = onCompleteWithInternet;
    }

    public void Init()
    {
        gameManager.StartCoroutine(Boot());
    }

    private IEnumerator Boot()
    {
        IBoot[] boots = { gameManager.amazonManager, gameManager.purchaseController, gameManager.remoteNotifications };
        bool[] completed = new bool[boots.Length];
        bool[] finished = new bool[boots.Length];
        int finishedCount = 0;
        bool timedOut = false;

        ReportProgress(0);
        float startTime = Time.realtimeSinceStartup;
        for (int i = 0; i < boots.Length; i++)
        {
            int index = i;
            // Set before Init so a service completing inside Init is still counted; index copies i
            // so each callback marks its own slot, not i's final value.
            boots[i].OnBootComplete = delegate { completed[index] = true; };
            boots[i].Init(gameManager);
        }

        while (finishedCount < boots.Length)
        {
            float elapsed = Time.realtimeSinceStartup - startTime;
            for (int i = 0; i < boots.Length; i++)
            {
                if (finished[i] || (!completed[i] && elapsed < boots[i].InitTimoutTime))
                {
                    continue;
                }
                if (!completed[i])
                {
                    // Dropping the callback first means a late completion no longer reaches this
                    // boot.
                    boots[i].OnBootComplete = null;
                    boots[i].HandleLateInitilising();
                    timedOut = true;
                }
                finished[i] = true;
                finishedCount++;
                // Integer percent: with 3 services the steps are 33, 66, 100.
                ReportProgress(finishedCount * 100 / boots.Length);
            }
            if (finishedCount < boots.Length)
            {
                // Waits one frame; once all have finished there is no wait, so the callbacks run
                // in the same frame.
                yield return null;
            }
        }

        // A single timed-out service is enough to choose the without-internet path.
        completeWithInternet = !timedOut;
        Action onComplete = completeWithInternet ? onCompleteWithInternet : onCompleteWithoutInternet;
        if (onComplete != null)
        {
            onComplete();
        }
        if (OnBootFinished != null)
        {
            OnBootFinished();
        }
    }

    private void ReportProgress(int completePct)
    {
        if (OnProgressUpdate != null)
        {
            OnProgressUpdate(completePct);
        }
    }
}
