/*
 * Hovers the camera bot toward the player until it is within distanceToDrop, then holds there for
 * delay seconds before passing to ToState. foundTarget is cleared on entry and the timer on exit,
 * so each visit starts a fresh chase and wait.
 */
using UnityEngine;

[System.Serializable]
public class CameraBotMovement : State
{
    public float delay = 5f;
    public float distanceToDrop = 1f;
    public float moveSpeed = 5f;

    private CameraBotBrain enemyBase;
    private float timer;
    private bool foundTarget;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        enemyBase = enemy as CameraBotBrain;
        ToState = toState;
    }

    public override void DoBefore()
    {
        enemyBase.AnimatorBase.PlayAnimation("Hover");

        foundTarget = false;
    }

    public override void UpdateState(float deltaTime)
    {
        if (!foundTarget)
        {
            float d = AIHelper.GetDistance(enemyBase.transform.position, enemyBase.gameplayManager.PlayerManager.Player.transform.position);
            if (d > distanceToDrop)
            {
                AIHelper.MoveTowards(enemyBase.transform, enemyBase.gameplayManager.PlayerManager.Player.transform.position, deltaTime, moveSpeed);
            }
            else
            {                
                // Once this is set, the chase stops for the rest of the visit, even if the player
                // moves away.
                foundTarget = true;
            }
        }
        else
        {
            // The wait uses Time.deltaTime, not the passed deltaTime; with delay 5, the state
            // leaves on the first frame the total exceeds 5 s.
            timer += Time.deltaTime;
            if (timer > delay)
            {
                ChangeState(ToState);
            }
        }
    }

    public override void DoAfter()
    {
        timer = 0;
    }
}
