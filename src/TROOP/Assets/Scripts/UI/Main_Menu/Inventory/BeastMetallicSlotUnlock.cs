using UnityEngine;

// The metal shutter over the beast slot: it opens once the player owns a beast, with its animation the first time.
public class BeastMetallicSlotUnlock : MonoBehaviour
{
    private const string UNLOCK_KEY = "unlock";

    public Animator animator;

    private MainMenuManager mainMenuManager;
    private bool hasBeasts;

    public void Init(MainMenuManager mainMenuManager)
    {
        this.mainMenuManager = mainMenuManager;
    }

    public void Open()
    {
        hasBeasts = mainMenuManager.GameManager.beastsLoader.LoadUnlockedBeasts().Count > 0;

        if (hasBeasts && !mainMenuManager.GameManager.gameLoader.GameData.showFourthSlotUnlock)
        {
            animator.gameObject.SetActive(false);
        }
    }

    #region AnimationEvents
    public void OnTransitionComplete()
    {
        if (hasBeasts && mainMenuManager.GameManager.gameLoader.GameData.showFourthSlotUnlock)
        {
            animator.SetTrigger(UNLOCK_KEY);
            mainMenuManager.GameManager.gameLoader.BeastSlotUnlocked();
        }
    }
    #endregion
}
