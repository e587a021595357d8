/*
 * Trigger hitbox for the football boss's contact attack: while its object is active it damages the
 * player once, then switches its own collider off until the object is re-enabled.
 */
using UnityEngine;

public class CaptainFootBallDamageCollider : MonoBehaviour, ICanDamage
{
    #region ICanDamage
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    public float _damageValue = 5;

    public DamageType DamageType
    {
        get
        {
            return _damageType;
        }
    }

    public CanDamageID.ID ownerId
    {
        get
        {
            return _ownerId;
        }
    }

    public float DamageValue
    {
        get
        {
            return _damageValue;
        }
    }
    #endregion
    private Collider2D myCollider;

    private void Awake()
    {
        myCollider = GetComponent<Collider2D>();
    }

    private void OnEnable()
    {
        // Re-enabling the object re-arms the collider that a previous hit turned off.
        myCollider.enabled = true;
    }

    private void OnDisable()
    {
        myCollider.enabled = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // Only counts as a hit when the player also passes AIHelper.CheckYAxis with 2.5
            // against this hitbox.
            if (AIHelper.CheckYAxis(other.transform.position, transform.position, 2.5f))
            {
                IDamageable damageable = other.GetComponent(typeof(IDamageable)) as IDamageable;
                if (damageable != null)
                {
                    damageable.OnHit(_ownerId, _damageValue, _damageType);
                    // Turning the collider off limits each activation of the hitbox object to a
                    // single hit.
                    myCollider.enabled = false;
                }
            }
        }
    }
}
