/*
 * Starts gameplay when a dialog finishes. While enabled, it listens for dialog completions and
 * raises GAME_STARTED when the completed ID equals finalId.
 */
using UnityEngine;

public class BossIntroManager : MonoBehaviour
{
    public string finalId;

    void OnEnable()
    {
        UIDialogs.Event_DialogWithIdCompleted += UIDialogs_Event_DialogWithIdCompleted;
    }

    void OnDisable()
    {
        UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogWithIdCompleted;
    }

    void UIDialogs_Event_DialogWithIdCompleted(string id)
    {
        if (finalId == id)
            Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
    }
}
