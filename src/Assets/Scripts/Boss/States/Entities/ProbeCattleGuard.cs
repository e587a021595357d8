/*
 * The boss's guard hitbox. Like the rounds version, it damages a player who enters its trigger
 * while it is switched on and within 2 vertical units. It also reacts to being hit: a hit from the
 * player is answered by damaging the player with the guard's own damage. A hit from a Trap owner
 * is passed on to the boss's Damage with the incoming value and type. Init stores the boss and
 * caches the collider, so it must run before OnHit or ToggleColliderOn.
 */
using UnityEngine;

public class ProbeCattleGuard : Entity,ICanDamage,IDamageable
{


	public CanDamageID.ID _ownerId;
	public DamageType _damageType;
	public float damage;
	private Collider2D myCollider;
	private bool cattleGuardIsActive;

	public bool CanBeDamaged { get; set; }
	public DamageType DamageType{get{return _damageType;}}
	public float DamageValue{get{return damage;}}
	public CanDamageID.ID ownerId{get{return _ownerId;}}
	public float LifeValue { get; private set; }

	private ProffesorProbe proffesor;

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

	public void Init(ProffesorProbe proffesor)
	{
		myCollider = GetComponent<Collider2D> ();
		this.proffesor = proffesor;
		if (proffesor.gameplayManager.SwarmManager.swarmMode != SwarmMode.NONE && !proffesor.gameplayManager.SwarmManager.ActiveEntities.Contains (this)) 
		{
			proffesor.gameplayManager.SwarmManager.ActiveEntities.Add (this);
		}
	}

    public void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
    {
        if (ID == CanDamageID.ID.Player)
        {
            IDamageable damageable = proffesor.gameplayManager.PlayerManager.Player.GetComponent(typeof(IDamageable)) as IDamageable;

            if (damageable != null)
            {
                damageable.OnHit(_ownerId, damage, _damageType, 0, null);
            }
        }
        else if(ID == CanDamageID.ID.Trap)
        {
            // While the boss is still alive, an explosion-type hit here makes
            // ProffesorProbe.Damage switch the boss to its chair error state, even at zero damage.
            proffesor.Damage(DamageValue, DamageType);
        }
    }

    public void ToggleColliderOn(bool activate)
	{
		myCollider.enabled = activate;
		cattleGuardIsActive = activate;
	}

}
