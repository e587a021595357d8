/*
 * Anime boss that takes hits on its own body. Init builds the health bar and an eight-state
 * machine starting at the go-to-attack state, registers the boss in SwarmManager.ActiveEntities,
 * and keeps the animator off until ActivateSailorMoon calls GameStarted. OnHit turns player hits
 * into Damage, which lowers life, updates the bar, runs the phase check and informs the decision
 * state. At zero life, Damage hides the bar, parks the machine in idle and reports the death.
 * Between those points the states cycle through walking in, attacking and a special move chosen by
 * the decision state.
 */
using DG.Tweening;
using System;
using System.Linq;
using UnityEngine;

public class CaptainSailorMoon : BossBase, IBossCanBeDamaged
{
    public float life;

    public CaptainAnimeGoToAttack GoToAttackState;
    public CaptainAnimeAttack AttackState;
    public CaptainAnimeDecisionState DecisionState;
    public CaptainAnimeSummonTentacle SummonState;
    public CaptainAnimeDash DashState;
    public CaptainCosplayDead deadState;
    public CaptainAnimeBlowBubble BlowBubbleState;
    public CaptainAnimeIdle idleState;

    /// <summary>
    /// Life at Init, used as the base for ChangePhaseCheck.
    /// </summary>
    float initialHealth;

    #region IBossCanBeDamaged
    public float LifeValue
    {
        get
        {
            return life;
        }

        set
        {
            life = value;
        }
    }

    public bool CanBeDamaged
    {
        get;
        set;
    }
    #endregion

    #region BossBase Functions
    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);
        SpawnHealthBar();
        // Captured before any hit, so phase thresholds use the starting health.
        initialHealth = life;
        CreateStateMachine();

        BossName = "Capt.Anime";
        bosshealthBar.SetBossName(BossName, life);

        // The Contains check prevents a double registration if Init runs again.
        if (!gameplayManager.SwarmManager.ActiveEntities.Contains(this))
        {
            gameplayManager.SwarmManager.ActiveEntities.Add(this);
        }
        CanBeDamaged = true;
        animator.Animator.enabled = false;
    }

    #endregion
    #region IDamageable
    public void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier = 0f, CharacterID[] ModifierTarget = null)
    {
        // Only the damage source ID filters hits; the bonus applies when ModifierTarget names this
        // boss, all enemies or bosses.
        if (ID == CanDamageID.ID.PLAYER)
        {
            if (ModifierTarget != null)
            {
                if (ModifierTarget.Contains(characterID) || ModifierTarget.Contains(CharacterID.ALL_ENEMIES) || ModifierTarget.Contains(CharacterID.BOSSES))
                {
                    float newValue = AIHelper.IncreaseDamage(DamageValue, DamageModifier);
                    Damage(newValue, DamageType);
                }
                else
                {
                    Damage(DamageValue, DamageType);
                }
            }
            else
            {
                Damage(DamageValue, DamageType);
            }
        }
    }
    #endregion

    public void ActivateSailorMoon()
    {
        GameStarted();
    }

    #region StateMachine States

    protected override void GameStarted()
    {
        // Unpauses and enables the animator that Init switched off.
        isActive = true;
        animator.PauseAnimation(false);
        animator.Animator.enabled = true;
    }

    protected override void PreComplete()
    {
        AnimatorBase.PlayAnimation(CaptainAnimeAnimator.Dead);
        stateMachine.SetState<CaptainCosplayDead>();
    }

    protected override void GameCompleted()
    {
        isActive = false;
    }

    protected override void GameLost()
    {
        isActive = false;
        animator.PauseAnimation(true);
    }

    private void Damage(float value, DamageType damageType)
    {
        life -= value;
        bosshealthBar.UpdateHealth(life);
        ChangePhaseCheck(life, initialHealth);
        // The decision state is told after every hit, using the phase just computed.
        DecisionState.PhaseChange();

        // At 0 or below, the machine is set to idle before BossDied is reported.
        if (life <= 0)
        {
            bosshealthBar.Activate(false);
            stateMachine.SetState<CaptainAnimeIdle>();
            BossDied(this);
        }
    }
    #endregion

    /// <summary>
    /// Follow-up states are passed as typeof(T).Name so the strings stay tied to the class names.
    /// GoToAttack leads to Attack, and Attack goes back to GoToAttack or on to Decision. Decision
    /// leads to BlowBubble or SummonTentacle, BlowBubble to Dash and Dash to Attack. SummonTentacle
    /// returns to GoToAttack, and the dead and idle states point at each other.
    /// </summary>
    private void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        GoToAttackState.Init(stateMachine, this, typeof(CaptainAnimeAttack).Name);
        AttackState.Init(stateMachine, this, typeof(CaptainAnimeGoToAttack).Name, typeof(CaptainAnimeDecisionState).Name);
        DecisionState.Init(stateMachine, this, typeof(CaptainAnimeBlowBubble).Name, typeof(CaptainAnimeSummonTentacle).Name);
        BlowBubbleState.Init(stateMachine, this, typeof(CaptainAnimeDash).Name);
        SummonState.Init(stateMachine, this, typeof(CaptainAnimeGoToAttack).Name);
        deadState.Init(stateMachine, this, typeof(CaptainAnimeIdle).Name);
        DashState.Init(stateMachine, this, typeof(CaptainAnimeAttack).Name);
        idleState.Init(stateMachine, this, typeof(CaptainCosplayDead).Name);

        stateMachine.AddState<CaptainCosplayDead>(deadState);
        stateMachine.AddState<CaptainAnimeIdle>(idleState);
        stateMachine.AddState<CaptainAnimeGoToAttack>(GoToAttackState);
        stateMachine.AddState<CaptainAnimeAttack>(AttackState);
        stateMachine.AddState<CaptainAnimeBlowBubble>(BlowBubbleState);
        stateMachine.AddState<CaptainAnimeDecisionState>(DecisionState);
        stateMachine.AddState<CaptainAnimeSummonTentacle>(SummonState);
        stateMachine.AddState<CaptainAnimeDash>(DashState);

        // The fight opens by walking toward the player.
        stateMachine.SetState<CaptainAnimeGoToAttack>();
    }
}
