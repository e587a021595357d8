/*
 * Flies a thrown rocket from where it lies to the boss body and damages the boss when it arrives.
 * Init stores the boss, the damage and the arrival callback. Throw arms the flight, and Update
 * moves the rocket each frame until it is within 0.1 units of the body.
 */
using System;
using UnityEngine;

public class MasterRocketThrow : MonoBehaviour
{
    public float speed = 10f;
    private float damage = 10f;
    private bool isActive;
    private FinalBossBrain boss;
    private Vector3 initialScale;
    private Action explodeAction;

    public void Init(FinalBossBrain boss, float damage, Action action)
    {
        this.damage = damage;
        this.boss = boss;
        explodeAction = action;
        // Cached so each Throw starts from the original scale instead of flipping a scale that is
        // already flipped.
        initialScale = transform.localScale;
    }

    public void Throw()
    {
        isActive = true;
        transform.localScale = initialScale;
        // Mirrors the rocket on x when the boss lies to its left.
        if (boss.transform.position.x < transform.position.x)
        {
            Vector3 scale = transform.localScale;
            scale.x = -1 * scale.x;
            transform.localScale = scale;
        }
    }

    void Update()
    {
        if (isActive)
        {
            float distance = AIHelper.GetDistance(transform.position, boss.AnimatorBase.transform.position);
            if (distance > 0.1f)
            {
                AIHelper.MoveTowards(transform, boss.AnimatorBase.transform.position, Time.deltaTime, speed);
            }
            else
            {
                // On arrival the callback fires first, and then the boss takes the damage credited
                // to the player; clearing isActive stops both from repeating.
                if (explodeAction != null)
                {
                    explodeAction();
                }
                IDamageable iDamageable = boss.GetComponent(typeof(IDamageable)) as IDamageable;
                if (iDamageable != null)
                {
                    iDamageable.OnHit(CanDamageID.ID.Player, damage, DamageType.NORMAL, 0f, null);
                }
                isActive = false;
            }
        }
    }
}
