/*
 * One face of a train. While canDamage is set, a player or enemy entering its trigger takes 100
 * damage of the configured type, explosion by default, provided AIHelper.CheckYAxis passes for the
 * two positions with 2.5.
 */
using UnityEngine;

public class TrainCollision : MonoBehaviour, ICanDamage
{
    public CanDamageID.ID _ownerId;
    public DamageType _damageType = DamageType.EXPLOSION;

    public bool canDamage;

    private float damage = 100f;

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

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Damage is checked only on entry, so each crossing hits a target at most once.
        if (canDamage)
        {
            if (other.tag == "Enemy" || other.tag == "Player")
            {
                if (AIHelper.CheckYAxis(transform.position, other.transform.position, 2.5f))
                {
                    IDamageable targetHit = other.GetComponent(typeof(IDamageable)) as IDamageable;
                    if (targetHit != null)
                    {
                        if (targetHit != null)
                        {
                            targetHit.OnHit(this._ownerId, damage, this._damageType, 0, null);
                        }
                    }
                }
            }
        }
    }
}
