/*
 * After Init, waits for the next remote configuration and shows the force-update pop-up when its
 * version_code is positive and greater than the saved bundleVersionCode; for example, 2 exceeds
 * 1.2. The handler unsubscribes itself after the first configuration, so the check runs once per
 * Init.
 */
using UnityEngine;

public class ForceUpdate
{
    private GameManager gameManager;
    public void Init(GameManager gameManager)
    {
        this.gameManager = gameManager;
        AmazonManager.OnConfigRecieved += AmazonManager_Instance_configHandler_OnConfigurationRecieved;
    }

    private void AmazonManager_Instance_configHandler_OnConfigurationRecieved()
    {
        if (gameManager.amazonManager.configHandler.Configuration.version_code > 0 && gameManager.amazonManager.configHandler.Configuration.version_code > gameManager.gameLoader.GameData.bundleVersionCode)
        {
            MonoSingleton<PopUpManager>.Instance.LoadPopUp("Force Update Popup");
        }

        AmazonManager.OnConfigRecieved -= AmazonManager_Instance_configHandler_OnConfigurationRecieved;
    }
}
