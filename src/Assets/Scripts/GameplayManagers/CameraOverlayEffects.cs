/*
 * Listens for E_CameraOverlays events from Awake until OnDestroy. DAMAGE and BEAST_HYPER fire the
 * Play trigger on their animators, and CAT shows the cat overlay for catDuration seconds of
 * unpaused time. The static CatIsOnCamera is reset in Awake and readable from anywhere while the
 * cat is up. A second CAT event while it shows restarts the timer.
 */
using UnityEngine;

public enum CameraOverlays
{
    DAMAGE,
    BEAST_HYPER,
    CAT
}

/// <summary>
/// Full screen effects over the camera (E_CameraOverlays)
/// </summary>
public class CameraOverlayEffects : MonoBehaviour, EventListener
{
    const string play = "Play";

    public static bool CatIsOnCamera { get; private set; }

    public Animator damageOverlay;
    public Animator beastHyperOverlay;
    public GameObject catOverlay;
    public float catDuration = 3f;

    private float catTimer;

    void Awake()
    {
        CatIsOnCamera = false;
        Eve.Listen<E_CameraOverlays>(ShowOverlay, this);
    }

    void Update()
    {
        if (CatIsOnCamera && !GamePlayManager.GameIsPaused)
        {
            catTimer -= Time.deltaTime;

            // The timer only runs while the game is unpaused, so a pause keeps the cat on screen.
            if (catTimer < 0)
            {
                catOverlay.SetActive(false);
                CatIsOnCamera = false;
            }
        }
    }

    void OnDestroy()
    {
        Eve.CancelListener(this, "CameraOverlayEffects");
    }

    private void ShowOverlay(BaseEvent bEvent)
    {
        E_CameraOverlays e = bEvent as E_CameraOverlays;

        switch (e.Effect)
        {
            case CameraOverlays.DAMAGE:
                damageOverlay.SetTrigger(play);
                break;
            case CameraOverlays.BEAST_HYPER:
                beastHyperOverlay.SetTrigger(play);
                break;
            case CameraOverlays.CAT:
                catOverlay.SetActive(true);
                CatIsOnCamera = true;
                catTimer = catDuration;
                break;
        }
    }
}
