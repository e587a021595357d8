using UnityEngine;
using System;

[Serializable]
public class EnemyElectrifiedState : State, ICanDamage 
{
    public GameObject electrified;
    public float damageRate = 0.25f;
    public float lightningDuration = 3.0f;
    public float damage = 1.0f;

    public CanDamageID.ID _ownerId = CanDamageID.ID.Enemy;
    public DamageType _damageType = DamageType.ELECTRICITY;


    private EnemyBase enemy;
    private bool startElectrocution = false;

    private float timer = 0;
    private float damageTimer = 0;
    private float chainTimer = 0;
    private float chainRateCheck = 1.0f; // every second it will check if there is any enemy to chain
    private float lightningRange = 4.0f; // if any enemy is in this area, the damage will be applied to him too

    #region ICanDamage implementation

    public DamageType DamageType
    {
        get { return _damageType; }
    }

    public float DamageValue
    {
        get { return damage; }
    }

    public CanDamageID.ID ownerId
    {
        get { return _ownerId; }
    }

    #endregion

    public void Init(StateMachine fsm, Entity Enemy, string toState)
    {
        base.Init(fsm);
            enemy = Enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        enemy.AnimatorBase.PlayAnimation("Electrified");
        
        // timer restarts only when the flag is clear, and DoAfter clears it.
        if (!startElectrocution)
        {
            electrified.SetActive(true);
            startElectrocution = true;
            timer = 0;
        }

        //miss check
        MissionLoader ml = enemy.gameplayManager.GameManager.missionsLoader;
        // These missions are checked on every entry into this state.
        ml.CheckIfMissionIsCompleted("B28");
        ml.CheckIfMissionIsCompleted("C29");
        ml.CheckIfMissionIsCompleted("D27");
    }

    public override void UpdateState(float deltaTime)
    {
        if (startElectrocution)
        {
            timer += deltaTime;

            // A tick fires only once damageTimer exceeds 0.25 and then restarts from zero. With
            // the 3 s default this gives about 11 ticks of damage.
            if (timer > lightningDuration)
            {
                ChangeState(ToState);
            }
            else
            {
                damageTimer += deltaTime;

                //Apply DamageValue
                if (damageTimer > damageRate)
                {
                    //use this instead of apply electricity damage
                    enemy.life -= damage;
                    // life is lowered directly, so the health bar is refreshed by hand. TakeDamage
                    // runs only once life is at or below zero, to go through the normal death
                    // path.
                    enemy.enemyUI.healthBar.UpdateHealth(enemy.life);
                    damageTimer = 0;

                    //if he's dead, kill him
                    if (enemy.life <= 0)
                        enemy.TakeDamage(1.0f, DamageType.NORMAL);
                }

                chainTimer += deltaTime;
                //Looking for enemies in range
                if (chainTimer > chainRateCheck)
                {
                    // Chained hits go through OnHit with this state's owner id and damage type, so
                    // they are handled like any other hit.
                    LoopThroughtTheEnemies();
                    chainTimer = 0;
                }
            }
        }
    }

    public override void DoAfter()
    {
        electrified.SetActive(false);
        startElectrocution = false;
        // timer is left alone here because DoBefore resets it when startElectrocution is clear.
        damageTimer = 0;
        chainTimer = 0;
        electrified.SetActive(false);
    }

    void LoopThroughtTheEnemies()
    {
        //looking for active enemies
        for (int i = 0; i < enemy.gameplayManager.SwarmManager.ActiveEntities.Count; i++)
        {
            // Entries that are not EnemyBase become null, and they are skipped along with this
            // enemy itself.
            EnemyBase enemyToCheck = enemy.gameplayManager.SwarmManager.ActiveEntities[i] as EnemyBase;

            if (enemyToCheck != null && enemyToCheck != enemy)
            {
                //if found an enemy check the distance to him 
                var dist = AIHelper.GetDistance(enemy.transform.position, enemyToCheck.transform.position);

                //if the enemy is below the lighting range take damage
                if (dist < lightningRange)
                {
                    //apply elec damage
                    IDamageable dmg = enemyToCheck.GetComponent(typeof(IDamageable)) as IDamageable;

                    if (dmg != null)
                    {
                        dmg.OnHit(_ownerId, damage, _damageType, 0.0f, null);
                    }

                }
            }
        }
    }
}
