/*
 * Abstract base for pooled pickups. Subclasses supply SetPosition and PickUpAction. The base
 * starts each instance inactive, takes the gameplay manager and animator through Init, and freezes
 * or resumes the animator on E_GameIsPaused events. The listener registered in Awake is cancelled
 * in OnDestroy.
 */
using UnityEngine;

public abstract class PickUpBase : MonoBehaviour, EventListener
{
    public enum ID
    {
        ILLUMI,HEALTH
    }

    public AudioPrefab audioPrefab;
    public PickUpBase.ID id;

    protected Animator animator;
    protected GamePlayManager gameplayerManager;

    public abstract void SetPosition(Vector3 position);
    public abstract void PickUpAction(PlayerBase player);

    protected virtual void Awake()
    {
        Eve.Listen<E_GameIsPaused>(GameIsPaused, this);
        gameObject.SetActive(false);
    }
    private void OnDestroy()
    {
        Eve.CancelListener(this, "PickUpBase");
    }

    public void Init(GamePlayManager gameplayerManager)
    {
        this.gameplayerManager = gameplayerManager;

        // Passing true includes inactive objects, which matters because Awake has already
        // deactivated this one.
        animator = GetComponentInChildren<Animator>(true);
    }

    private void GameIsPaused(BaseEvent bEvent)
    {
        E_GameIsPaused gameIsPausedEvent = bEvent as E_GameIsPaused;
        // Speed 0 freezes the animation while paused, and 1 restores normal playback.
        if (gameIsPausedEvent.PauseGame)
        {
            if (animator != null)
            {
                animator.speed = 0;
            }
        }
        else
        {
            if (animator != null)
            {
                animator.speed = 1;
            }
        }
    }
}
