/*
 * Intro hit target for Round 3. Init adds it to the swarm's active entities without duplicating
 * it, player hits are forwarded to the intro, and Pressed removes it from that list again.
 * LifeValue is fixed at zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class TowerRound3IntroButton : Entity, IDamageable
{
	private SwarmManager swarmManager;
	private TowerRound3Intro round3Intro;

	private bool canBeDamaged = true;

	#region Properties
	public float LifeValue {
		get {
			return 0f;
		}
	}

	public bool CanBeDamaged {
		get;
		set;
	}
	#endregion

    public void Init(TowerRound3Intro intro, SwarmManager swarmManager)
    {
        round3Intro = intro;

		this.swarmManager = swarmManager;
		if(!swarmManager.ActiveEntities.Contains(this))
		{
			swarmManager.ActiveEntities.Add(this);
		}
    }

	public void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
	{
		// Hits from sources other than the player user are ignored.
		if(ID == CanDamageID.ID.PLAYER_USER && canBeDamaged)
		{
			round3Intro.OnHit(ID, DamageValue, DamageType, DamageModifier, ModifierTarget);
		}
	}

	public void Pressed()
	{
		if(swarmManager.ActiveEntities.Contains(this))
		{
			swarmManager.ActiveEntities.Remove(this);
		}
	}
}
