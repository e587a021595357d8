/*
 * Pulls the camera bot's drop object back to initialPosition with the body colliders off, then
 * passes to ToState. Init takes that object from the drop state, so the drop state must already be
 * set up. Exit snaps the object exactly onto initialPosition, makes the bot undamageable again,
 * shows the drop point, and leaves the damage collider's object active with its collider off.
 */
using UnityEngine;

[System.Serializable]
public class CameraBotPop : State
{
    [HideInInspector]
    public Vector3 initialPosition;
    public float moveSpeed = 10f;


    private CameraBotBrain enemyBase;
    private Transform moveObject;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        enemyBase = enemy as CameraBotBrain;
        ToState = toState;

        moveObject = enemyBase.dropState.dropObject;
    }

    public override void DoBefore()
    {
        foreach (Collider2D col in enemyBase.Colliders)
        {
            if (col != null)
                col.enabled = false;
        }

        enemyBase.AnimatorBase.PlayAnimation("Jump");
    }

    public override void UpdateState(float deltaTime)
    {
        float d = AIHelper.GetDistance(moveObject.transform.position, initialPosition);
        if (d > 0.1f)
            AIHelper.MoveTowards(moveObject.transform, initialPosition, deltaTime, moveSpeed);
        else
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
		moveObject.position = initialPosition;		

        enemyBase.CanBeDamaged = false;
        enemyBase.dropState.dropPoint.gameObject.SetActive(true);

		enemyBase.damageCollider.Activate(false);
		enemyBase.damageCollider.ActiveGameObject(true);
    }
}
