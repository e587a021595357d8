/*
 * Animates the forced-update popup in. Its button logs the choice and opens the game's store
 * listing.
 */
using UnityEngine;

public class ForceUpdatePopUp : PopUp
{
    public PopUpAnimation popUpAnimation;

    void Start()
    {
        popUpAnimation.AnimationIn();
    }

    public void UpdateButton()
    {
        EventBuilder.Build(AdCategories.IS.FORCE_UPDATE, AdActions.IS.DOWNLOAD);
        Application.OpenURL("market://details?id=com.normenouk.ksibeastunleashed");
    }
}
