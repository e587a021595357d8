/*
 * Projectile that, once thrown, moves along a fixed direction on every unpaused frame and resets
 * when it goes more than offset past the camera's visible x range. Init must run while it is still
 * a child of its holder, because it records that parent as the place to return to and looks for a
 * SpecialWeapons above it. ThrowWeapon detaches and aims it. CheckHit then tests a player-owned
 * weapon against the swarm's active entities, and any other against the player, using x distance
 * and the thrower's lane. A normal hit deals damage once and resets the weapon; while the special
 * weapon is active, hits go to RangedWeaponCollision and it keeps flying.
 */
using System;
using UnityEngine;

/// <summary>
/// A thrown weapon or projectile: it flies straight in the thrower's lane and hits the first opponent on its way.
/// A special weapon using it (JetFister) gets every enemy it passes instead.
/// </summary>
public class ThrowingWeapon : MonoBehaviour, ICanDamage
{
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    public float speed = 15f;
    public float hitDistance = 1f;
    public float laneHeight = 1.5f;
    public float offset = 2f;

    public bool isActive;

    /// <summary>
    /// Raised on every reset, whether from a hit or from leaving the screen.
    /// </summary>
    public event Action ThwrowableWeaponReseted;

    private GamePlayManager gameplayManager;
    private SpecialWeapons specialWeapon;
    private Transform holder;
    private float damage;
    private Vector3 direction;
    private float laneY;

    public CanDamageID.ID ownerId
    {
        get { return _ownerId; }
    }

    public float DamageValue
    {
        get { return damage; }
    }

    public DamageType DamageType
    {
        get { return _damageType; }
    }

    void Update()
    {
        if (GamePlayManager.GameIsPaused || !isActive)
        {
            return;
        }

        transform.position += direction * speed * Time.deltaTime;

        CameraFollow cameraFollow = gameplayManager.CameraManager.CameraFollow;
        if (transform.position.x < cameraFollow.Min.x - offset || transform.position.x > cameraFollow.Max.x + offset)
        {
            ResetWeapon();
        }
        else
        {
            CheckHit();
        }
    }

    public void Init(GamePlayManager gameplayManager, int damage)
    {
        this.gameplayManager = gameplayManager;
        this.damage = damage;
        holder = transform.parent;
        specialWeapon = GetComponentInParent<SpecialWeapons>();
    }

    public void ThrowWeapon(Vector3 direction, Vector3 startPos, Vector3 throwerPos)
    {
        this.direction = direction.normalized;
        // The lane is the thrower's y at throw time, not the y of the start position.
        laneY = throwerPos.y;

        transform.SetParent(null);
        transform.position = startPos;

        Vector3 scale = transform.localScale;
        // The x scale's sign follows the throw, so the sprite faces the way it flies. A zero x
        // direction keeps the scale positive.
        scale.x = direction.x < 0 ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
        transform.localScale = scale;

        gameObject.SetActive(true);
        isActive = true;
    }

    private void CheckHit()
    {
        if (_ownerId == CanDamageID.ID.Player)
        {
            for (int i = 0; i < gameplayManager.SwarmManager.ActiveEntities.Count; i++)
            {
                Entity target = gameplayManager.SwarmManager.ActiveEntities[i];

                // The loop stops at the first target that takes the hit. A special-weapon pass
                // returns false, so the loop goes on to the other enemies in reach.
                if (target != null && target.gameObject.activeInHierarchy && InReach(target) && Hit(target))
                {
                    return;
                }
            }
        }
        else
        {
            PlayerBase player = gameplayManager.PlayerManager.Player;

            if (player != null && InReach(player))
            {
                Hit(player);
            }
        }
    }

    private bool InReach(Entity target)
    {
        // Example: with hitDistance 1, laneHeight 1.5 and laneY 0, a target 0.8 away in x at y
        // -1.2 is in reach, but one at y 2 is not.
        return Mathf.Abs(target.transform.position.x - transform.position.x) <= hitDistance
            && Mathf.Abs(target.transform.position.y - laneY) <= laneHeight;
    }

    /// <summary>
    /// Returns true when the weapon stops on this target
    /// </summary>
    private bool Hit(Entity target)
    {
        IDamageable damageable = target.GetComponent(typeof(IDamageable)) as IDamageable;

        // A target without IDamageable is passed over, and the weapon flies on.
        if (damageable == null)
        {
            return false;
        }

        if (specialWeapon != null && specialWeapon.isActive)
        {
            EnemyBase enemy = target as EnemyBase;
            if (enemy != null)
            {
                specialWeapon.RangedWeaponCollision(enemy, damageable);
            }
            return false;
        }

        damageable.OnHit(_ownerId, damage, _damageType, 0, null);
        ResetWeapon();
        return true;
    }

    private void ResetWeapon()
    {
        isActive = false;

        //A special weapon puts itself back when its move ends
        if (specialWeapon == null || !specialWeapon.isActive)
        {
            // Returns to its holder and is hidden, ready for the next throw.
            transform.SetParent(holder);
            transform.localPosition = Vector3.zero;
            gameObject.SetActive(false);
        }

        if (ThwrowableWeaponReseted != null)
        {
            ThwrowableWeaponReseted();
        }
    }
}
