using UnityEngine;

public class InGamePanelButton : MonoBehaviour {
    public string panelToLoad;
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
            MonoSingleton<PanelManager>.Instance.LoadPanel(panelToLoad);
            
        }
    }
}
