/*
 * Each time the panel is enabled, it hides the hard-currency display and loads the WeaponPoints
 * scene.
 */
using UnityEngine;

public class WeaponPointsPanel : MainMenuPanel
{
    protected void OnEnable ()
    {
        HCSystem.Hide();
        LoadingManager.LoadScene("WeaponPoints");
    }

    public void BackButton()
    {

    }
}
