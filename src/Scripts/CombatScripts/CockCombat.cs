/*
 * Performs the GiantCock's melee hit. Each active swarm entity is hit through IDamageable when it
 * is on the side the cock faces, within a 5 vertical band and at most 15 units away. Unlike the
 * Beast's combat, it keeps no combo, no score and no snapping, and several entities can be hit in
 * one swing. Init must run first to cache the SwarmManager; until then MeleeAttack does nothing.
 */
using UnityEngine;

public class CockCombat : MonoBehaviour, ICanDamage {
    private const float cockAttackDistance = 15f;
	public GiantCock player;
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    SwarmManager swarmManager;
    public float damage = 10f;

    public DamageType DamageType { get { return _damageType; } }

    public float DamageValue { get { return damage; } }

    public CanDamageID.ID ownerId { get { return _ownerId; } }

    /// <summary>
    /// The SwarmManager is read once here, so later changes to gameplayManager.SwarmManager are not
    /// seen.
    /// </summary>
    public void Init(GamePlayManager gameplayManager)
    {
        swarmManager = gameplayManager.SwarmManager;
    }

    public void MeleeAttack()
    {
        if (swarmManager != null)
        {
            for (int i = 0; i < swarmManager.ActiveEntities.Count; i++)
            {
                Entity ent = swarmManager.ActiveEntities[i];
                if (ent != null)
                {
                    //Check for Flip - X Axis
                    bool isInFront = (player.Direction == Vector3.right && ent.transform.position.x > player.transform.position.x)
                        || (player.Direction == Vector3.left && ent.transform.position.x < player.transform.position.x);
                    if (!isInFront)
                    {
                        continue;
                    }

                    //check y axis
                    if (AIHelper.CheckYAxis(player.transform.position, ent.transform.position, 5f))
                    {
                        float dist = AIHelper.GetDistance(player.transform.position, ent.transform.position);

                        //Check distance
                        if (dist <= cockAttackDistance)
                        {
                            var enemy = ent.GetComponent(typeof(IDamageable)) as IDamageable;

                            if (enemy != null)
                            {
                                // Hits are applied with the fixed damage and the serialized
                                // _damageType; nothing is counted.
                                enemy.OnHit(_ownerId, damage, _damageType);
                            }
                        }
                    }
                }
            }
        }
    }
}
