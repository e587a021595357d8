/*
 * Electrified floor area. While its trigger collider is enabled, it hurts each enemy once as it
 * enters and hurts the player repeatedly while the player stands in it. ActivateTrap, called by a
 * switch, toggles the collider and the visual effect together, and IsTrapActive reads the
 * collider's state.
 */
using UnityEngine;

public class ElectricPuddle : MonoBehaviour, ICanDamage
{
    public CanDamageID.ID _ownerId;
    public DamageType _damageType = DamageType.ELECTRICITY;

    public float damageToPlayer = 2f;
    public float damageToEnemies = 2f;
    public float playerDamageRate = 1f;
    public GameObject effect;

    private float timer;
    private Collider2D trapCollider;

    public bool IsTrapActive
    {
        get { return trapCollider.enabled; }
    }

    public DamageType DamageType
    {
        get { return _damageType; }
    }

    public float DamageValue
    {
        // Reports the player damage, not the enemy damage.
        get { return damageToPlayer; }
    }

    public CanDamageID.ID ownerId
    {
        get { return _ownerId; }
    }

    private void Awake()
    {
        // Expects a Collider2D on the same object, whose enabled flag is the trap's on/off state.
        trapCollider = GetComponent<Collider2D>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            ApplyElectricity(other);
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (!GamePlayManager.GameIsPaused && other.tag == "Player")
        {
            // Time adds up only while the player is inside and the game is not paused. For
            // example, with a rate of 1 at 60 fps, a hit lands on about the 61st frame and then
            // the count restarts.
            timer += Time.deltaTime;
            if (timer > playerDamageRate)
            {
                ApplyElectricity(other);
                timer = 0f;
            }
        }
    }

    public void ActivateTrap(bool state)
    {
        trapCollider.enabled = state;
        effect.SetActive(state);
    }

    private void ApplyElectricity(Collider2D other)
    {
        IDamageable targetHit = other.GetComponent(typeof(IDamageable)) as IDamageable;
        if (targetHit != null)
        {
            if (targetHit != null)
            {
                if (other.tag == "Player")
                {
                    targetHit.OnHit(this._ownerId, damageToPlayer, this._damageType, 0, null);
                }
                else
                {
                    targetHit.OnHit(this._ownerId, damageToEnemies, this._damageType, 0, null);
                }
            }
        }
    }
}
