/*
 * Damaging floor patch that hits the player once every delay seconds while they stay on it,
 * counting from when they step on. It can also detach from its parent and destroy itself after
 * destroyTime. It listens for pause events so that time spent paused does not count toward the
 * next hit.
 */
using UnityEngine;

public class FloorTrap : MonoBehaviour, ICanDamage, EventListener
{
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    public float _damageValue = 5f;
    public float destroyTime = 7f;
    public float delay = 3f;
    public bool canBeDestroyed = true;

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

    private void Start()
    {
        if (canBeDestroyed)
        {
            // Detaching means that destroying the parent does not take the trap with it before the
            // timed destroy.
            transform.SetParent(null);
            Destroy(gameObject, destroyTime);
        }
    }

    private void OnDestroy()
    {
        Eve.CancelListener(this, "FloorTrap");
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // Entering starts the countdown, so the first hit needs a full delay on the trap.
            startTime = Time.time;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (!GamePlayManager.GameIsPaused)
        {
            if (other.tag == "Player")
            {
                // Hits also require AIHelper.CheckYAxis to pass for the trap and player positions
                // with 2.5.
                if (Time.time - startTime >= delay)
                {
                    if (AIHelper.CheckYAxis(transform.position, other.transform.position, 2.5f))
                    {
                        IDamageable targetHit = other.GetComponent(typeof(IDamageable)) as IDamageable;
                        if (targetHit != null)
                        {
                            targetHit.OnHit(this._ownerId, _damageValue, this._damageType, 0, null);
                            startTime = Time.time;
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
            // Shifts the start forward by the paused span. Entered at 10, paused at 11 and resumed
            // at 15 gives startTime 14, so with delay 3 the hit comes at 17 rather than 13.
            startTime += Time.time - pauseTime;
        }
    }
}
