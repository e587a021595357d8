/*
 * Moves the object's scale from its Init value toward destinationScale over time. Scaling starts
 * delay seconds after Activate(true) and advances only while the round runs unpaused;
 * Activate(false) stops it at once.
 */
using System.Collections;
using UnityEngine;

public class CycleTrapScaler : MonoBehaviour
{
    public Vector3 destinationScale;

    private bool isActive;
    private float timer;

    private Vector3 originalScale;

    public float delay = 1;
    public float speed = 1;
    float duration = 10;

    void Update()
    {
        if (GamePlayManager.GameIsPaused == false)
        {
            if (GamePlayManager.GameState == RoundState.GAME_STARTED)
            {
                if (isActive)
                {
                    timer += Time.deltaTime;

                    // Lerp clamps its fraction to 1. With duration 30 and speed 1, the scale is
                    // halfway after 15 running seconds and stays at destinationScale from 30
                    // seconds on.
                    transform.localScale = Vector3.Lerp(originalScale, destinationScale, timer * speed / duration);
                }
            }
        }
    }

    public void Init(float duration)
    {
        this.duration = duration;

        originalScale = transform.localScale;
        timer = 0;
    }

    public void Activate(bool activate)
    {
        if (activate == true)
        {
            StartCoroutine(StartWithDelay(delay, activate));
        }
        else
        {
            isActive = activate;
        }
    }

    System.Collections.IEnumerator StartWithDelay(float delay, bool activate)
    {
        yield return new WaitForSeconds(delay);

        isActive = activate;
    }
}
