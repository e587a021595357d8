//Bosses (and their weak points) that only take damage at some moments
public interface IBossCanBeDamaged
{
    bool CanBeDamaged { get; }
    float LifeValue { get; }
}
