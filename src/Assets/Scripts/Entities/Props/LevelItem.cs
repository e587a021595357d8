/*
 * Base class for breakable level props, which are tracked in the SwarmManager's ActiveEntities
 * list. Init must run first. It caches the gameplay manager and the colliders, looks for the
 * animator on the object, then its children, then its parents, and registers the item. Breaking
 * removes the item from the list, checks several missions and raises Event_Item_Broke. It then
 * plays the Break trigger and turns off the colliders. Items that can be destroyed also drop a
 * random pickup and are destroyed after destroyTime.
 */
using UnityEngine;

public class LevelItem : Entity, IDamageable {
    protected const string Break = "Break";
    public bool canBeDestroyed;

    public float destroyTime = 2f;

    protected Animator animator;

    protected BoxCollider2D mycollider;
    protected CircleCollider2D obstacleCollider;
    protected GamePlayManager gameplayManager;

    public delegate void ItemDelegate(LevelItem item);

    /// <summary>
    /// The event is static, so subscribers hear about every broken item, not one instance.
    /// </summary>
    public static event ItemDelegate Event_Item_Broke;

    public bool CanBeDamaged {
        get; set;
    }

    public float LifeValue {
        // Always reports zero life.
        get { return 0; }
    }

    public Animator ItemAnimator {
        get { return animator; }
    }

    public void Init(GamePlayManager gameplayManager) {
        this.gameplayManager = gameplayManager;
        animator = GetComponent<Animator>();
        mycollider = GetComponent<BoxCollider2D>();
        obstacleCollider = GetComponentInChildren<CircleCollider2D>();

        if (animator == null) {
            animator = GetComponentInChildren<Animator>();
            if (animator == null) {
                animator = GetComponentInParent<Animator>();
            }
        }

        // The Contains check stops a repeated Init from registering the item twice.
        if (!gameplayManager.SwarmManager.ActiveEntities.Contains(this)) {
            gameplayManager.SwarmManager.ActiveEntities.Add(this);
        }
    }

    public virtual void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget) {
        // Only hits owned by the player break the item; hits from any other owner do nothing here.
        if (ID == CanDamageID.ID.Player) {
            BreakItem(true);
        }
    }

    protected virtual void BreakItem(bool shouldFlip) {
        if (shouldFlip) {
            // Mirrors the item by negating its current x scale when the player is on its right.
            if (gameplayManager.PlayerManager.Player.transform.position.x > transform.position.x) {
                Vector3 temp = transform.localScale;
                temp.x *= -1;
                transform.localScale = temp;
            }
        }

        if (gameplayManager.SwarmManager.ActiveEntities.Contains(this)) {
            gameplayManager.SwarmManager.ActiveEntities.Remove(this);
        }

        MissionLoader missionLoader = gameplayManager.GameManager.missionsLoader;
        missionLoader.CheckIfMissionIsCompleted("A6");
        missionLoader.CheckIfMissionIsCompleted("B14");
        missionLoader.CheckIfMissionIsCompleted("C16");
        missionLoader.CheckIfMissionIsCompleted("D14");

        if (Event_Item_Broke != null) {
            Event_Item_Broke(this);
        }
        if (animator != null) {
            animator.SetTrigger(Break);
        }
        if (mycollider != null) {
            mycollider.enabled = false;
        }
        if (obstacleCollider != null) {
            obstacleCollider.enabled = false;
        }
        // Items that cannot be destroyed stay in the scene in their broken state, with their
        // colliders off.
        if (canBeDestroyed) {
            DropItem();
            Destroy(this.gameObject, destroyTime);
        }
    }

    private void DropItem() {
        // Integer Range(0, 2) gives 0 or 1, which splits drops evenly between an Illumi spawn and
        // a health pickup.
        int newRandom = Random.Range(0, 2);

        if (newRandom == 0) {
            gameplayManager.Spawner.SpawnIllumi(transform.position, false);
        }
        //spawn health
        else if (newRandom == 1) {
            HealthPickUp h = gameplayManager.Spawner.pickUpItems.HealthPool.Dequee as HealthPickUp;
            // If the health pool hands back nothing, no health is dropped.
            if (h != null) {
                h.gameObject.SetActive(true);
                h.SetPosition(transform.position);
            }
        }
    }
}
