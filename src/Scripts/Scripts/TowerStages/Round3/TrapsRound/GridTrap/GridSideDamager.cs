/*
 * Damages the player at intervals while the player stays inside this trigger. Entering starts a
 * timer. Each time delay seconds pass on a CircleCollider2D tagged Player, it applies _damageValue
 * and restarts the timer. Pause events, which Init subscribes to, move the start time forward by
 * the paused duration.
 */
using UnityEngine;

public class GridSideDamager : MonoBehaviour, ICanDamage, EventListener
{
	public CanDamageID.ID _ownerId;
	public DamageType _damageType;

	private float startTime, pauseTime;

	public float _damageValue = 5f;

	public float delay = 3f;

	#region Properties
	public DamageType DamageType
	{
		get
		{
			return _damageType;
		}
	}

	public CanDamageID.ID ownerId
	{
		get
		{
			return _ownerId;
		}
	}

	public float DamageValue
	{
		get
		{
			return _damageValue;
		}
	}
	#endregion

	void OnDestroy()
	{
		Eve.CancelListener(this, "GridSideDamager");
	}

	public void Init()
	{
		Eve.Listen<E_GameIsPaused> (GameIsPaused, this);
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
        if (!GamePlayManager.GameIsPaused && other.tag == "Player"
            && other is CircleCollider2D && Time.time - startTime >= delay)
        {
            IDamageable damageable = other.GetComponent(typeof(IDamageable)) as IDamageable;
            if (damageable != null)
            {
                damageable.OnHit(_ownerId, _damageValue, _damageType, 0, null);
                startTime = Time.time;
            }
        }
    }

	void GameIsPaused (BaseEvent bEvent)
	{
		E_GameIsPaused param = (E_GameIsPaused)bEvent;
		
		if(param.PauseGame)
		{
			pauseTime = Time.time;
			return;
		}
		
		// Example: a start at 10 s, a pause at 11 s and a resume at 15 s give a start of 14 s, so
		// one second of the delay still counts as elapsed.
		startTime += (Time.time - pauseTime);
	}
}
