/*
 * Shows one of four corner warning signs before a train arrives and counts it down.
 * ActivateWarning selects the sign for the given corner, starts its animation and remembers its
 * position. On each unpaused frame, Update lowers the timer, pins the sign's x to the camera's
 * left or right edge inset by offset while keeping its y, and passes the remaining time to the
 * sign. When the timer drops below zero the sign is deactivated. Pause events go to all four
 * signs, and Init must run first so that cameraFollow is set.
 */
using UnityEngine;

public class TrainWarning : MonoBehaviour, EventListener
{
    public float offset;

    public WarningCountDown topLeftWarning;
    public WarningCountDown topRightWarning;
    public WarningCountDown bottomLeftWarning;
    public WarningCountDown bottomRightWarning;

    /// <summary>
    /// True from ActivateWarning until the countdown ends.
    /// </summary>
    private bool warningIsActive = false;

    private float bottomLeftY;
    private float bottomRightY;
    private float topLeftY;
    private float topRightY;

    private float timer;
    /// <summary>
    /// The last duration passed in; the timer is reset to it when a warning ends.
    /// </summary>
    private float delay;

    /// <summary>
    /// Cached position of the active sign; only its x is rewritten each frame, so the y set in the
    /// scene is kept.
    /// </summary>
    private Vector3 position;

    private WarningSignPosition _warning;
    private CameraFollow cameraFollow;

    private void Update()
    {
        if (!GamePlayManager.GameIsPaused)
        {
            if (warningIsActive)
            {
                timer -= Time.deltaTime;
                MoveWarning(timer);
                // With Delay 3, the sign is moved and updated every frame for about three seconds,
                // and its last update gets a value just under zero before it is hidden.
                if(timer < 0)
                {
                    DisableWarning();
                    warningIsActive = false;
                    timer = delay;
                }
            }
        }
    }

    private void OnDestroy()
    {
        Eve.CancelListener(this, "TrainWarning");
    }

    public void Init(CameraFollow cameraFollow)
    {
        Eve.Listen<E_GameIsPaused>(GameIsPaused, this);
        this.cameraFollow = cameraFollow;
    }

    public void ActivateWarning(WarningSignPosition warning, float Delay)
    {
        _warning = warning;
        warningIsActive = true;
        // Both the countdown and the stored duration take the new value.
        timer = delay = Delay;

        ActivateWarning();
    }

    private void ActivateWarning()
    {
        switch (_warning)
        {
            case WarningSignPosition.TOP_LEFT:
                topLeftWarning.ActivateAnim(true, WarningSignPosition.TOP_LEFT);
                position = topLeftWarning.transform.position;
                break;
            case WarningSignPosition.TOP_RIGHT:
                topRightWarning.ActivateAnim(true, WarningSignPosition.TOP_RIGHT);
                position = topRightWarning.transform.position;
                break;
            case WarningSignPosition.BOTTOM_LEFT:
                bottomLeftWarning.ActivateAnim(true, WarningSignPosition.BOTTOM_LEFT);
                position = bottomLeftWarning.transform.position;
                break;
            case WarningSignPosition.BOTTOM_RIGHT:
                bottomRightWarning.ActivateAnim(true, WarningSignPosition.BOTTOM_RIGHT);
                position = bottomRightWarning.transform.position;
                break;
        }
    }

    private void MoveWarning(float timer)
    {
        switch (_warning)
        {
            case WarningSignPosition.TOP_LEFT:
                // Left signs sit offset units inside the camera's left edge and right signs offset
                // units inside its right edge, so they follow the camera horizontally.
                position.x = cameraFollow.Min.x + offset;
                topLeftWarning.transform.position = position;
                topLeftWarning.UpdateTimer(timer);
                break;
            case WarningSignPosition.TOP_RIGHT:
                position.x = cameraFollow.Max.x - offset;
                topRightWarning.transform.position = position;
                topRightWarning.UpdateTimer(timer);
                break;
            case WarningSignPosition.BOTTOM_LEFT:
                position.x = cameraFollow.Min.x + offset;
                bottomLeftWarning.transform.position = position;
                bottomLeftWarning.UpdateTimer(timer);
                break;
            case WarningSignPosition.BOTTOM_RIGHT:
                position.x = cameraFollow.Max.x - offset;
                bottomRightWarning.transform.position = position;
                bottomRightWarning.UpdateTimer(timer);
                break;
        }
    }

    /// <summary>
    /// Only the sign chosen by the last ActivateWarning is turned off.
    /// </summary>
    private void DisableWarning()
    {
        switch (_warning)
        {
            case WarningSignPosition.TOP_LEFT:
                topLeftWarning.DeactivateAnim();
                break;
            case WarningSignPosition.TOP_RIGHT:
                topRightWarning.DeactivateAnim();
                break;
            case WarningSignPosition.BOTTOM_LEFT:
                bottomLeftWarning.DeactivateAnim();
                break;
            case WarningSignPosition.BOTTOM_RIGHT:
                bottomRightWarning.DeactivateAnim();
                break;
        }
    }

    public void GameIsPaused(BaseEvent bEvent)
    {
        E_GameIsPaused paused = bEvent as E_GameIsPaused;
        // All four signs get the pause state, whether or not they are showing.
        topLeftWarning.Pause(paused.PauseGame);
        topRightWarning.Pause(paused.PauseGame);
        bottomLeftWarning.Pause(paused.PauseGame);
        bottomRightWarning.Pause(paused.PauseGame);
    }
}
