/*
 * Drives the boss's roaming phase. The body shuttles between leftPosition and rightPosition while
 * the rocket launcher and the tentacle manager run. After spitRate seconds the state moves to the
 * spit state named in Init. DoBefore starts both attackers and DoAfter stops them, and pausing is
 * passed on only to the rocket launcher.
 */
using UnityEngine;

[System.Serializable]
public class FinalBossMovement : State {
    enum Direction
    {
        LEFT,
        RIGHT
    }

    public float speed;
    public float spitRate = 1f;
    public Transform leftPosition;
    public Transform rightPosition;
    public MasterRocketlauncher rocketLauncher;
    public MasterMovementTentacleManager tentacleManager;
    private Vector3 targetPosition;
    private FinalBossBrain boss;
    private Transform bossBody;
    private Direction direction;
    private float timer;

    /// <summary>
    /// Direction and target are set only here, so re-entering the state continues the shuttle from
    /// where it stopped.
    /// </summary>
    public void Init(StateMachine fsm, Entity enemy, string spitState)
    {
        base.Init(fsm);
        boss = enemy as FinalBossBrain;
        bossBody = boss.AnimatorBase.transform;
        ToState = spitState;
        direction = Direction.LEFT;
        targetPosition = leftPosition.position;
        rocketLauncher.Init(boss);
        tentacleManager.Init(boss.gameplayManager.PlayerManager.Player, boss.gameplayManager.ActiveArea.PlayerBounds);
    }

    public override void DoBefore()
    {
        boss.AnimatorBase.PlayAnimation("Final_Boss_Idle");
        // Activating the launcher fires a rocket at once on each entry.
        rocketLauncher.Activate(true);
        tentacleManager.Activate(true);
        timer = 0f;
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        // The test is strictly greater than spitRate and runs before any movement, so the body
        // does not move on the update that leaves the state.
        if (timer > spitRate)
        {
            ChangeState(ToState);
            return;
        }

        float distance = AIHelper.GetDistance(bossBody.position, targetPosition);
        if (distance > 0.1f)
        {
            AIHelper.MoveTowards(bossBody, targetPosition, deltaTime, speed);
        }
        else
        {
            // Example: starting with LEFT, arriving at the left end sets RIGHT with the left
            // target, so the next update flips to LEFT with the right target. From then on, each
            // arrival sends the body to the other end.
            switch (direction)
            {
                case Direction.LEFT:
                    direction = Direction.RIGHT;
                    targetPosition = leftPosition.position;
                    break;
                case Direction.RIGHT:
                    direction = Direction.LEFT;
                    targetPosition = rightPosition.position;
                    break;
            }
        }
    }

    public override void DoAfter()
    {
        rocketLauncher.Activate(false);
        tentacleManager.Activate(false);
    }

    public override void Pause(bool pause)
    {
        rocketLauncher.GameIsPaused(pause);
    }
}
