/*
 * One of two hitboxes through which the football boss takes damage. Both points register in
 * SwarmManager.ActiveEntities and write to the boss's single life field, so they share one health
 * pool. Hits land only while CanBeDamaged is true, which the idle state sets on entry and clears
 * on exit. Each hit updates the health bar, runs the boss's phase check and PhaseChange, and at
 * zero or less calls BossDied and Deactivate.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CaptainFootballDamagePoint : Entity, IBossCanBeDamaged
{
    public CaptainFootball captainFootball;

    /// <summary>
    /// Proxies the boss's life, so reads and writes through the interface hit the shared pool.
    /// </summary>
    public float LifeValue
    {
        get
        {
            return captainFootball.life;
        }

        set
        {
            captainFootball.life = value;
        }
    }

    public bool CanBeDamaged
    {
        get;
        set;
    }

    public void Init(CaptainFootball captainFootball)
    {
        this.captainFootball = captainFootball;

        // The Contains check keeps a repeated Init from registering the same point twice.
        if (!this.captainFootball.gameplayManager.SwarmManager.ActiveEntities.Contains(this))
        {
            this.captainFootball.gameplayManager.SwarmManager.ActiveEntities.Add(this);
        }
    }

    #region IDamageable
    public void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier = 0f, CharacterID[] ModifierTarget = null)
    {
        // Non-player sources and hits outside the idle window are ignored.
        if (ID == CanDamageID.ID.PLAYER && CanBeDamaged)
        {
            if (ModifierTarget != null)
            {
                // The bonus applies only when the target list names this boss's characterID, all
                // enemies or bosses; otherwise the plain value is used.
                if (ModifierTarget.Contains(captainFootball.characterID) || ModifierTarget.Contains(CharacterID.ALL_ENEMIES) || ModifierTarget.Contains(CharacterID.BOSSES))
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

    public void RemoveDamagePoints()
    {
        if (captainFootball.gameplayManager.SwarmManager.ActiveEntities.Contains(this))
        {
            captainFootball.gameplayManager.SwarmManager.ActiveEntities.Remove(this);
        }
    }

    #region Private Methods
    private void Damage(float value, DamageType damageType)
    {
        captainFootball.life -= value;
        captainFootball.HealthBar.UpdateHealth(captainFootball.life);
        // The phase check runs after life is reduced, so PhaseChange sees the phase reached by
        // this hit.
        captainFootball.ChangePhaseCheck(captainFootball.life, captainFootball.InitialHealth);
        captainFootball.PhaseChange();

        // Zero counts as dead, so a hit landing exactly on 0 life kills the boss.
        if (captainFootball.life <= 0)
        {
            captainFootball.BossDied(captainFootball);
            captainFootball.Deactivate();
        }
    }
    #endregion
}
