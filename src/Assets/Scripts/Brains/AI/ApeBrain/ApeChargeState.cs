/*
 * Runs the ape's charge. Entry hides the block state, plays the charge animation, aims at the
 * player once and enables the charge hitbox. Each update waits out the wind-up, pushes the ape
 * along that fixed direction scaled by a curve, keeps it inside the player bounds, and after a
 * fixed time passes to ToState. Exit undoes the entry steps.
 */
using UnityEngine;

[System.Serializable]
public class ApeChargeState : State
{
    public AnimationCurve chargeCurve;
    public ChargeAttack chargeAttack ;
    public float damage = 0f;

    private ApeBrain apeBase;
    private float startTime;
    private float timer;
    private float animationFinished = 2.4f;
    private Vector3 dir = Vector3.zero;
    private float delay = 0.6f;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        apeBase = enemy as ApeBrain;
        this.ToState = toState;

        chargeAttack.Init(damage);
    }

    public override void DoBefore()
    {
        apeBase.BlockState.IsInvisible = true;
        apeBase.AnimatorBase.PlayAnimation("Charge");
        startTime = Time.time;
        // The direction is taken only on entry, so the charge does not follow a player who moves
        // afterwards.
        dir = (apeBase.gameplayManager.PlayerManager.Player.transform.position - apeBase.transform.position).normalized;
        chargeAttack.gameObject.SetActive(true);

    }

    public override void UpdateState(float deltaTime)
    {
        timer += Time.deltaTime;
        if (timer > delay)
        {
            // Each frame the ape moves 0.3 units times the curve value at half the elapsed time;
            // for example, 1.2 s into the charge the curve is read at 0.6.
            apeBase.transform.position += (dir * 0.3f) * chargeCurve.Evaluate((Time.time - startTime) * 0.5f);
            AIHelper.CheckBorders(apeBase.transform, apeBase.gameplayManager.ActiveArea.PlayerBounds);
        }
        if (timer > animationFinished)
        {
            ChangeState(this.ToState);
        }
    }


    public override void DoAfter()
    {
        apeBase.BlockState.IsInvisible = false;
        chargeAttack.gameObject.SetActive(false);
        timer = 0;
    }
}
