/*
 * Damages the player when the player enters this trigger while the guard is switched on and the
 * two are within 2 vertical units, using this guard's owner id, damage and type. Init caches the
 * collider and adds the guard to the swarm manager's active list only when a swarm mode is set.
 * Init must therefore run before ToggleColliderOn, which switches the collider and the active flag
 * together.
 */
using UnityEngine;

public class CattleGuardRounds : Entity,ICanDamage
{
	public CanDamageID.ID _ownerId;
	public DamageType _damageType;
	public float damage;
	private Collider2D myCollider;
	private bool cattleGuardIsActive;

	public DamageType DamageType{get{return _damageType;}}
	public float DamageValue{get{return damage;}}
	public CanDamageID.ID ownerId{get{return _ownerId;}}
	public float LifeValue { get; private set; }

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player" && cattleGuardIsActive) 
		{
			if (Mathf.Abs (transform.position.y - other.transform.position.y) < 2) 
			{
				IDamageable damageable =  other.GetComponent(typeof(IDamageable)) as IDamageable;

				if(damageable != null)
				{
					damageable.OnHit(_ownerId,damage,_damageType,0,null);
				}
			}

		}
	}

	public void Init(ProffesorProbeRounds proffesor)
	{
		myCollider = GetComponent<Collider2D> ();

		if (proffesor.gameplayManager.SwarmManager.swarmMode != SwarmMode.NONE && !proffesor.gameplayManager.SwarmManager.ActiveEntities.Contains (this)) 
		{
			proffesor.gameplayManager.SwarmManager.ActiveEntities.Add (this);
		}
	}

	public void ToggleColliderOn(bool activate)
	{
		myCollider.enabled = activate;
		cattleGuardIsActive = activate;
	}

}
