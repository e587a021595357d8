/*
 * Keeps the hard-currency wallet button disabled until the tutorial is complete. On click, logs
 * analytics and opens the gem store.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyWalletHC : MonoBehaviour
{
    public Button button;

    // Use this for initialization
    void Start()
    {
        bool isTutorialCompleted = GameManager.Instance.tutorialLoader.TutorialIsCompleted;
        if (!isTutorialCompleted)
        {
            button.enabled = false;
            TutorialLoader.OnTutorialComplete += TutorialLoader_OnTutorialComplete;
        }
        else
        {
            button.enabled = true;
        }
    }

    public void ShowGemStore()
    {
        AnalyticsHelper.LogCurrencyWalletOpen();
        HCSystem.ShowStore();
    }
    
    void TutorialLoader_OnTutorialComplete()
    {
        button.enabled = true;
        TutorialLoader.OnTutorialComplete -= TutorialLoader_OnTutorialComplete;
    }

    /// <summary>
    /// Unsubscribes here too, in case the object is destroyed before the tutorial completes.
    /// Removing an absent handler does nothing.
    /// </summary>
    void OnDestroy()
    {
        TutorialLoader.OnTutorialComplete -= TutorialLoader_OnTutorialComplete;
    }
}
