/*
 * Pet that acts as a damage source, repeatedly hitting each active swarm entity near the player
 * with its configured owner id, damage value and damage type.
 */
using UnityEngine;

public class DotDamageBeast : BeastPetBase, ICanDamage
{
	public CanDamageID.ID _ownerId;
	public DamageType _damageType;

	private Player player;
	private float timer=0;
	public float range=1;
	public float rate=0.5f;
	public float damage=1;

	public DamageType DamageType { get { return _damageType; } }
	public CanDamageID.ID ownerId { get { return _ownerId; } }
	public float DamageValue { get { return damage; } }
	
	void Update () 
    {
		if(player != null)
		{
			timer += Time.deltaTime;
			if(timer > rate)
			{
				for(int i=0;i<gameplayManager.SwarmManager.ActiveEntities.Count;i++)
				{
					Entity entity = gameplayManager.SwarmManager.ActiveEntities[i];
					float distance = AIHelper.GetDistance(entity.transform.position, player.transform.position);
					// Range is measured from the player, not the pet, which matches the gizmo
					// drawn around the player.
					if(distance < range)
					{
						IDamageable damageable = entity.GetComponent(typeof(IDamageable)) as IDamageable;
						if(damageable!=null)
						{
							damageable.OnHit(_ownerId, damage,_damageType, 0f, null);
							// The timer resets only after an entity takes a hit, so with nothing
							// in range it keeps counting and the next entity to come within range
							// is hit at once.
							timer =0;
						}
					}
				}
			}
		}
	}

	void OnDrawGizmosSelected()
	{
		if(player != null)
		{
			Gizmos.color = Color.white;
			Gizmos.DrawWireSphere(player.transform.position,range);
		}
	}

	public override void Init (GamePlayManager gameplayManager)
	{
		base.Init (gameplayManager);
		player = gameplayManager.PlayerManager.Player as Player;
	}
}
