/// <summary>
/// Hit zone that forwards player hits to FinalBossBrain while CanBeDamaged is true, so all damage
/// lands on the boss's single life value. Init adds it once to the swarm manager's active entities
/// and DeActivate removes it. LifeValue reads the boss's life, so Init must run before either
/// member is used.
/// </summary>
public class FinalBossDamagePoint : Entity, IBossCanBeDamaged, IDamageable
{
    private FinalBossBrain boss;
    private SwarmManager swarmManager;

    public float LifeValue
    {
        get
        {
            return boss.LifeValue;
        }
    }

    public bool CanBeDamaged { get; set; }

    public void Init(FinalBossBrain brain)
    {
        boss = brain;
        swarmManager = brain.gameplayManager.SwarmManager;
        if (!swarmManager.ActiveEntities.Contains(this))
        {
            swarmManager.ActiveEntities.Add(this);
        }
    }

    public void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
    {
        if (ID == CanDamageID.ID.Player && CanBeDamaged)
        {
            boss.OnHit(ID, DamageValue, DamageType, DamageModifier, ModifierTarget);
        }
    }

    public void AllowDamage(bool canBeDamaged)
    {
        CanBeDamaged = canBeDamaged;
    }

    public void DeActivate()
    {
        if (swarmManager.ActiveEntities.Contains(this))
        {
            swarmManager.ActiveEntities.Remove(this);
        }
    }
}
