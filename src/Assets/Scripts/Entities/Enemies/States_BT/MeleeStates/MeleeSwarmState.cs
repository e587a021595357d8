/*
 * Keeps a melee enemy hovering around the player while it belongs to a swarm, using an internal
 * IDLE, WALK and CHARGE sub-state. IDLE waits idleTime and then picks what comes next. If the
 * enemy no longer swarms, it leaves for ToState; otherwise a one-in-ten roll tries a charge, and
 * the rest of the time it walks to a fresh on-screen point. WALK moves toward that point, picks a
 * new one when the enemy stays stuck, and goes back to IDLE on arrival. CHARGE hands the enemy to
 * EnemyChargingState through the SwarmManager, but only when no enemy is currently swarming. Every
 * update ends by turning the enemy toward the player.
 */
using System;
using UnityEngine;

[Serializable]
public class MeleeSwarmState : State {
    private float timer;
    private float samePositionTimer;

    public float idleTime = 3f;
    public float moveSpeed = 4f;
    public float samePositionDuration = 1f;

    private Vector3 movePoint;
    private Vector3 previousPosition;
    private SwarmStates swarmState;
    private EnemyBase enemyBase;
    /// <summary>
    /// The border offset, like playerDistance, is passed to every GenerateNewPointInScreen call.
    /// </summary>
    private const float borderOffSet = 7f;
    private Bounds playerBounds;
    private CameraFollow cameraFollow;
    private Transform playerTransform;
    private float playerDistance = 12f;

    public void Init(StateMachine fsm, Entity enemy, string toState) {
        Init(fsm);

        enemyBase = enemy as EnemyBase;
        ToState = toState;

        // Bounds is a struct, so the copy taken here does not follow later changes to the active
        // area. The camera and player transform are also cached once.
        playerBounds = enemyBase.gameplayManager.ActiveArea.PlayerBounds;
        cameraFollow = enemyBase.gameplayManager.CameraManager.CameraFollow;
        playerTransform = enemyBase.gameplayManager.PlayerManager.Player.transform;
    }

    public override void DoBefore() {
        // The state always starts in IDLE, and the switch to WALK picks a new point first, so this
        // one is never walked to.
        movePoint = AIHelper.GenerateNewPointInScreen(playerTransform, enemyBase.transform, playerBounds, cameraFollow, borderOffSet, playerDistance);
        timer = 0;
        samePositionTimer = 0;
        swarmState = SwarmStates.IDLE;
        enemyBase.AnimatorBase.PlayAnimation("Idle");
    }

    public override void UpdateState(float deltaTime) {
        switch (swarmState) {
            case SwarmStates.IDLE:
                timer += deltaTime;

                if (timer > idleTime) {
                    if (enemyBase.SwarmStatus == SwarmStatus.SWARMING) {
                        // Integer Range(0, 10) returns 0 to 9, which gives CHARGE a one-in-ten
                        // chance on each idle timeout.
                        if (UnityEngine.Random.Range(0, 10) == 0) {
                            swarmState = SwarmStates.CHARGE;
                        } else {
                            swarmState = SwarmStates.WALK;
                            samePositionTimer = 0;
                            enemyBase.AnimatorBase.PlayAnimation("Walk");
                            movePoint = AIHelper.GenerateNewPointInScreen(playerTransform, enemyBase.transform, playerBounds, cameraFollow, borderOffSet, playerDistance);
                            // Keeps re-rolling until the point is at least 5 units away, so every
                            // walk covers a real distance.
                            while (AIHelper.GetDistance(enemyBase.transform.position, movePoint) < 5f) {
                                movePoint = AIHelper.GenerateNewPointInScreen(playerTransform, enemyBase.transform, playerBounds, cameraFollow, borderOffSet, playerDistance);
                            }
                        }
                    } else {
                        ChangeState(ToState);
                    }
                }
                break;

            case SwarmStates.WALK:
                float distance = AIHelper.GetDistance(enemyBase.transform.position, movePoint);

                // Arrival means being within 1 unit. While still swarming, the enemy returns to
                // IDLE with a fresh timer; otherwise it leaves for ToState.
                if (distance > 1) {
                    AIHelper.MoveTowards(enemyBase.transform, movePoint, deltaTime, moveSpeed);
                    // Stuck detection: each update in which MoveTowards left the position
                    // unchanged adds deltaTime. Once samePositionDuration is passed, for example 1
                    // second of such updates, a new point is chosen and the count restarts.
                    if (previousPosition != enemyBase.transform.position) {
                        previousPosition = enemyBase.transform.position;
                    } else {
                        samePositionTimer += deltaTime;
                        if (samePositionTimer > samePositionDuration) {
                            movePoint = AIHelper.GenerateNewPointInScreen(playerTransform, enemyBase.transform, playerBounds, cameraFollow, borderOffSet, playerDistance);
                            samePositionTimer = 0;
                        }
                    }
                } else if (enemyBase.SwarmStatus == SwarmStatus.SWARMING) {
                    swarmState = SwarmStates.IDLE;
                    enemyBase.AnimatorBase.PlayAnimation("Idle");
                    timer = 0;
                } else {
                    ChangeState(ToState);
                }

                break;

            case SwarmStates.CHARGE:
                //Check if there is no other swarming enemy
                if (enemyBase.gameplayManager.SwarmManager.SwarmingEnemies.Count < 1) {
                    // The charge needs EnemyChargingState registered on the machine. The enemy is
                    // moved from swarming to agro before the switch.
                    if (stateMachine.HasBehaviour<EnemyChargingState>()) {
                        enemyBase.gameplayManager.SwarmManager.FromSwarmingToAgro(enemyBase);
                        stateMachine.ChangeState<EnemyChargingState>();
                    }
                }

                // If no charge happened, the sub-state returns to IDLE with timer still past
                // idleTime, so the next update rolls again at once.
                swarmState = SwarmStates.IDLE;
                enemyBase.AnimatorBase.PlayAnimation("Idle");
                break;
        }

        // This runs after every sub-state, including on the update that called ChangeState.
        enemyBase.CheckForFlip(playerTransform.position.x);
    }

    public override void DoAfter() {
    }

    private enum SwarmStates {
        IDLE, WALK, CHARGE
    }
}
