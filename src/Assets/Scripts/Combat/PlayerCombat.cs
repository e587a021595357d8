/*
 * Runs the player's melee and charge attacks. Both scan the swarm manager's active entities and
 * hit each qualifying target through its IDamageable. Melee damage is scaled by the combo
 * multiplier and the damage increase, and heals the player by a lifesteal share. Init stores the
 * Combo and subscribes to its success and failure events; attacks, Update and pause handling need
 * Init to have run first. Those events drive the combo UI and beast bar, and a running damage
 * total that goes into the score when a combo fails.
 */
using UnityEngine;

public class PlayerCombat : MonoBehaviour, ICanDamage, EventListener
{
    const string play = "Play";

    #region EditorVariables
    public Player player;

    // HOW TO USE THIS COMBATprefab:
    // It will search for nearby entities with an idamagable interface
    // We need to implement an IDamageable interface on all entities that are allowed
    // to receive damage.
    public CanDamageID.ID _ownerId;
    /// <summary>
    /// Tag sent with every hit; Player.OnHit only accepts Enemy, Trap and Boss, so hits from this
    /// owner never hurt the player.
    /// </summary>
    public DamageType _damageType;

    /// <summary>
    /// Hit-spark animators chosen by ShowHitSpark from the weapon type; each is fired through the
    /// "Play" trigger.
    /// </summary>
    public Animator slashHitImpact;
    public Animator mediumHitImpact;
    public Animator longHitIMpact;
    public Animator punchHitIMpact;

    private Combo combo;

    public float damage = 10f;
    public float chargeDamage = 30f;
    public float chargeDistance = 10f;

    /// <summary>
    /// Percent bonus, set from outside, that AIHelper.IncreaseDamage applies to melee damage after
    /// the combo multiplier.
    /// </summary>
    private float damageIncrease;
    /// <summary>
    /// Percent of dealt melee damage returned to the player as health; for example, 25 heals 5 on a
    /// 20-damage hit.
    /// </summary>
    private float lifeSteal;
    /// <summary>
    /// Added to DamageValue when the beast bar grows on a combo success; it starts at 1.
    /// </summary>
    private float beastBarModifier = 1;
    /// <summary>
    /// Sum of base DamageValue over the current combo's successes; it is read into the score and
    /// cleared when the combo fails.
    /// </summary>
    private float damageCounter;

    SnapEntity snap = new SnapEntity();
    #endregion

    #region Properties
    public Combo Combo
    {
        get
        {
            return combo;
        }
    }

    #region Impliment ICanDamage
    public CanDamageID.ID ownerId
    {
        get
        {
            return _ownerId;
        }
    }

    public DamageType DamageType
    {
        get
        {
            return _damageType;
        }

        set
        {
            _damageType = value;
        }
    }

    public float DamageValue
    {
        get
        {
			// With no weapon the serialized damage (10 by default) is used; otherwise the weapon's
			// own damage replaces it entirely.
			if (player.weaponManager.CurrentWeapon == null)
			{
            	return damage;
			}
			else
			{
				return player.weaponManager.CurrentWeapon.damage;
			}
        }
    }

    public float DamageModifier
    {
        get
        {
            // No weapon means no modifier; 0 is passed to OnHit in that case.
            if (player.weaponManager.CurrentWeapon == null)
            {
                return 0;
            }
            else
            {
                return player.weaponManager.CurrentWeapon.damageModifier;
            }
        }
    }

	public CharacterID[] ModifierTargets
	{
		get
		{
			if (player.weaponManager.CurrentWeapon == null)
			{
				// An empty array rather than null when unarmed, so receivers get a non-null target
				// list from melee hits.
				return new CharacterID[0];
			}
			else
			{
				return player.weaponManager.CurrentWeapon.characterIDS.ToArray();
			}
		}
	}

    #endregion
    #endregion

    #region Unity Standard Methods
    void OnEnable()
    {
        // Combo is null until Init, so this only resubscribes after a disable/enable cycle,
        // pairing with the unsubscription in OnDisable.
        if (combo != null)
        {
            combo.ComboSuccess += ComboWasSuccessFull;
            combo.ComboFailed += ComboHasFailed;
        }
    }

    void Update()
    {
        if (GamePlayManager.GameIsPaused == false)
        {
            if (combo != null)
            {
                // Polled every unpaused frame so Combo can decide whether the chain has timed out
                // and raise ComboFailed.
                Combo.ComboFailCheck();
            }
        }
    }

    void OnDisable()
    {
        if (combo != null)
        {
            combo.ComboSuccess -= ComboWasSuccessFull;
            combo.ComboFailed -= ComboHasFailed;
        }
    }
    #endregion

    #region Custom Methods
    /// <summary>
    /// Must be called before any attack, because MeleeAttack, ChargeAttack and Update dereference
    /// combo. It also registers for pause events so the combo can be frozen.
    /// </summary>
    public void Init(Combo combo)
    {
        this.combo = combo;
        
        combo.ComboSuccess += ComboWasSuccessFull;
        combo.ComboFailed += ComboHasFailed;

        Eve.Listen<E_GameIsPaused>(GameIsPaused, this);
    }

    /// <summary>
    /// Hits every active entity in front of the player, within the vertical band and inside
    /// AttackDistance. One swing can therefore damage several targets, and each hit costs weapon
    /// durability separately when decreaseDurability is true.
    /// </summary>
    public void MeleeAttack(DamageType damageType, bool decreaseDurability = true)
    {
        // Mission kill counters are zeroed per swing so that the check after the loop only
        // reflects this attack.
        player.gameplayManager.GameManager.missionManager.killedEnemyCounter = 0;
        player.gameplayManager.GameManager.missionManager.killEnemiesWithWeapon = 0;

        if (player.gameplayManager.SwarmManager != null)
        {
            for (int i = 0; i < player.gameplayManager.SwarmManager.ActiveEntities.Count; i++)
            {
                Entity target = player.gameplayManager.SwarmManager.ActiveEntities[i];

                if (target != null)
                {
                    // A target must lie strictly ahead on x in the facing direction. If Direction
                    // is neither right nor left, every target is skipped.
                    if (!(player.Direction == Vector3.right && target.transform.position.x > player.transform.position.x
                        || player.Direction == Vector3.left && target.transform.position.x < player.transform.position.x))
                    {
                        continue;
                    }

                    // Targets outside the 2.5 tolerance used by AIHelper.CheckYAxis are ignored,
                    // keeping hits within the player's lane.
                    if (!AIHelper.CheckYAxis(player.transform.position, target.transform.position, 2.5f))
                    {
                        continue;
                    }


                    float distance = AIHelper.GetDistance(player.transform.position, target.transform.position);

                    if (distance <= player.AttackDistance)
                    {
                        IDamageable dmg = target.GetComponent(typeof(IDamageable)) as IDamageable;



                        // The snaps happen before the IDamageable check, so the player is pulled
                        // toward any in-range entity, even one that cannot take damage.
                        SnapPlayerOnYAxisTowards(target);

                        if(target.tag == "Enemy" || target.tag == "Boss")
                        {
                            snap.Snap(player.transform, player.Direction, SnapEntity.SnapAxis.X);
                        }

                        if (dmg != null)
                        {
                            // Only entities with IEnemyState that are not blocking, or bosses that
                            // report CanBeDamaged, raise the combo. Damage is still dealt to
                            // blocking enemies and to other damageable targets.
                            IEnemyState enemyState = target.GetComponent(typeof(IEnemyState)) as IEnemyState;

                            if(enemyState != null)
                            {
                                if ((enemyState.CurrentState as EnemyBlockState) == null)
                                {
                                    combo.ComboIncrease();
                                }
                            }
                            else
                            {

                                if (target.tag == "Boss")
                                {
                                    IBossCanBeDamaged iBossDamage = target.GetComponent(typeof(IBossCanBeDamaged)) as IBossCanBeDamaged;

                                    if (iBossDamage != null)
                                    {
                                        if (iBossDamage.CanBeDamaged == true)
                                        {
                                            combo.ComboIncrease();
                                        }
                                    }
                                }
                            }

                            // ComboIncrease has already run for this hit, so whatever multiplier
                            // Combo applies reflects the updated chain. Example: a base of 10 that
                            // becomes 20, with lifeSteal 25, heals 5 through HealthPickedUP, which
                            // caps health at initialHealth.
                            float normalDamageValue = combo.ApplyDamageMultiplier(DamageValue);
                            float newDamageValue = AIHelper.IncreaseDamage(normalDamageValue, damageIncrease);
                            float newLifeStealValue = newDamageValue * (lifeSteal / 100);

                            player.HealthPickedUP(newLifeStealValue);
                            HitLanded(decreaseDurability);
                            dmg.OnHit(_ownerId, newDamageValue, damageType, DamageModifier, ModifierTargets);
                        }
                    }
                }
            }
        }

		// If the mission counter is nonzero after the swing, the mission manager is asked to
		// evaluate simultaneous kills.
		if (player.gameplayManager.GameManager.missionManager.killedEnemyCounter != 0)
		{
			player.gameplayManager.GameManager.missionManager.SameTimeKilledEnemiesCheck();
		}
    }

    /// <summary>
    /// Unlike the melee attack, this has no facing or vertical test. Every active entity within
    /// chargeDistance (10 by default) in any direction takes the fixed chargeDamage, with no combo
    /// multiplier, damage increase, lifesteal or durability cost.
    /// </summary>
    public void ChargeAttack()
    {
        player.gameplayManager.GameManager.missionManager.chargeAttackKilledEnemyCounter = 0;
        player.gameplayManager.GameManager.missionManager.killedChickenCounter = 0;

        if (player.gameplayManager.SwarmManager != null && player.gameplayManager.SwarmManager.ActiveEntities != null && player.gameplayManager.SwarmManager.ActiveEntities.Count > 0)
        {
            for (int i = 0; i < player.gameplayManager.SwarmManager.ActiveEntities.Count; i++)
            {
                Entity target = player.gameplayManager.SwarmManager.ActiveEntities[i];

                if (target != null)
                {
                    float distance = AIHelper.GetDistance(player.transform.position, target.transform.position);

                    if (distance <= chargeDistance)
                    {
                        IDamageable dmg = target.GetComponent(typeof(IDamageable)) as IDamageable;
                        if (dmg != null)
                        {
                            dmg.OnHit(_ownerId, chargeDamage, DamageType.CHARGE_ATTACK, 0, null);
                            // The combo grows for every damageable target hit, including blocking
                            // enemies.
                            combo.ComboIncrease();
                        }
                    }
                }
            }
        }

		if (player.gameplayManager.GameManager.missionManager.killedChickenCounter != 0 || player.gameplayManager.GameManager.missionManager.chargeAttackKilledEnemyCounter != 0)
		{
			player.gameplayManager.GameManager.missionManager.SameTimeKilledEnemiesCheck();
		}
    }

    public void HitLanded(bool decreaseDurability)
    {	
        // Without a weapon, or when durability is not to be spent, only the plain punch spark
        // plays, even while a weapon is held.
        if (player.weaponManager.CurrentWeapon != null && decreaseDurability)
        {
            AnalyticsHelper.LogWeaponHit(player.weaponManager.CurrentWeapon.weaponName);
            ShowHitSpark(player.weaponManager.CurrentWeapon.weaponType);
            string weaponName = player.weaponManager.CurrentWeapon.weaponName;
            // Pre-decrement, so the value broadcast in E_WeaponDurabilityChanged is the durability
            // after this hit.
            int currentWeaponDurability = --player.weaponManager.CurrentWeapon.CurrentWeaponDurability;
            Eve.TriggerEvent(new E_WeaponDurabilityChanged(weaponName, currentWeaponDurability, false));

            if (player.weaponManager.CurrentWeapon != null)
            {
                // When the weapon's durability field is at or below zero, a mission check runs and
                // the weapon is unequipped.
                if (player.weaponManager.CurrentWeapon.durability <= 0)
                {
                    player.gameplayManager.GameManager.missionsLoader.CheckIfMissionIsCompleted("A15");
                    player.weaponManager.UnuseWeapon(false);
                }
            }
        }
        else
        {
            ShowHitSpark(WeaponType.NONE);
        }
    }

    public void SetDamageIncrease(float DamageIncrease)
    {
        damageIncrease = DamageIncrease;
    }

    public void SetLifestealPercentage(float LifeSteal)
    {
        lifeSteal = LifeSteal;
    }

    public void SetBeastBarModifier(float modifier)
    {
        beastBarModifier = modifier;
    }

    //weapon hit sparks
    private void ShowHitSpark(WeaponType weaponType)
    {
        // FIST reuses the medium impact. THROWABLE and any other value match no case and show
        // nothing.
        switch (weaponType)
        {
            case WeaponType.FIST:
                mediumHitImpact.SetTrigger(play);
                break;

            case WeaponType.SHORT:
                slashHitImpact.SetTrigger(play);
                break;

            case WeaponType.MEDIUM:
                mediumHitImpact.SetTrigger(play);
                break;

            case WeaponType.LONG:
                longHitIMpact.SetTrigger(play);
                break;

            case WeaponType.NONE:
                punchHitIMpact.SetTrigger(play);
                break;
        }
    }

    private void SnapPlayerOnYAxisTowards(Entity entity)
    {
        // A vertical offset under 0.1 is treated as aligned; otherwise the player snaps 0.6 up or
        // down toward the target.
        if (Mathf.Abs(entity.transform.position.y - player.transform.position.y) >= 0.1f)
        {
            if (entity.transform.position.y > player.transform.position.y)
            {
                snap.Snap(player.transform, Vector3.up, 0.6f, SnapEntity.SnapAxis.Y);
            }
            else
            {
                snap.Snap(player.transform, Vector3.down, 0.6f, SnapEntity.SnapAxis.Y);
            }
        }
    }

    private void ComboWasSuccessFull()
    {
        player.gameplayManager.GameManager.missionManager.ComboCountReach(combo.ComboCount);

        // The UI phase depends on the count: 1 is START, multiples of 3 (3, 6, 9…) are CRITICAL,
        // and others such as 2, 4 and 5 are COMBO.
        if (combo.ComboCount == 1)
        {
            player.gameplayManager.UIManager.gameplayPanel.combo.ComboHit(Combo.ComboPhase.START, combo.ComboCount);
        }
        else if (combo.ComboCount % 3 == 0)
        {
            player.gameplayManager.UIManager.gameplayPanel.combo.ComboHit(Combo.ComboPhase.CRITICAL, combo.ComboCount);
        }
        else
        {
            player.gameplayManager.UIManager.gameplayPanel.combo.ComboHit(Combo.ComboPhase.COMBO, combo.ComboCount);
        }


        // The beast bar grows by base damage plus the modifier, for example 10 + 1 = 11 unarmed.
        // damageCounter adds only the base DamageValue, not the multiplied damage actually dealt.
        player.gameplayManager.UIManager.gameplayPanel.healthAndBeast.UpdateBeastBar(DamageValue + beastBarModifier);
        damageCounter += DamageValue;
    }

    private void ComboHasFailed()
    {
        // The score is awarded from the final count and the accumulated damage before both are
        // reset for the next chain.
        player.gameplayManager.UIManager.gameplayPanel.score.IncreaseScore(combo.ComboCount, damageCounter);
        player.gameplayManager.UIManager.gameplayPanel.combo.ComboHit(Combo.ComboPhase.FAIL, combo.ComboCount);
        player.gameplayManager.UIManager.gameplayPanel.healthAndBeast.UpdateBeastBar(0);

        damageCounter = 0;
    }

    private void GameIsPaused(BaseEvent bEvent)
    {
        // Assumes only E_GameIsPaused events are routed here, as registered in Init.
        var e = bEvent as E_GameIsPaused;
        combo.Pause(e.PauseGame);
    }

    /// <summary>
    /// Editor-only debug lines from the player to each active entity. player must be assigned, or
    /// this throws in the scene view.
    /// </summary>
    void OnDrawGizmos()
    {
        if (player.gameplayManager != null && player.gameplayManager.SwarmManager != null
            && player.gameplayManager.SwarmManager.ActiveEntities != null)
        {
            for (int i = 0; i < player.gameplayManager.SwarmManager.ActiveEntities.Count; i++)
            {
                if (player.gameplayManager.SwarmManager.ActiveEntities[i] != null)
                {
                    Gizmos.color = Color.yellow;
                    Gizmos.DrawLine(this.transform.position, player.gameplayManager.SwarmManager.ActiveEntities[i].transform.position);
                }
            }
        }
    }
    #endregion
}
