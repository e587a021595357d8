/*
 * A damaging trigger box that belongs to a droid. Init grabs the BoxCollider2D and disables it,
 * and Activate and Deactivate switch it on and off. While the player stays inside and the game
 * isn't paused, it hits the player once every delay seconds. A hit lands only when
 * AIHelper.CheckYAxis passes for the droid and player positions with 2.5.
 */
using UnityEngine;

public class SecurityDroidCollider : MonoBehaviour, ICanDamage
{

    public float _damageValue = 5f;
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    float startTime = 0;
    public float delay = 3;
    public DamageType DamageType { get { return _damageType; } }
    public CanDamageID.ID ownerId { get { return _ownerId; } }
    public float DamageValue { get { return _damageValue; } }

    BoxCollider2D blockCollider;
    EnemyBase enemy;

    public void Init(EnemyBase enemy)
    {
       this.enemy = enemy;
        blockCollider = this.GetComponent<BoxCollider2D>();
        blockCollider.enabled = false;
    }

    public void Activate()
    {
        blockCollider.enabled = true;  
    }

    public void Deactivate()
    {
        blockCollider.enabled = false;
        startTime = 0;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // Entering restarts the delay count: with entry at 10 s and delay 3, the first hit
            // comes at 13 s or later.
            startTime = Time.time;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (!GamePlayManager.GameIsPaused&&other.tag == "Player"&& Time.time-startTime>=delay)
        {
            if (AIHelper.CheckYAxis(enemy.transform.position, other.transform.position, 2.5f))
            {
                IDamageable damageable = other.GetComponent(typeof(IDamageable)) as IDamageable;
                if (damageable != null)
                {
                    damageable.OnHit(_ownerId, _damageValue, _damageType);
                    // Restarting the count after each hit spaces repeat hits at least delay
                    // seconds apart.
                    startTime = Time.time;
                }
            }
        }
    }
}
