/*
 * Acts as a short-lived damage zone that hurts the player at most once per opening. It starts
 * closed. EnableCollider opens it, and Update shuts it again once it has been open for more than
 * 0.1 seconds. A player entering it while vertically aligned with the owning enemy within 2.5
 * units takes the damage, and the zone closes at once. Init must supply the owning brain before
 * any trigger.
 */
using UnityEngine;

public class MasterChefShootCollider : MonoBehaviour, ICanDamage
{
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    public float damage = 5f;

    private float timer;
    /// <summary>
    /// Window in seconds that the collider stays open.
    /// </summary>
    private float rate = 0.1f;

    BoxCollider2D boxCollider;
    MasterChefBrain masterChef;

    public DamageType DamageType
    {
        get { return _damageType; }
    }

    public CanDamageID.ID ownerId
    {
        get { return _ownerId; }
    }

    public float DamageValue
    {
        get
        {
            return damage;
        }
    }

    private void Awake()
    {
        boxCollider = GetComponent<BoxCollider2D>();
    }

    void Start()
    {
        boxCollider.enabled = false;
    }

    void Update()
    {
        if (boxCollider.enabled)
        {
            // Counted only while the collider is open.
            timer += Time.deltaTime;
            if (timer > rate)
            {
                boxCollider.enabled = false;
                timer = 0f;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // Checks alignment from the owning enemy's position, not from this object's.
            if(AIHelper.CheckYAxis(masterChef.transform.position,masterChef.gameplayManager.PlayerManager.Player.transform.position,2.5f))
            { 
	            IDamageable damageHit = other.GetComponent(typeof(IDamageable)) as IDamageable;
	            if (damageHit != null)
	            {
	                damageHit.OnHit(_ownerId, damage, _damageType, 0);
	                // Closing on the first hit keeps one opening from damaging twice.
	                boxCollider.enabled = false;
	            }
            }
        }
    }

    public void Init(MasterChefBrain brain)
    {
        masterChef = brain;
    }

    public void EnableCollider()
    {
        boxCollider.enabled = true;
    }

    void DisableCollider()
    {
        boxCollider.enabled = false;
    }
}
