/*
 * Opens and closes the fast-travel panel by firing the same "Next" Animator trigger, with a
 * general sound for opening and a negative sound for closing.
 */
using UnityEngine;

public class FastTravel : MonoBehaviour
{
    const string next = "Next";

    Animator animator;

    /// <summary>
    /// Starts true and flips on every open or close call.
    /// </summary>
    bool toggleOpen = true;

    void Awake() {
        animator = GetComponent<Animator>();
    }

	public void OpenFastTravel() {
        PrefabMonoSingleton<GameManager>.Instance.soundManager.PlayFXSound(UIAudio.General);
        // Opening and closing fire the same trigger, so the Animator controller decides the
        // direction from its current state.
        animator.SetTrigger(next);

        toggleOpen = !toggleOpen;
    }

    public void CloseFastTravel() {
        PrefabMonoSingleton<GameManager>.Instance.soundManager.PlayFXSound(UIAudio.Negative);

        animator.SetTrigger(next);

        toggleOpen = !toggleOpen;
    }
}
