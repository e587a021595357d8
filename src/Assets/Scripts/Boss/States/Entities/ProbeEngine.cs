/*
 * The boss's damageable engine. It passes player hits to ProffesorProbe.Damage only while
 * CanBeDamaged is set, and it reports the boss's life as its own. If the hit's modifier target
 * list names this boss's character id, all enemies or bosses, the damage first goes through
 * AIHelper.IncreaseDamage with the modifier; any other list, or no list, leaves the value as it
 * is. Init adds the engine to the swarm manager's active list once, whatever the swarm mode.
 */
using UnityEngine;
using System;
using System.Linq;

public class ProbeEngine : Entity, IBossCanBeDamaged, IDamageable
{
	private ProffesorProbe proffesor;

	public float LifeValue { get {return proffesor.life;} }
	public bool CanBeDamaged { get; set; }

	public void Init(ProffesorProbe proffesor)
	{
		this.proffesor = proffesor;

		if (!proffesor.gameplayManager.SwarmManager.ActiveEntities.Contains (this)) 
		{
			proffesor.gameplayManager.SwarmManager.ActiveEntities.Add (this);
		}
	}


	public void OnHit(CanDamageID.ID ID,float DamageValue, DamageType DamageType,float DamageModifier, CharacterID[] ModifierTarget)
	{
        if (ID == CanDamageID.ID.Player && CanBeDamaged)
		{

            if (ModifierTarget != null)
            {
                if (ModifierTarget.Contains(proffesor.characterID) || ModifierTarget.Contains(CharacterID.ALL_ENEMIES) ||
                    ModifierTarget.Contains(CharacterID.BOSSES))
                {
                    var damage = AIHelper.IncreaseDamage(DamageValue, DamageModifier);
                    proffesor.Damage(damage, DamageType);
                }
                else
                {
                    proffesor.Damage(DamageValue, DamageType);
                }
            }
            else
            {
                proffesor.Damage(DamageValue, DamageType);
            }

        }
	}
}
