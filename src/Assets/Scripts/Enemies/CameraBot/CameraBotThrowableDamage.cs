/*
 * Damage proxy that forwards hits on this object to a CameraBotBrain and reports the brain's life
 * as its own; Init must set the brain before either is used.
 */
using UnityEngine;

public class CameraBotThrowableDamage : MonoBehaviour, IDamageable
{
    public float LifeValue { get { return brain.life; } }
    public bool CanBeDamaged { get; set; }

    private CameraBotBrain brain;

    public void Init(CameraBotBrain brain)
    {
        this.brain = brain;
    }

    public virtual void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
    {
        // The gate uses the brain's CanBeDamaged, not this component's own property.
        if (brain.CanBeDamaged)
        {
            brain.OnHit(ID, DamageValue, DamageType, DamageModifier, ModifierTarget);
        }
    }
}
