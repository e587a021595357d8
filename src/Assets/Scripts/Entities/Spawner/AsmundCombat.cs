/*
 * Asmund's damage dealer, working over the SwarmManager's ActiveEntities list. MeleeAttack hits
 * entities in front of Asmund within range. DoCauseFear sends a zero-damage FEAR hit to every
 * active enemy after an optional delay. BackToNormal sends each active enemy back to its decide
 * step. Init must supply the gameplay manager before any of these run.
 */
using UnityEngine;
using System.Collections;

public class AsmundCombat : MonoBehaviour, ICanDamage {
    private const float attackDistance = 8f;
    private const float STUN_TIME = 3f;

    public float damage;
    public CanDamageID.ID _ownerId;

    public DamageType _damageType;
    public Asmund player;

    private GamePlayManager gameplayManager;

    public DamageType DamageType {
        get { return _damageType; }
    }

    public float DamageValue {
        get { return damage; }
    }

    public CanDamageID.ID ownerId {
        get { return _ownerId; }
    }

    public void Init(GamePlayManager gameplayManager) {
        this.gameplayManager = gameplayManager;
    }

    public void DoCauseFear(float time = 0) {
        // The fear hits run as a coroutine on this component, so they land only after the delay
        // and only if the object is still active then.
        StartCoroutine(CauseFear(time));
    }

    private IEnumerator CauseFear(float time) {
        yield return new WaitForSeconds(time);
        for (int i = 0; i < gameplayManager.SwarmManager.ActiveEntities.Count; i++) {
            // ActiveEntities also holds level items, and the as-cast skips anything that is not an
            // EnemyBase.
            EnemyBase enemy = gameplayManager.SwarmManager.ActiveEntities[i] as EnemyBase;
            if (enemy != null) {
                IDamageable damageable = enemy.GetComponent(typeof(IDamageable)) as IDamageable;
                if (damageable != null) {
                    // The global:: prefix names the enum type, because this class has a DamageType
                    // property with the same name.
                    damageable.OnHit(ownerId, 0, global::DamageType.FEAR, 0, null);
                }
            }
        }
    }

    public void BackToNormal() {
        for (int i = 0; i < gameplayManager.SwarmManager.ActiveEntities.Count; i++) {
            EnemyBase enemy = gameplayManager.SwarmManager.ActiveEntities[i] as EnemyBase;
            if (enemy != null) {
                enemy.BackToDecide();
            }
        }
    }

    public void MeleeAttack() {
        if (gameplayManager.SwarmManager != null) {
            for (int i = 0; i < gameplayManager.SwarmManager.ActiveEntities.Count; i++) {
                Entity e = gameplayManager.SwarmManager.ActiveEntities[i];
                if (e != null) {
                    // This is the same facing test as the enemy melee attack. An entity is hit
                    // only if it is on the side Asmund faces, passes the y check with a 5
                    // tolerance and is no more than 8 units away. Level items in the list are
                    // candidates too.
                    if (player.Direction == Vector3.right && e.transform.position.x > player.transform.position.x ||
                        player.Direction == Vector3.left && e.transform.position.x < player.transform.position.x) {
                        if (AIHelper.CheckYAxis(player.transform.position, e.transform.position, 5f)) {
                            float distance = AIHelper.GetDistance(player.transform.position, e.transform.position);

                            if (distance > attackDistance) {
                                continue;
                            } else {
                                IDamageable damageable = e.GetComponent(typeof(IDamageable)) as IDamageable;
                                if (damageable != null) {
                                    damageable.OnHit(ownerId, damage, DamageType, 0, null);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
