/*
 * Shows a "WAVE current/total" banner when a wave update event arrives, playing it in and back out
 * through Animator triggers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIWaveCount : MonoBehaviour, EventListener
{
    private const string playTrigger = "Play";
    private const string backTrigger = "Back";

    public Text roundText;
    private Animator animator;
    /// <summary>
    /// Seconds after the event before the Back trigger fires.
    /// </summary>
    private float deactivateTime = 2f;

    void Awake()
    {
        animator = GetComponent<Animator>();
        Eve.Listen<E_WaveUIUpdate>(SetWaveInfo, this);
    }

    private void OnDestroy()
    {
        Eve.CancelListener(this, "UIWaveCount");
    }

    private void SetWaveInfo(BaseEvent bEvent)
    {
        var myEvent = bEvent as E_WaveUIUpdate;
        // An event with zero total waves changes neither the text nor the animation.
        if (myEvent.TotalWaves > 0)
        {
            roundText.text = "WAVE " + myEvent.CurrentWave + "/" + myEvent.TotalWaves;
            // Both coroutines start now, so Play fires after 1 s and Back after 2 s, leaving the
            // banner up for about 1 s.
            StartCoroutine(PlayAnimation(1));
            StartCoroutine(ResetAnimation(deactivateTime));
        }
    }

    private IEnumerator PlayAnimation(float time)
    {
        yield return new WaitForSeconds(time);
        animator.SetTrigger(playTrigger);
    }

    private IEnumerator ResetAnimation(float time)
    {
        yield return new WaitForSeconds(time);
        animator.SetTrigger(backTrigger);
    }
}
