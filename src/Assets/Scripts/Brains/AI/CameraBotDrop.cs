/*
 * Lowers the camera bot's drop object onto its drop point while the bot can be damaged, then
 * passes to ToState. Entry records the object's starting position in the jump-up state so the
 * object can be returned there. Exit turns off the damage collider and its object and switches the
 * bot's body colliders back on.
 */
using UnityEngine;

[System.Serializable]
public class CameraBotDrop : State
{
    public Transform dropPoint;
    public Transform dropObject;
    public float moveSpeed = 10f;

    private CameraBotBrain enemyBase;


    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        enemyBase = enemy as CameraBotBrain;
        ToState = toState;
    }

    public override void DoBefore()
    {
        enemyBase.jumpUpState.initialPosition = dropObject.position;
        enemyBase.damageCollider.Activate(true);

        enemyBase.CanBeDamaged = true;
    }

    public override void UpdateState(float deltaTime)
    {
        float d = AIHelper.GetDistance(dropObject.transform.position, dropPoint.position);

        if (d > 0.1f)
        {
            AIHelper.MoveTowards(dropObject.transform, dropPoint.position, deltaTime, moveSpeed);
        }
        else
        {
            //jump up
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        enemyBase.damageCollider.Activate(false);
        enemyBase.damageCollider.ActiveGameObject(false);

        // Null entries in Colliders are skipped.
        foreach (Collider2D col in enemyBase.Colliders)
        {
            if (col != null)
                col.enabled = true;
        }

    }
}
