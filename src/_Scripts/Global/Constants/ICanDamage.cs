//Anything that deals damage
public interface ICanDamage
{
    CanDamageID.ID ownerId { get; }
    float DamageValue { get; }
    DamageType DamageType { get; }
}
