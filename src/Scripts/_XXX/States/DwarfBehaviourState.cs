/*
 * Makes an enemy wander to random points inside the player bounds with its colliders off, and
 * leaves for ToState once it gets close to the player.
 */
using UnityEngine;

[System.Serializable]
public class DwarfBehaviourState : State
{
    #region PUBLIC_VARIABLES
    public float speed = 6f;
    #endregion

    #region PRIVATE_VARIABLES
    private EnemyBase enemyBase;
    private Vector2 _targetPosition;
    /// <summary>
    /// Both are 1.5 units: the thresholds for the total distance and the vertical gap to the player
    /// in CheckForDeath.
    /// </summary>
    private float distRange = 1.5f, yRange = 1.5f;
    #endregion

    #region PUBLIC_FUNCTIONS
    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        // Disabled colliders take no part in physics contacts while the enemy wanders.
        foreach (var item in enemyBase.Colliders)
        {
            item.enabled = false;
        }
        enemyBase.AnimatorBase.PlayAnimation("Walk");
        _targetPosition = AIHelper.GenerateNewPointInArea(enemyBase.gameplayManager.ActiveArea.PlayerBounds);
    }
    public override void UpdateState(float deltaTime)
    {
        // Proximity is checked each frame, before moving.
        CheckForDeath();

        float distance = AIHelper.GetDistance(enemyBase.transform.position, _targetPosition);
        // Within 0.5 units counts as arrived, and a new point is picked.
        if (distance > 0.5f)
        {
            AIHelper.MoveTowards(enemyBase.transform, _targetPosition, deltaTime, speed);
            enemyBase.CheckForFlip(_targetPosition.x);
        }
        else
        {
            _targetPosition = AIHelper.GenerateNewPointInArea(enemyBase.gameplayManager.ActiveArea.PlayerBounds);
        }
    }
    public override void DoAfter()
    {

    }
    #endregion

    #region PRIVATE_FUNCTIONS
    private void CheckForDeath()
    {
        Vector3 playerPos = enemyBase.gameplayManager.PlayerManager.Player.transform.position;
        float distance = Vector3.Distance(playerPos, enemyBase.transform.position);

        // Example: with the player at (0,0) and the enemy at (1,1), the distance is about 1.41,
        // under 1.5, and the vertical gap is 1, under 1.5, so the state changes.
        if (distance < distRange)
        {
            float yDistance = Mathf.Abs(playerPos.y - enemyBase.transform.position.y);
            if (yDistance < yRange)
            {
                ChangeState(ToState);
            }
        }
    }

    private void CompletelyDead()
    {
        enemyBase.Kill();
    }
    #endregion
}
