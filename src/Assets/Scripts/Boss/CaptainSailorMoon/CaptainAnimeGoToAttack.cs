/*
 * Boss state that walks toward the player and settles at attack distance while staying inside the
 * camera's horizontal limits, each shrunk by offSet. Each frame it rebuilds the limits from the
 * camera follow's Min and Max. The player distance then picks one of three moves: approach when
 * too far, back off to attack distance when too close, or line up vertically when in range. The
 * state ends when the boss is in range and vertically aligned, or when it is too close and near a
 * limit.
 */
using UnityEngine;

[System.Serializable]
public class CaptainAnimeGoToAttack : State
{
    public float speed;
    public float offSet = 3;
    public float attackDistance;
    public float minimumDistance;

    private CaptainSailorMoon boss;
    private Transform myPosition;
    private Transform playerTransform;
    private Vector3 leftCameraBorder;
    private Vector3 rightCameraBorder;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm, toState);

        boss = enemy as CaptainSailorMoon;
    }

    public override void DoBefore()
    {
        boss.AnimatorBase.PlayAnimation("Walk");
        // Transforms are cached on each entry, so UpdateState depends on DoBefore having run.
        playerTransform = boss.gameplayManager.PlayerManager.Player.transform;
        myPosition = boss.transform;
    }

    public override void UpdateState(float deltaTime)
    {
        // Borders are rebuilt every frame from the current camera limits. They keep the boss's own
        // y and z, so only x matters.
        leftCameraBorder = new Vector3(boss.gameplayManager.CameraManager.CameraFollow.Min.x + offSet, myPosition.position.y, myPosition.position.z);
        rightCameraBorder = new Vector3(boss.gameplayManager.CameraManager.CameraFollow.Max.x - offSet, myPosition.position.y, myPosition.position.z);

        // Both tests are strict. A boss exactly on a border also fails the else branch's test, so
        // it does not move that frame.
        if (myPosition.position.x > leftCameraBorder.x && myPosition.position.x < rightCameraBorder.x)
        {
            float distance = AIHelper.GetDistance((Vector2)myPosition.position, playerTransform.position);

            if (distance > attackDistance)
            {
                AIHelper.MoveTowards(boss.transform, playerTransform.position, deltaTime, speed);
            }
            else if (distance < minimumDistance)
            {

                float distanceLeftBorder = AIHelper.GetDistance((Vector2)myPosition.position, leftCameraBorder);
                float distanceRightBorder = AIHelper.GetDistance((Vector2)myPosition.position, rightCameraBorder);

                // Near a limit there is no room to back off, so the state ends here instead.
                if (distanceLeftBorder < minimumDistance || distanceRightBorder < minimumDistance)
                {
                    ChangeState(ToState);
                }
                else
                {
                    Vector2 targetPosition = (Vector2)playerTransform.position;

                    // Example: a player at x 5, a boss at x 6 and attackDistance 3 give a target
                    // at x 8, stepping away on the boss's side.
                    if (playerTransform.position.x < myPosition.position.x)
                    {
                        targetPosition.x = playerTransform.position.x + attackDistance;
                    }
                    else
                    {
                        targetPosition.x = playerTransform.position.x - attackDistance;
                    }

                    AIHelper.MoveTowards(boss.transform, targetPosition, deltaTime, speed);
                }

            }
            else
            {
                // Here the distance lies between minimumDistance and attackDistance; 2.5 is the
                // tolerance passed to the vertical check.
                if (AIHelper.CheckYAxis(myPosition.position, playerTransform.position, 2.5f))
                {
                    ChangeState(ToState);
                }
                else
                {
                    // Moves only vertically and keeps the boss's current x.
                    Vector3 targetpos = new Vector3(myPosition.position.x, playerTransform.position.y);
                    AIHelper.MoveTowards(boss.transform, targetpos, deltaTime, speed);
                }


            }
        }
        else
        {
            // Outside the borders the boss walks straight at the player, which pulls it back
            // inward.
            if (myPosition.position.x < leftCameraBorder.x || myPosition.position.x > rightCameraBorder.x)
            {
                AIHelper.MoveTowards(boss.transform, playerTransform.position, deltaTime, speed);
            }


        }

        // Facing follows the player every frame, whichever branch ran.
        boss.CheckForFlip(playerTransform.position.x);
    }

    public override void DoAfter()
    {

    }
}
