/*
 * Keeps trapsChild hidden from Start until a round-state event reports GAME_STARTED, then shows
 * it; nothing here hides it again.
 */
using UnityEngine;

public class Round5Traps : MonoBehaviour, EventListener
{
    public GameObject trapsChild;

    void Start()
    {
        trapsChild.SetActive(false);
        Eve.Listen<E_RoundState>(StartTraps, this);
    }

    void StartTraps(BaseEvent bEvent)
    {
        var evt = bEvent as E_RoundState;

        if (evt.State == RoundState.GAME_STARTED)
        {
            trapsChild.SetActive(true);
        }
    }
}
