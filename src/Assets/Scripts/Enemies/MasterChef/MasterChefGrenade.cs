/*
 * A grenade that, once thrown, travels from the thrower toward where the player stood at throw
 * time and stops within 0.1 units of it. Explode damages only player-tagged colliders inside
 * radius. DisableMovement stops the travel and DisableGameObject hides the grenade.
 * MasterChefGrenadePool creates these and calls Init and Throw.
 */
using UnityEngine;

public class MasterChefGrenade : MonoBehaviour, ICanDamage
{
    public Transform counter;

    public float damage = 10;
    public float radius = 1;
    public float speed = 20;
    public DamageType _damageType;
    public CanDamageID.ID _ownerId;

    private Vector3 dir = Vector3.right;
    private bool isActive;

    private GamePlayManager gameplayManager;
    private Vector3 playerPosition;

    #region Accesors
    public DamageType DamageType
    {
        get
        {
            return _damageType;
        }

        set
        {
            _damageType = value;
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
            return damage;
        }
    }
    #endregion


    void OnEnable()
    {
        // Detaching on enable makes it move in world space, independent of whatever it was
        // parented to.
        if (transform.parent != null)
        {
            transform.SetParent(null);
        }
        var rotation = counter.eulerAngles;
        rotation.y = 0;
        counter.eulerAngles = rotation;
    }

    void Update()
    {
        if (!GamePlayManager.GameIsPaused && isActive)
        {
            // The target is fixed at throw time, so the grenade does not follow a player who moves
            // afterwards; once within 0.1 units it stays put while isActive remains true.
            float distance = AIHelper.GetDistance(transform.position, playerPosition);

            if (distance > .1f)
            {
                AIHelper.MoveTowards(transform, playerPosition, Time.deltaTime, speed);
            }
        }
    }

    public void Init(GamePlayManager gameplayManager)
    {
        this.gameplayManager = gameplayManager;
    }

    public void Throw(Vector3 direction, Vector3 position, Vector3 ThrowerPosition)
    {
        playerPosition = gameplayManager.PlayerManager.Player.transform.position;
        this.transform.position = ThrowerPosition;
        if (dir == Vector3.left)
        {
            Vector3 eulerAngles = transform.eulerAngles;
            eulerAngles.y += 180;
            transform.eulerAngles = eulerAngles;
        }
        isActive = true;
        gameObject.SetActive(true);
    }

    private void DisableMovement()
    {
        isActive = false;
    }

    private void Explode()
    {
        // Only player-tagged colliders count, so other damageable objects in the circle are
        // unaffected.
        Collider2D[] colliders = Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), radius);

        foreach (Collider2D collider in colliders)
        {
            if (collider.tag == "Player")
            {
                IDamageable damageable = collider.transform.GetComponent(typeof(IDamageable)) as IDamageable;
                if (damageable != null)
                {
                    damageable.OnHit(_ownerId, damage, _damageType, 0, null);
                }
            }
        }
    }

    private void DisableGameObject()
    {
        gameObject.SetActive(false);
    }
}
