/*
 * A grab-and-throw attack on the player. Entry goes straight to ToState while
 * PlayerManager.IsTransformationOn is set. Otherwise it walks if the player is beyond
 * TentacleDistance, or slams at once if the player is close and alive. While walking, updates
 * first match the player's y, then close the distance, then slam once in range; after the slam, a
 * timer runs animationFinished seconds before ToState. The ATTACK event deals the damage. Leaving
 * drops the player TentacleDistance away on the facing side, stands them up and raises
 * ChargeAttacks.
 */
using UnityEngine;
using System;
[Serializable]
public class SewerMutantTentacleGrab : State, ICanDamage
{
    SewerMutantBrain sewerMutantBase;
    /// <summary>
    /// Static, so one count is shared by every instance; DoAfter adds one for each exit that had a
    /// player.
    /// </summary>
    public static int ChargeAttacks = 0;
    float timer;
    bool animationStarted;
    Player player;
    public float TentacleDistance = 9;
    /// <summary>
    /// Seconds the slam plays after it starts before the state moves on.
    /// </summary>
    float animationFinished = 1.45f;
    public float speed;
    public float damage = 10;
    public DamageType _damageType;
    public CanDamageID.ID _ownerId;

    public CanDamageID.ID ownerId { get { return _ownerId; } }
    public DamageType DamageType { get { return _damageType; } }
    public float DamageValue { get { return damage; } }

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        sewerMutantBase = enemy as SewerMutantBrain;
        ToState = toState;
    }

    public override void DoBefore()
    {
        timer = 0;
        if (!PlayerManager.IsTransformationOn)
        {
            player = sewerMutantBase.gameplayManager.PlayerManager.Player as Player;
                float distance = AIHelper.GetDistance(sewerMutantBase.transform.position, player.transform.position);
            // If the player is in range but has no life left, neither branch runs and
            // animationStarted keeps its last value.
            if (distance > TentacleDistance)
            {
                animationStarted = false;
                sewerMutantBase.AnimatorBase.PlayAnimation("Walk");
            }
            else if (player.LifeValue > 0)
            {
                player.Slam();
                sewerMutantBase.AnimatorBase.PlayAnimation("Tentacle Slam");
                animationStarted = true;
            }
        }
        else
        {
            ChangeState(ToState);
            return;
        }
    }

    public override void UpdateState(float deltaTime)
    {
        if(!animationStarted&&player!=null)
        {

            float distance = AIHelper.GetDistance(sewerMutantBase.transform.position, player.transform.position);

            // Vertical alignment comes first: the mutant moves along y only, keeping its x, until
            // CheckYAxis passes with 2.5.
            if (!AIHelper.CheckYAxis(sewerMutantBase.transform.position, player.transform.position, 2.5f))
            {
                Vector2 target = new Vector2(sewerMutantBase.transform.position.x, player.transform.position.y);
                AIHelper.MoveTowards(sewerMutantBase.transform, target, deltaTime, speed);
            }
            else if( distance > TentacleDistance)
            {
                AIHelper.MoveTowards(sewerMutantBase.transform, player.transform.position, deltaTime, speed);
                sewerMutantBase.CheckForFlip(player.transform.position.x);
            }
            else if(!PlayerManager.IsTransformationOn)
            {
                player.Slam();
                sewerMutantBase.AnimatorBase.PlayAnimation("Tentacle Slam");
                animationStarted = true;
            }
        }
        else
        {
            timer += deltaTime;
            if (timer > animationFinished)
            {
                ChangeState(ToState);
            }
        }
    }

    public override void DoAfter()
    {
        if(player!= null)
        {
            // A mutant at x 4 facing right with TentacleDistance 9 puts the player at (13, mutant
            // y).
            if (sewerMutantBase.Direction == Vector3.right)
            {
                player.transform.position = new Vector2(sewerMutantBase.transform.position.x + TentacleDistance, sewerMutantBase.transform.position.y);

            }
            else
            {
                player.transform.position = new Vector2(sewerMutantBase.transform.position.x - TentacleDistance, sewerMutantBase.transform.position.y);
            }
            player.PlaceOnscreen();
            player.PlayerAnimator.SetTrigger("Getup");
            animationStarted = false;
            ChargeAttacks++;
        }
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        base.OnAnimationTrigger(aEvent);
        switch (aEvent)
        {
            case AnimationEvents.ATTACK:
                AttackAction();
                break;
        }
    }

    /// <summary>
    /// Attacks the player - handles the melee attack. 
    /// </summary>
    void AttackAction()
    {
        // The grabbed player is inactive (Slam), so OnHit would ignore the hit: the slam hurts him directly.
        if (player != null)
        {
            player.TakeDamage(damage, _damageType);
            AnalyticsHelper.lastHitEnemyName = sewerMutantBase.characterID.ToString();
        }
    }
}
