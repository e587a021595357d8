/*
 * A barrel placed at a random spot inside the player area, which breaks when the player hits it or
 * when the boss comes near it. While active and unpaused, Update checks whether the boss is within
 * 8 units and passes the vertical check, and if so it hits the boss's cattle guard and explodes.
 * Explosion takes the barrel off the swarm list and plays the break animation. One second later it
 * asks the owning ProffesorProbeBarrel to swap in its floor trap. Init must come before Activate,
 * because every other member reads the stored barrel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FallingBarrel : Entity,ICanDamage,IDamageable
{
	const string Break = "Break";

	public float damage;
	public DamageType _damageType = DamageType.EXPLOSION;
	public CanDamageID.ID _ownerId;
	public bool CanBeDamaged { get; set; }
	public float DamageValue{get{return damage;}}
	public CanDamageID.ID ownerId{get{return _ownerId;}}
	public DamageType DamageType{get{return _damageType;}}
	public float LifeValue{get{return 0;}}

	private ProffesorProbeBarrel barrel;
	private bool isActive;
	private Animator animator;

	private float distance = 8;
	public Vector2 offset = new Vector2 (2, 2);

	void Update()
	{
		if (!GamePlayManager.GameIsPaused && isActive) 
		{
            float dist = AIHelper.GetDistance(barrel.boss.transform.position, transform.position);

            if (dist <= distance)
            {
                if (AIHelper.CheckYAxis(barrel.boss.transform.position,transform.position,2.5f))
                {
                    IDamageable damageable = barrel.boss.cattleguard.GetComponent(typeof(IDamageable)) as IDamageable;
                    // The cattle guard gets a hit of zero damage with this barrel's owner id and
                    // type, so what ProbeCattleGuard does with that id decides the effect on the
                    // boss.
                    damage = 0;
                    if (damageable != null)
                    {
                        damageable.OnHit(_ownerId, damage, _damageType, 0, null);
                        Explosion();
                        isActive = false;
                    }

                }
            }
		}
	}

	public void Init(ProffesorProbeBarrel barrel)
	{
		this.barrel = barrel;
		animator = GetComponent<Animator> ();
	}

	public void Activate()
	{	
		FindPosition ();

		if (!barrel.boss.gameplayManager.SwarmManager.ActiveEntities.Contains (this)) 
		{
			barrel.boss.gameplayManager.SwarmManager.ActiveEntities.Add (this);
		}

		isActive = true;
		gameObject.SetActive (true);
	}

    public void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
    {
        if (ID == CanDamageID.ID.Player)
        {
             Explosion();
        }
    }

   
    private void Explosion()
    {
        if (barrel.boss.gameplayManager.SwarmManager.ActiveEntities.Contains(this))
        {
            barrel.boss.gameplayManager.SwarmManager.ActiveEntities.Remove(this);
        }

        isActive = false;
        animator.SetTrigger(Break);
        
        
        
        
        StartCoroutine(DisableGameObject());
    }

    private void FindPosition()
	{
		// Picks a point inside the player bounds shrunk by offset on each side; with bounds x from
		// -10 to 10 and offset.x 2, randomX falls between -8 and 8. The parent transform is moved,
		// not this object, and z is kept.
		float randomX = Random.Range (barrel.boss.gameplayManager.ActiveArea.PlayerBounds.min.x + offset.x, barrel.boss.gameplayManager.ActiveArea.PlayerBounds.max.x - offset.x);
		float randomY = Random.Range (barrel.boss.gameplayManager.ActiveArea.PlayerBounds.min.y + offset.y, barrel.boss.gameplayManager.ActiveArea.PlayerBounds.max.y - offset.y);
		transform.parent.position = new Vector3 (randomX, randomY, transform.position.z);
	}

	private IEnumerator DisableGameObject()
	{
		yield return new WaitForSeconds (1);
		barrel.ActivateFloorTrap ();

	}
}
