/*
 * Damage area that hurts the player after they have stood in it for delay seconds, then again
 * every delay seconds while they stay. Init caches the player transform and the polygon collider
 * and starts with the collider off; Activate switches it. A hit also needs the y-axis check, with
 * tolerance 2.5, to pass.
 */
using UnityEngine;

public class Firenado : MonoBehaviour, ICanDamage
{
    public float _damageValue = 5;
	public float delay = 3;
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
	private float startTime;
	private Collider2D polygonCollider;
	
	private Transform playerTransform;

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
	
	public void Init(GamePlayManager gameplayManager)
    {
        playerTransform = gameplayManager.PlayerManager.Player.transform;
		polygonCollider =  GetComponent<PolygonCollider2D>();
		Activate(false);
    }
	
	public void Activate(bool activate)
	{
		polygonCollider.enabled = activate;
	}

    private void OnTriggerEnter2D(Collider2D other)
    {

        if (other.tag == "Player")
        {
                // Entering restarts the clock, so nothing lands during the first delay seconds.
                startTime = Time.time;
            
        }

    }
	
	private void OnTriggerStay2D(Collider2D other)
	{
		if (other.tag == "Player")
        {
			if(Time.time - startTime >= delay)
			{
				if(AIHelper.CheckYAxis(transform.position,playerTransform.position,2.5f))
				{
					IDamageable iDamageable = other.GetComponent(typeof(IDamageable)) as IDamageable;
	                if (iDamageable != null)
	                {
	                    iDamageable.OnHit(_ownerId, _damageValue, _damageType, 0,null);
						// The clock restarts only after a hit lands, so the next hit waits a full
						// delay again.
						startTime = Time.time;
	                }
				}
			}
            
        }
	}

}
