/*
 * Keeps the creeper idle and facing the player while the player is within the go-to-explode
 * state's explodeDistance, and passes to ToState as soon as the player is farther away.
 */
using UnityEngine;

[System.Serializable]
public class CreeperIdle : State 
{
    private CreeperBrain creeperBrain;
    private Transform playerTransform;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        creeperBrain = enemy as CreeperBrain;
        ToState = toState;
    }

    public override void DoBefore()
    {
        creeperBrain.AnimatorBase.PlayAnimation("Idle");
    }

    public override void UpdateState(float deltaTime)
    {
        playerTransform = creeperBrain.gameplayManager.PlayerManager.Player.transform;
        float d = AIHelper.GetDistance(creeperBrain.transform.position, playerTransform.position);
        // Shares its threshold with the walking state, so the two states hand off at the same
        // distance.
        if (d > creeperBrain.GoToExplodeState.explodeDistance)
        {
            ChangeState(ToState);
        }

        creeperBrain.CheckForFlip(playerTransform.position.x);
    }

    public override void DoAfter()
    {
    }
}
