/*
 * One cell of the grid trap. Init stores the colors, flash timing, damage data and the delay
 * between hits, then hides the sprite and disables the collider. ActivateSafeState flashes the
 * cell in the safe color. ActivateDamageState waits as long as a full safe flash takes, then shows
 * the damage color and enables the collider. While the collider is on, a player circle collider
 * that also passes AIHelper.CheckYAxis with 3.5 is hit every delay seconds, with paused time
 * excluded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GridSlot : MonoBehaviour, ICanDamage, EventListener
{
    private Color safeColor;
    private Color damageColor;
    private SpriteRenderer spriteRenderer;
    private Collider2D damageCollider;
    private CanDamageID.ID _ownerId;
    private DamageType _damageType;

    /// <summary>
    /// Init replaces the flashDelay and flashTimes defaults.
    /// </summary>
    private float delay, startTime, pauseTime, flashDelay = 0.1f;
    private int flashTimes = 10;

    private float _damageValue = 5f;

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

    public void Init(Color safeColor, Color damageColor, float delay, int numTimes, CanDamageID.ID owner, float damage, DamageType damageType, float damageDelay)
    {
        damageCollider = GetComponent<Collider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();

        this.safeColor = safeColor;
        this.damageColor = damageColor;
        flashDelay = delay;
        flashTimes = numTimes;
        _damageType = damageType;

        _ownerId = owner;
        _damageValue = damage;
        this.delay = damageDelay;

        damageCollider.enabled = false;
        spriteRenderer.enabled = false;

        Eve.Listen<E_GameIsPaused> (GameIsPaused, this);
    }

    public void ActivateSafeState()
    {
        spriteRenderer.color = safeColor;
        // Passes false, so the collider ends up disabled after the safe flashes.
        StartCoroutine(Flash(spriteRenderer, flashTimes, flashDelay, false));
    }

    public void ActivateDamageState()
    {
        spriteRenderer.color = damageColor;
        // Each flash is off and then on, each phase lasting flashDelay. Example: 10 flashes of 0.1
        // s wait 2 s before the damage color appears.
        float timeShow = (flashTimes * (flashDelay * 2));
        StartCoroutine(ActivateInstant(spriteRenderer, timeShow, true));
    }

    public void Deactivate()
    {
        spriteRenderer.enabled = false;
        damageCollider.enabled = false;
        // Clearing startTime lets a later stay check pass at once unless OnTriggerEnter2D sets it
        // again.
        startTime = 0;
    }

    void OnDestroy()
    {
        Eve.CancelListener(this, "GridSlot");
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            startTime = Time.time;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if(!GamePlayManager.GameIsPaused && other.tag == "Player" 
            && other is CircleCollider2D && Time.time - startTime >= delay
            && AIHelper.CheckYAxis(transform.position, other.transform.position, 3.5f))
        {
            IDamageable damageable = other.GetComponent(typeof(IDamageable)) as IDamageable;
            if(damageable != null)
            {
                damageable.OnHit (_ownerId, _damageValue, _damageType, 0, null);
                startTime = Time.time;
            }
        }
    }

    IEnumerator ActivateInstant(SpriteRenderer renderer, float delay, bool colliderState)
    {
        yield return new WaitForSeconds(delay);
		renderer.enabled = true;
        damageCollider.enabled = colliderState;
    }

    IEnumerator Flash(SpriteRenderer renderer, int numTimes, float delay, bool colliderState)
    {
        for (int i = 0; i < numTimes; i++)
        {
            renderer.enabled = false;
            yield return new WaitForSeconds(delay);
            renderer.enabled = true;
            yield return new WaitForSeconds(delay);
        }
        // The collider state is applied after the last flash finishes.
        damageCollider.enabled = colliderState;
    }

	void GameIsPaused (BaseEvent bEvent)
	{
		E_GameIsPaused param = (E_GameIsPaused)bEvent;
		
		if(param.PauseGame)
		{
			pauseTime = Time.time;
			return;
		}
		
		// Moves startTime forward by the paused duration, which keeps pause time out of the hit
		// interval.
		startTime += (Time.time - pauseTime);
	}
}
