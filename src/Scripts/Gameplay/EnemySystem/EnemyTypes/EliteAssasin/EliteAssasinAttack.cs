/*
 * Runs an enemy melee attack whose reach, damage and animation depend on a weapon drawn at random
 * from the weapon loader. Init must run first: it picks the weapon, shows its sprite in the left
 * hand and fixes the reach that other states read through AttackDistance. Once the state is
 * entered, it plays the matching attack clip and lands the hit on the ATTACK animation event. It
 * leaves on ATTACK_END or after attackDuration seconds, whichever comes first.
 */
using System;
using UnityEngine;

[Serializable]
public class EliteAssasinAttack : State, ICanDamage
{
    /// <summary>
    /// Fallback exit time in seconds, used when ATTACK_END does not arrive first.
    /// </summary>
    public float attackDuration = 1f;

    public float shortWeaponDistance = 3.5f;
    public float mediumWeaponDistance = 3.5f;
    public float longWeaponDistance = 3.5f;

    public float shortDamage = 10f;
    public float mediumDamage = 10f;
    public float longDamage = 10f;

    public DamageType _damageType;
    public CanDamageID.ID _ownerId;
    public SpriteRenderer leftHandSlot;

    /// <summary>
    /// Counts hits that reached an IDamageable. AttackAction adds one per landed hit, and nothing
    /// in this class resets it.
    /// </summary>
    public int HitCounter
    {
        get { return hitCounter; }
        set { hitCounter = value; }
    }

    /// <summary>
    /// Reach chosen in Init from the weapon type. If the type is none of SHORT, MEDIUM or LONG it
    /// stays 0, so only a distance of exactly 0 passes the check.
    /// </summary>
    private float meleeDistance;
    private int hitCounter;
    private EnemyBase enemyBase;
    private float timer;

    private WeaponItem weaponData;

    public CanDamageID.ID ownerId
    {
        get { return _ownerId; }
    }

    public DamageType DamageType
    {
        get { return _damageType; }
    }

    public float DamageValue    
    {
        get
        {
            return GetDamageValue();
        }
    }

    public float AttackDistance
    {
        get
        {
            return meleeDistance;
        }
    }

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        _ownerId = CanDamageID.ID.Enemy;
        enemyBase = enemy as EnemyBase;
        ToState = toState;

        // The weapon name is drawn once here, so every attack uses it until Init runs again. The
        // data and the sprite both come from that one name.
        WeaponLoader weaponLoader = enemyBase.gameplayManager.GameManager.weaponLoader;
        string randomWeaponName = weaponLoader.EliteAssasinRandomWeapon();
        weaponData = weaponLoader.GetWeaponData(randomWeaponName);
        WeaponItemResources assets = weaponLoader.GetWeaponResources(randomWeaponName);

        leftHandSlot.sprite = assets.weaponSprite;

        // Example with the default fields: a SHORT weapon gives a reach of 3.5 units.
        switch (weaponData.weaponType)
        {
            case WeaponType.SHORT:
                meleeDistance = shortWeaponDistance;
                break;
            case WeaponType.MEDIUM:
                meleeDistance = mediumWeaponDistance;
                break;
            case WeaponType.LONG:
                meleeDistance = longWeaponDistance;
                break;
        }
    }

    public override void DoBefore()
    {
        timer = 0;
        enemyBase.AnimatorBase.PlayAnimation(new string[1] { "Attack" });

        // The size-specific clip is requested after the generic "Attack" clip.
        switch (weaponData.weaponType)
        {
            case WeaponType.SHORT:
                enemyBase.AnimatorBase.PlayAnimation(new string[1] { "Small Attack" });
                break;
            case WeaponType.MEDIUM:
                enemyBase.AnimatorBase.PlayAnimation(new string[1] { "Medium Attack" });
                break;
            case WeaponType.LONG:
                enemyBase.AnimatorBase.PlayAnimation(new string[1] { "Large Attack" });
                break;
        }
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        // The test is strictly greater than, so with attackDuration 1 the state leaves on the
        // first update that brings the total past one second.
        if (timer > attackDuration)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {

    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        switch (aEvent)
        {
            case AnimationEvents.ATTACK:
                AttackAction();
                break;
            case AnimationEvents.ATTACK_END:
                ChangeState(ToState);
                break;
        }
    }

    private void AttackAction()
    {
        //check distance
        //deal damage
        PlayerBase player = enemyBase.gameplayManager.PlayerManager.Player;

        // Three gates, in order: vertical alignment within 2.5 units, the player being on the side
        // the enemy faces, and distance within the weapon's reach. Failing any one of them means
        // no damage.
        if(AIHelper.CheckYAxis(enemyBase.transform.position,player.transform.position,2.5f))
        { 
	        // Only exact Vector3.right or Vector3.left directions pass. A player at the same x as
	        // the enemy fails both tests.
	        if ((enemyBase.Direction == Vector3.right && player.transform.position.x > enemyBase.transform.position.x) ||
	            ((enemyBase.Direction == Vector3.left && player.transform.position.x < enemyBase.transform.position.x)))
	        {
	            float distance = AIHelper.GetDistance(enemyBase.transform.position, player.transform.position);
	            if (distance <= meleeDistance)
	            {
	                IDamageable damageHit = player.GetComponent(typeof(IDamageable)) as IDamageable;
	                if (damageHit != null)
	                {
	                    float damage = GetDamageValue();
	                    damageHit.OnHit(_ownerId, damage, _damageType, 0);
	                    hitCounter++;
	                    // Records this enemy's character ID as the last one that hit the player.
	                    AnalyticsHelper.lastHitEnemyName = enemyBase.characterID.ToString();
	                }
	            }
	        }
        }
    }

    /// <summary>
    /// Maps the weapon type to its damage field, and any other type yields 0. Example: a LONG
    /// weapon returns longDamage, which is 10 by default.
    /// </summary>
    private float GetDamageValue()
    {
        float damage = 0;
        switch (weaponData.weaponType)
        {
            case WeaponType.SHORT:
                damage = shortDamage;
                break;
            case WeaponType.MEDIUM:
                damage = mediumDamage;
                break;
            case WeaponType.LONG:
                damage = longDamage;
                break;
        }
        return damage;
    }
}
