/*
 * Saw blade hazard that hurts the player's circle collider every delay seconds while it stays in
 * the trigger, with the first hit a full delay after entry. Pause events shift the start time by
 * the paused span, so pauses do not bring the next hit closer.
 */
using UnityEngine;

public class Saw : MonoBehaviour, ICanDamage, EventListener
{
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    public float _damageValue = 5f;
    public float delay = 3f;

    private float startTime;
    private float pauseTime;

    public DamageType DamageType
    {
        get { return _damageType; }
    }

    public CanDamageID.ID ownerId
    {
        get { return _ownerId; }
    }

    public float DamageValue
    {
        get { return _damageValue; }
    }

    private void Awake()
    {
        Eve.Listen<E_GameIsPaused>(GameIsPaused, this);
    }

    private void OnDestroy()
    {
        Eve.CancelListener(this, "Saw");
    }

    public void Init()
    {
        Eve.Listen<E_GameIsPaused>(GameIsPaused, this);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            startTime = Time.time;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (!GamePlayManager.GameIsPaused)
        {
            if (other.tag == "Player")
            {
                // Only the CircleCollider2D on the player is counted.
                if (other is CircleCollider2D)
                {
                    if (Time.time - startTime >= delay)
                    {
                        // The hit also requires AIHelper.CheckYAxis to pass for the two positions
                        // with 2.5.
                        if (AIHelper.CheckYAxis(transform.position, other.transform.position, 2.5f))
                        {
                            IDamageable targetHit = other.GetComponent(typeof(IDamageable)) as IDamageable;
                            if (targetHit != null)
                            {
                                targetHit.OnHit(this._ownerId, _damageValue, this._damageType, 0, null);
                                // Restarting the clock after a hit spaces hits by delay: with
                                // delay 3 and entry at 0, hits land at about 3, 6 and 9.
                                startTime = Time.time;
                            }
                        }
                    }
                }
            }
        }
    }

    private void GameIsPaused(BaseEvent bEvent)
    {
        E_GameIsPaused gameIsPaused = bEvent as E_GameIsPaused;
        if (gameIsPaused.PauseGame)
        {
            pauseTime = Time.time;
        }
        else
        {
            // Example: pausing at 5 and resuming at 8 adds 3 to startTime.
            startTime += Time.time - pauseTime;
        }
    }
}
