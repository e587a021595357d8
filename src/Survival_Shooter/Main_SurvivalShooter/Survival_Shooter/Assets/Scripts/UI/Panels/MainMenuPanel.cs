using UnityEngine;

public class MainMenuPanelButton : MonoBehaviour
{
    public MainMenuPanelID ID;
    public AdCategories.IS category;
 	
    bool isUnlocked = true;
    
    public void SetLockState(bool IsUnlocked)
    {
        isUnlocked = IsUnlocked;
    }
    
    public void OpenPanel()
    {
        
        if (isUnlocked)
        {
            MonoSingleton<MainMenuManager>.Instance.PanelNagivation.OpenPanelWithID(ID);
        }
    }
}
