/*
 * Runs one pooled rocket in the final boss fight. The rocket drops at a point, then either
 * explodes over the player or sticks in the ground so it can be picked up and thrown back.
 * Activate starts the drop animation, and RocketFall then branches on the stuck flag chosen at
 * activation. A stuck rocket enables its collider and the interactable marker, and OnStayAction
 * hands it to MasterRocketThrow, whose arrival callback plays the explode animation. Init must run
 * before Activate, since it caches the Animator, Collider2D and thrower components.
 */
using UnityEngine;

public class MasterRocket : InteractableArea, ICanDamage
{
    public float _damageValue = 5f;
    public float explosionRadius = 3f;
    public GameObject interactableAnimation;
    public DamageType _damageType;
    public SortingLayerUpdater normalUpdater;
    public SortingLayerUpdater throwToBossUpdater;
    public CanDamageID.ID _ownerId;
    /// <summary>
    /// Animator state names given to Animator.Play; they must match the state names in the rocket's
    /// Animator controller.
    /// </summary>
    private const string fire = "Drop To Stuck";
    private const string stuck = "Stuck";
    private const string throwrocket = "Throw";
    private const string explode = "Explode";

    private Animator animator;
    private Collider2D myCollider;
    private bool isStuck;
    private MasterRocketThrow throwRocket;

    public bool IsStuck { get { return isStuck; } }
    public DamageType DamageType { get { return _damageType; } }
    public CanDamageID.ID ownerId { get { return _ownerId; } }
    public float DamageValue { get { return _damageValue; } }

    /// <summary>
    /// Leaves the rocket hidden, with its collider and marker off and the normal sorting updater in
    /// charge; Explosion is handed to the thrower as its arrival callback.
    /// </summary>
    public void Init(FinalBossBrain boss, float damageToBoss)
    {
        animator = GetComponent<Animator>();
        myCollider = GetComponent<Collider2D>();
        throwRocket = GetComponent<MasterRocketThrow>();
        interactableAnimation.SetActive(false);

        gameObject.SetActive(false);
        myCollider.enabled = false;
        throwRocket.Init(boss, damageToBoss, Explosion);
        normalUpdater.enabled = true;
        throwToBossUpdater.enabled = false;
    }

    public void Activate(Vector3 dropPosition, bool willStuck)
    {
        // The stuck flag is set now, before the rocket lands, so the launcher's one-stuck-rocket
        // check already counts this rocket while it falls.
        isStuck = willStuck;
        transform.position = dropPosition;
        gameObject.SetActive(true);
        animator.Play(fire);
    }

    public void DeActivate()
    {
        // Clearing the stuck flag removes this rocket from the launcher's stuck check.
        isStuck = false;
        myCollider.enabled = false;
        interactableAnimation.SetActive(false);
        gameObject.SetActive(false);
    }

    public void Pause(bool pause)
    {
        if (pause)
            animator.speed = 0;
        else
            animator.speed = 1;
    }

    protected override void OnStayAction()
    {
        // Swaps sorting updaters so the rocket is layered by the throw updater while it flies
        // toward the boss.
        normalUpdater.enabled = false;
        throwToBossUpdater.enabled = true;
        ThrowRocket();
    }

    /// <summary>
    /// Arrival callback run by MasterRocketThrow; it only plays the explode animation, because the
    /// thrower applies the boss damage itself.
    /// </summary>
    private void Explosion()
    {
        animator.Play(explode);
    }

    private void ThrowRocket()
    {
        animator.Play(throwrocket);
        throwRocket.Throw();
        myCollider.enabled = false;
        interactableAnimation.SetActive(false);
        isStuck = false;
    }

    private void Explode()
    {
        // Only colliders within explosionRadius that are tagged Player and are CircleCollider2D
        // take damage, so each such circle collider in range triggers one OnHit.
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, explosionRadius);

        foreach (Collider2D item in colliders)
        {
            if (item.tag == "Player" && item is CircleCollider2D)
            {
                IDamageable player = item.transform.GetComponent(typeof(IDamageable)) as IDamageable;
                if (player != null)
                {
                    player.OnHit(_ownerId, _damageValue, _damageType, 0f, null);
                }
            }
        }
    }

    /// <summary>
    /// Branch taken when the drop ends: a stuck rocket becomes interactable and waits, and any
    /// other rocket explodes at once and damages the player.
    /// </summary>
    private void RocketFall()
    {
        if (isStuck)
        {
            myCollider.enabled = true;
            interactableAnimation.SetActive(true);            
            animator.Play(stuck);
        }
        else
        {
            animator.Play(explode);
            Explode();
        }
    }

    private void AfterExplosion()
    {
        // Hiding the rocket marks it as free, because the launcher checks activeSelf when it picks
        // a rocket to fire.
        gameObject.SetActive(false);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, explosionRadius);
    }
}
