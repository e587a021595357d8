//Anything that can be hit: players, enemies, bosses, props
public interface IDamageable
{
    void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier = 0f, CharacterID[] ModifierTarget = null);
}
