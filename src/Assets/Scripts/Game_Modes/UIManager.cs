/*
 * Base for mode UI managers. Init stores the GamePlayManager and makes sure a UIGamePlay panel
 * exists, then initializes it. StartGame is an empty hook for subclasses.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public UIGamePlay gameplayPanel;
    protected GamePlayManager gameplayManager;

    public virtual void Init(GamePlayManager gameplayManager)
    {
        this.gameplayManager = gameplayManager;

        LoadGameplayPanel();
    }
    public virtual void StartGame()
    {
    }

    void LoadGameplayPanel()
    {
        // Lookup order: the assigned reference, then any panel in the scene, then a new one from
        // the Resources prefab, parented under this object.
        if (gameplayPanel == null)
        {
            gameplayPanel = FindObjectOfType<UIGamePlay>();
            if (gameplayPanel == null)
            {
                UIGamePlay gameplayPanelObject = Resources.Load<UIGamePlay>("Prefabs/Gameplay UI Canvas");
                gameplayPanel = Instantiate(gameplayPanelObject);
                gameplayPanel.transform.SetParent(transform);
            }
        }
        // Uses gameplayManager, so Init must store it before calling this.
        gameplayPanel.Init(gameplayManager.GameManager);
    }
}
