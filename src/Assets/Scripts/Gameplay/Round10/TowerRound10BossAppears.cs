/*
 * Plays the human boss's two animations by state name. Appear plays Step out, whose end starts the
 * TOWER_ROUND_10_MID_PART_1 dialog. DeAttach plays DeAttach, whose end hides the object and then
 * calls the Init callback. Init must run first to fetch the Animator.
 */
using System;
using UnityEngine;

public class TowerRound10BossAppears : MonoBehaviour
{
    private const string stepOut = "Step out";
    private const string deAttach = "DeAttach";

    public Transform headPosition;

    private Animator animator;
    private Action deAttachAction;

    public void Init(Action deAttachAction)
    {
        this.deAttachAction = deAttachAction;
        animator = GetComponent<Animator>();
    }

    public void Appear()
    {
        animator.Play(stepOut);
    }

    public void DeAttach()
    {
        animator.Play(deAttach);
    }

    void StepOutCompleted()
    {
        PrefabMonoSingleton<UIDialogs>.Instance.StartDialog("TOWER_ROUND_10_MID_PART_1");
    }

    void DeAttachCompleted()
    {
        gameObject.SetActive(false);

        if (deAttachAction != null)
        {
            deAttachAction();
        }
    }
}
