/*
 * Hitbox for a charge: its collider follows the GameObject's active state, and it damages the
 * player at most once per activation, then switches itself off.
 */
using UnityEngine;

public class ChargeAttack : MonoBehaviour, ICanDamage
{
	public CanDamageID.ID _ownerId;
	public DamageType _damageType;

	private float _damageValue = 5;
	private Collider2D myCollider;

	//ICanDamage
	public DamageType DamageType { get { return this._damageType; } }
	public CanDamageID.ID ownerId { get { return this._ownerId; } }
	public float DamageValue { get { return this._damageValue; } }
	//ICanDamage

	void OnEnable()
	{
		// myCollider is only set in Init, so Init must run before the object is first enabled.
		myCollider.enabled = true;
	}

	void OnDisable()
	{
		myCollider.enabled = false;
	}

	public void Init(float damage)
	{
		myCollider = GetComponent<Collider2D>();
		this._damageValue = damage;
	}

	//Collisions
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Player" && AIHelper.CheckYAxis(other.transform.position, transform.position, 2.5f))
		{
			var damageable = other.GetComponent(typeof(IDamageable)) as IDamageable;
			if( damageable != null)
			{
				damageable.OnHit(this._ownerId, this._damageValue, this._damageType, 0, null);
				// Deactivating also disables the collider through OnDisable, so one activation
				// deals at most one hit.
				gameObject.SetActive(false);
			}
		}
	}
}
