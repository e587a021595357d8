/*
 * Switches the weapon box's tap text, next button, watch-video button and open-box button.
 * Enabling it hides the next and watch-video buttons, and disabling it turns the open-box button
 * back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponBoxUI : MonoBehaviour
{
    public Text tapToOpenText;
    public Button nextButton;
    public GameObject watchVideo;
    public Button openBoxButton;

    void OnEnable()
    {
        watchVideo.SetActive(false);        
        ActivateNextButton(false);        
    }

    void OnDisable()
    {
        openBoxButton.enabled = true;       
    }

    #region ActivateComponents

    public void DeActivateBoxButton()
    {
        // Sets the Button component's enabled flag without deactivating its GameObject. OnDisable
        // sets it back.
        openBoxButton.enabled = false;
    }

    public void ActivateTapText(bool activate)
    {
        tapToOpenText.enabled = activate;
    }

    public void ActivateNextButton(bool activate)
    {
        nextButton.gameObject.SetActive(activate);
    }

    public void ActivateWatchVideo(bool activate)
    {
        // Changes the watch-video button only in the "Main Menu" scene and while the reroll ad
        // zone is available. Otherwise the call does nothing, even when it is asked to hide the
        // button.
        if (LoadingManager.ActiveScene == "Main Menu" && PrefabMonoSingleton<GameManager>.Instance.adsManager.IsZoneAvailable(AdsConfig.zones.WEP_REROLL_REWAREDED))
        {
            watchVideo.SetActive(activate);
        }


    }

    #endregion
}
