/*
 * A barrel that explodes after the player hits it. The hit starts a burn. After burnDuration
 * seconds, it triggers the Explode animation and breaks through LevelItem.BreakItem. damageRate
 * seconds after that, it damages every IDamageable whose collider overlaps a circle of the given
 * radius. Update drives this as a NONE, BURN, BREAK sequence measured against Time.time stamps.
 */
using UnityEngine;

public class ExplodingBarrel : LevelItem, ICanDamage {
    private const string explode = "Explode";
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;

    public float radius = 1f;
    public float yOffset = 2;
    public float damage = 10;
    public float burnDuration = 2;
    /// <summary>
    /// Used once, as the delay between the break and the single damage pulse.
    /// </summary>
    private float damageRate = 0.2f;

    private BarrelState breakBarrel;
    private float initTime;

    public DamageType DamageType {
        get { return _damageType; }
        set { _damageType = value; }
    }

    public CanDamageID.ID ownerId {
        get { return _ownerId; }
    }

    public float DamageValue {
        get { return damage; }
    }

    // Update is called once per frame
    private void Update() {
        switch (breakBarrel) {
            case BarrelState.BURN:
                if (Time.time - initTime > burnDuration) {
                    breakBarrel = BarrelState.BREAK;
                    initTime = Time.time;
                    ItemAnimator.SetTrigger(explode);
                    // Passing false skips LevelItem's flip toward the player.
                    BreakItem(false);
                }
                break;

            case BarrelState.BREAK:
                if (Time.time - initTime > damageRate) {
                    ExplosionShake();
                    // Returning to NONE makes the pulse fire once per break.
                    breakBarrel = BarrelState.NONE;
                }
                break;
        }
    }

    private void ExplosionShake() {
        // The damage step runs once per overlapping collider, so an object with several colliders
        // inside the circle is hit once for each of them.
        Collider2D[] objects = Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), radius);
        foreach (Collider2D col in objects) {
            IDamageable damagable = (col.transform).GetComponent(typeof(IDamageable)) as IDamageable;
            if (damagable != null) {
                damagable.OnHit(_ownerId, damage, _damageType, 0, null);
            }
        }
    }

    public override void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget) {
        // Only player hits start the burn. This override replaces LevelItem.OnHit, so the item
        // breaks later from Update instead of at once. Another player hit restarts the burn timer.
        if (ID == CanDamageID.ID.Player) {
            ItemAnimator.SetTrigger(Break);
            breakBarrel = BarrelState.BURN;
            initTime = Time.time;

            MissionLoader missionLoader = gameplayManager.GameManager.missionsLoader;
            missionLoader.CheckIfMissionIsCompleted("A12");
        }
    }

    private enum BarrelState {
        NONE, BURN, BREAK
    }
}
