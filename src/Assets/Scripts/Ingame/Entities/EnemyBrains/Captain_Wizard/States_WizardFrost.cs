/*
 * Frost attack state of CaptainWizard that runs for a fixed time and then switches to the state
 * named in Init. Entering it hides the comic, plays Frost, drops barrels and starts the camera
 * frost. The animation's START event shows the blizzard and starts spawning. Leaving it reverses
 * the barrels, frost and blizzard. Init must run before entry, because it sets the wizard
 * reference and initialises both helpers.
 */
using UnityEngine;
using System;

[Serializable]
public class WizardFrost : State
{
    public float duration = 4f;
    public float obrotraFreeze = 5f;
    public ParticleSystem blizzard;
    private CaptainWizard wizard;
    public WizardBarrelManager barrelManager;
    public CameraFreeze cameraFreeze;
    public CameraFreeze CameraFreeze
    {
        get
        {
            return cameraFreeze;
        }
    }

    private float timer;

    public override void DoAfter()
    {
        barrelManager.DisableBarrels();
        cameraFreeze.DisableFrost();
        blizzard.gameObject.SetActive(false);
    }

    public override void DoBefore()
    {
        wizard.spawner.comicBook.DisableComic();
        wizard.AnimatorBase.PlayAnimation("Frost");
        barrelManager.DropBarrels();
        cameraFreeze.Frost();
        // Reset on each entry so the count restarts. UpdateState adds deltaTime, so with duration
        // 4 the switch happens on the first frame after 4 seconds have passed.
        timer = 0f;
    }

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        wizard = enemy as CaptainWizard;
        ToState = toState;
        barrelManager.Init(wizard);
        cameraFreeze.Init(wizard, obrotraFreeze);
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        if (aEvent == AnimationEvents.START)
        {
            blizzard.gameObject.SetActive(true);
            wizard.spawner.ActivateSpawning();
        }
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        if (timer > duration)
        {
            ChangeState(ToState);
        }
    }
}
