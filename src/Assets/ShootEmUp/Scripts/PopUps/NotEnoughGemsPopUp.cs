/*
 * Offers the store when the player lacks gems. Start plays the entry animation; BuyGems logs a yes
 * event, opens the store and shows the hard-currency warning. Close animates out, then closes the
 * popup and logs a no event.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotEnoughGemsPopUp : PopUp
{
    public PopUpAnimation popUpAnimation;

    private void Start()
    {
        popUpAnimation.AnimationIn();
    }

    public void BuyGems()
    {
        EventBuilder.Build(AdCategories.IS.NOT_ENOUGH_GEMS_POPUP, AdActions.IS.YES);
        HCSystem.ShowStore();
        HCSystem.InProgressHCWarning();
     

    }

    public override void Close()
    {
        popUpAnimation.AnimationOut(ClosePopUp);
        base.Close();
    }

    /// <summary>
    /// The no event is logged whenever this callback runs after the exit animation, whatever led to
    /// Close.
    /// </summary>
    private void ClosePopUp()
    {
        MonoSingleton<PopUpManager>.Instance.ClosePopUp();
        EventBuilder.Build(AdCategories.IS.NOT_ENOUGH_GEMS_POPUP, AdActions.IS.NO);
    }
}
