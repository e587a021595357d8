/*
 * Breakable crate registered as a damageable entity. Init caches its Animator and colliders and
 * adds it to the swarm's active entities without duplicates. A hit from the player user plays the
 * Break trigger, disables both colliders, raises OnWeaponXCrateBreak with the crate's position and
 * removes it from the active entities.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WeaponXCrate : Entity, IDamageable
{
    const string Break = "Break";

    Animator animator;

    BoxCollider2D mycollider;

    CircleCollider2D obstacleCollider;

	GamePlayManager gameplayManager;

	#region Properties
	public bool CanBeDamaged {
		get;
		set;
	}

	public float LifeValue {
		get {
			return 0f;
		}
	}
	#endregion

	public void Init(GamePlayManager gameplayManager)
    {
		this.gameplayManager = gameplayManager;
        animator = GetComponent<Animator>();
        mycollider = GetComponent<BoxCollider2D>();

        // Takes the first CircleCollider2D on this object or its children as the obstacle
        // collider.
        obstacleCollider = GetComponentInChildren<CircleCollider2D>();

		if(!gameplayManager.SwarmManager.ActiveEntities.Contains(this))
		{
			gameplayManager.SwarmManager.ActiveEntities.Add(this);
		}
    }

	public void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
	{

        if (ID == CanDamageID.ID.PLAYER_USER)
        {
            BreakCrate();
        }
	}

    void BreakCrate()
    {
        if (animator != null)
            animator.SetTrigger(Break);

        if (mycollider != null)
            mycollider.enabled = false;

        if (obstacleCollider != null)
            obstacleCollider.enabled = false;

        // Break handlers run before the crate leaves the active entities list.
        if (OnWeaponXCrateBreak != null)
            OnWeaponXCrateBreak(transform.position);
		
		if(gameplayManager.SwarmManager.ActiveEntities.Contains(this))
		{
			gameplayManager.SwarmManager.ActiveEntities.Remove(this);
		}
    }

    public delegate void WeaponXCreateDelegate(Vector3 position);
    public event WeaponXCreateDelegate OnWeaponXCrateBreak;
}
