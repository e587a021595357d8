/*
 * The first time an object tagged "Player" enters this trigger, it starts the sewer boss dialog,
 * hides the gameplay UI and deactivates itself after a one-second delay. It listens for
 * round-state events to show the gameplay UI again on INTRO_FINISHED, and cancels that listener
 * when destroyed. Init must run before the trigger can fire, since it sets the gameplay panel.
 */
using System.Collections;
using UnityEngine;

public class SewerBossActivationCollider : MonoBehaviour, EventListener, IAddGameplayManager
{
    
    /// <summary>
    /// Blocks a second trigger during the delay before the object deactivates.
    /// </summary>
    private bool triggered;
    private UIGamePlay gameplay;
    private float delay = 1;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player" && !triggered)
        {
            PrefabMonoSingleton<UIDialogs>.Instance.StartDialog(Dialogs.SEWERS_BOSS_PART_1);
            StartCoroutine(DisableColliders(delay));
            gameplay.Activate(false);
            triggered = true;
        }
    }

    private void OnDestroy()
    {
        Eve.CancelListener(this, "SewerBossActivationCollider");
    }

    public void Init(GamePlayManager gameplayManager)
    {
        Eve.Listen<E_RoundState>(RoundCompleted, this);
        gameplay = gameplayManager.UIManager.gameplayPanel;
    }

    IEnumerator DisableColliders(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only INTRO_FINISHED is handled, and other states are ignored.
    /// </summary>
    void RoundCompleted(BaseEvent bEvent)
    {
        var rEvent = bEvent as E_RoundState;
        RoundState state = rEvent.State;
        switch (state)
        {
            case RoundState.INTRO_FINISHED:
                {
                    gameplay.Activate(true);
                }
                break;
        }
    }

}
