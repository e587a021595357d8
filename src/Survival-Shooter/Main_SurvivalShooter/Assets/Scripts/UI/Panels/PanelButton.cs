using UnityEngine;

public class PanelButton : MonoBehaviour {
    public MainMenuPanelID PanelToOpen;
    public TransitionID transitionID;

    public object parameter;
    bool isUnlocked = true;

    public void SetLockState(bool IsUnlocked, object parameter)
    {
        this.parameter = parameter;
        isUnlocked = IsUnlocked;
    }
    
    public void OpenPanel()
    {
        if (isUnlocked)
        {
            MonoSingleton<MainMenuManager>.Instance.PanelNagivation.OpenPanelWithID(PanelToOpen, transitionID, parameter);
            AnalyticsHelper.LogPanelEvent(PanelToOpen);

        }
        else
        {
            AnalyticsHelper.LogPanelEvent(PanelToOpen, !isUnlocked);
        }
    }
}
