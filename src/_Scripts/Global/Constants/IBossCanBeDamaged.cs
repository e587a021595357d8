//Bosses (and their weak points) that only take damage at some moments
public interface IBossCanBeDamaged : IDamageable
{
    bool CanBeDamaged { get; }
    float LifeValue { get; }
}
