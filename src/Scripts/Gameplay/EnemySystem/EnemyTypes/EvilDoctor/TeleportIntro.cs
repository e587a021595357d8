/*
 * Places an enemy at a random point inside the active area's player bounds as its entrance. The
 * colliders stay off for the whole state. The first update moves the enemy and plays the entrance
 * clip, and the START animation event ends the state, after which DoAfter turns the colliders back
 * on.
 */
using System;
using UnityEngine;

[Serializable]
public class TeleportIntro : State
{
    EnemyBase evilDoctorBase;
    /// <summary>
    /// Never cleared, so the random placement happens only on the first entry for this instance.
    /// </summary>
    private bool teleported;

    public void Init(StateMachine fsm, EnemyBase Enemy, string toState)
    {
        base.Init(fsm);

        evilDoctorBase = Enemy;
        ToState = toState;
    }

    public override void DoBefore()
    {
        foreach (Collider2D col in evilDoctorBase.Colliders)
        {
            if (col != null)
            {
                col.enabled = false;
            }
        }
    }

    public override void UpdateState(float deltaTime)
    {
        if (!teleported)
        {
            float x = UnityEngine.Random.Range(evilDoctorBase.gameplayManager.ActiveArea.PlayerBounds.min.x, evilDoctorBase.gameplayManager.ActiveArea.PlayerBounds.max.x);
            float y = UnityEngine.Random.Range(evilDoctorBase.gameplayManager.ActiveArea.PlayerBounds.min.y, evilDoctorBase.gameplayManager.ActiveArea.PlayerBounds.max.y);
            evilDoctorBase.AnimatorBase.PlayAnimation(new string[1] { "Entrance" });
            // The two-argument constructor sets z to 0.
            evilDoctorBase.transform.position = new Vector3(x, y);
            teleported = true;
        }       
    }

    public override void DoAfter()
    {
        foreach (Collider2D col in evilDoctorBase.Colliders)
        {
            if (col != null)
            {
                col.enabled = true;
            }
        }
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        // The base handling runs before START is checked.
        base.OnAnimationTrigger(aEvent);

        switch (aEvent)
        {           
            case AnimationEvents.START:
                ChangeState(ToState);
                break;
        }

    }
}
