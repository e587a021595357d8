/*
 * Opens the missions list by initialising UIMissions and then opening it; Next always continues to
 * the LeaderBoard Panel.
 */
using UnityEngine;

public class MissionsPanel : GameplayPanel
{
    public UIMissions uiMissions;

    public override void Open(string panelName, params object[] parameters)
    {
        base.Open(panelName, parameters);
        uiMissions.Init(gameManager);
        uiMissions.Open();
    }

    public void Next()
    {
        gameManager.views.panelManager.LoadPanel("LeaderBoard Panel");
    }
}
