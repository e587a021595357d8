/*
 * Performs the Beast's melee hit against the swarm's active entities and keeps the combo score.
 * MeleeAttack tests each entity in turn: it must be on the side the Beast faces, inside a 2.5
 * vertical band, and within 10 units. Each entity that passes and has an IDamageable is hit, and
 * non-blocking enemies raise the combo. The Combo's ComboSuccess and ComboFailed events drive the
 * UI handlers below. damageCounter builds up over successful hits and is paid into the score when
 * the combo fails. OnEnable skips subscribing while combo is null, so the subscriptions only take
 * effect on an enable that happens after Init.
 */
using UnityEngine;

public class BeastCombat : MonoBehaviour, ICanDamage
{
    /// <summary>
    /// Upper limit on the AIHelper.GetDistance result for an entity in front to count as hit.
    /// </summary>
    private const float beastAttackDistance = 10f;
    public Beast player;
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    Combo combo;

    /// <summary>
    /// Sum of DamageValue over the successful combo hits since the last failure; ComboHasFailed
    /// hands it to the score and resets it.
    /// </summary>
    float damageCounter;
    GamePlayManager gameplayManager;
    public float damage = 10f;
    public float chargeDamage = 30f;


    SnapEntity snap = new SnapEntity();

    public DamageType DamageType { get { return _damageType; } }

    public float DamageValue { get { return damage; } }

    public CanDamageID.ID ownerId { get { return _ownerId; } }

    public Combo Combo { get { return combo; } }

    void OnEnable()
    {
        if (combo == null) return;
        combo.ComboSuccess += ComboWasSuccessFull;
        combo.ComboFailed += ComboHasFailed;
    }

    void Update()
    {
        // The combo's own fail check runs on every unpaused frame; paused frames skip it, so the
        // combo cannot lapse during a pause.
        if (!GamePlayManager.GameIsPaused)
            Combo.ComboFailCheck();
    }

    void OnDisable()
    {
        if (combo == null) return;
        combo.ComboSuccess -= ComboWasSuccessFull;
        combo.ComboFailed -= ComboHasFailed;
    }

    public void Init(GamePlayManager gameplayManager, Combo combo)
    {
        this.combo = combo;
        this.gameplayManager = gameplayManager;
    }

    /// <summary>
    /// One swing can hit several entities, and the combo rises once per hit enemy that is not
    /// blocking. If nothing is damaged, including when the swarm or its list is missing or empty,
    /// ComboHasFailed runs directly and flushes the score.
    /// </summary>
    public void MeleeAttack(DamageType damageType)
    {
        bool damageHasBeenDone = false;

        if (gameplayManager.SwarmManager != null && gameplayManager.SwarmManager.ActiveEntities != null && gameplayManager.SwarmManager.ActiveEntities.Count > 0)
        {

            for (int i = 0; i < gameplayManager.SwarmManager.ActiveEntities.Count; i++)
            {
                Entity ent = gameplayManager.SwarmManager.ActiveEntities[i];
                if (ent != null)
                {
                    //Check for Flip - X Axis
                    bool isInFront = (player.Direction == Vector3.right && ent.transform.position.x > player.transform.position.x)
                        || (player.Direction == Vector3.left && ent.transform.position.x < player.transform.position.x);
                    // Facing right at x=2, an entity at x=5 passes and one at x=1 is skipped. An
                    // entity at exactly x=2 fails both tests.
                    if (!isInFront)
                    {
                        continue;
                    }

                    //check y axis
                    if (AIHelper.CheckYAxis(player.transform.position, ent.transform.position, 2.5f))
                    {
                        // Only reached when the vertical check with a 2.5 band has passed.
                        float dist = AIHelper.GetDistance(player.transform.position, ent.transform.position);

                        //Check distance
                        if (dist <= beastAttackDistance)
                        {
                            var enemy = ent.GetComponent(typeof(IDamageable)) as IDamageable;
                            // The snap runs for every in-range entity, even one without
                            // IDamageable, and before any damage is applied.
                            SnapCheck(ent);

                            if (enemy != null)
                            {
                                //Combo count, IF enemy not blocking - ( Every type of damage is then valid :P )
                                IEnemyState ies = ent.GetComponent(typeof(IEnemyState)) as IEnemyState;
                                // Entities without IEnemyState, or enemies in EnemyBlockState,
                                // still take damage but add nothing to the combo.
                                if (ies != null && !(ies.CurrentState is EnemyBlockState))
                                    combo.ComboIncrease();

                                //Set damage type
                                _damageType = damageType;

                                // _damageType is stored first so that the DamageType property
                                // reports the type of the latest hit.
                                enemy.OnHit(_ownerId, damage, _damageType);


                                damageHasBeenDone = true;
                            }
                        }
                    }
                }
            }
        }

        if (!damageHasBeenDone) ComboHasFailed();
    }

    /// <summary>
    /// When the vertical gap is at least 0.1, nudges the player 0.4 toward the entity's height on
    /// the Y axis. For example, with the player at y=0 and the entity at y=1.5, it snaps up. It is
    /// called once per in-range entity, so several snaps can happen in one swing.
    /// </summary>
    void SnapCheck(Entity entity)
    {
        if (Mathf.Abs((entity.transform.position - player.transform.position).y) >= 0.1f)
        {
            if (entity.transform.position.y > player.transform.position.y)
            {
                snap.Snap(player.transform, Vector3.up, 0.4f, SnapEntity.SnapAxis.Y);
            }
            else
            {

                snap.Snap(player.transform,Vector3.down, 0.4f, SnapEntity.SnapAxis.Y);
            }
        }
    }

    /// <summary>
    /// Count 1 gives START, multiples of 3 (3, 6, 9) give CRITICAL, and every other count (2, 4, 5)
    /// gives COMBO. The counter then adds damage, never chargeDamage.
    /// </summary>
    void ComboWasSuccessFull()
    {
        if (combo.ComboCount == 1)
        {
            gameplayManager.UIManager.gameplayPanel.combo.ComboHit(global::Combo.ComboPhase.START, combo.ComboCount);
        }
        else if (combo.ComboCount % 3 == 0)
        {
            gameplayManager.UIManager.gameplayPanel.combo.ComboHit(global::Combo.ComboPhase.CRITICAL, combo.ComboCount);
        }
        else
        {
            gameplayManager.UIManager.gameplayPanel.combo.ComboHit(global::Combo.ComboPhase.COMBO, combo.ComboCount);
        }

        //Make it count the damage done only if it hit an enemy, otherwise doesnt matter
        damageCounter += DamageValue;
    }

    /// <summary>
    /// The score is raised with the combo count and the accumulated damage before the UI shows
    /// FAIL; then the counter restarts at zero.
    /// </summary>
    void ComboHasFailed()
    {
        gameplayManager.UIManager.gameplayPanel.score.IncreaseScore(combo.ComboCount, damageCounter);

        gameplayManager.UIManager.gameplayPanel.combo.ComboHit(global::Combo.ComboPhase.FAIL, combo.ComboCount);
        damageCounter = 0f;
    }


}
